namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The phases a feature's phase attribute takes, as the task serializers and tool options give them to the features
    /// they make; the text stored in the attribute is the phase's description (see <see cref="EnumTypeHelper{T}"/>).
    /// </summary>
    public enum QuadriPhaseAttributeEnumType
    {
        Undefined,
        Nullable,
        NotApplicable,
        Ignore,
        Existing,
        Current,
        Planned,
        Design,
        QuadriPhase_Design,
        FinalDesign,
        Construction,
        InputEnvironment,
        OrdinaryFeature,
        NotIncluded,
        Permanentin,
        Permanentout,
        PEEF_U,
        P99,
        N408
    }
}
