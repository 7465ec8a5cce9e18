namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// How a text is aligned, as the properties panel shows it: the horizontal mode alone, or the
    /// horizontal mode paired with the vertical one.
    /// </summary>
    public enum TextAlignedType
    {
        kLeft,
        kCenter,
        kRight,
        kAligned,
        kMiddle,
        kFit,
        kTopLeft,
        kTopCenter,
        kTopRight,
        kMiddleLeft,
        kMiddleCenter,
        kMiddleRight,
        kBottomLeft,
        kBottomCenter,
        kBottomRight
    }
}
