namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// The line weight of an entity, as the properties panel shows it.
    /// </summary>
    public enum LineWeightType
    {
        /// <summary>
        /// The entity takes the line weight of its layer.
        /// </summary>
        kLnWtByLayer = -1
    }
}
