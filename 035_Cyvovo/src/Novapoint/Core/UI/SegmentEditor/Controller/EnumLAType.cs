namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    /// <summary>
    /// The two columns a feature type gets beside its attributes when the road references are shown: L and A.
    /// </summary>
    public enum EnumLAType
    {
        L,
        A
    }
}
