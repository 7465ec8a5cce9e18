namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Place of an item's text next to its content.
    /// </summary>
    public enum UiTextContentRelation
    {
        Beside,
        Underneath,
        /// <summary>Text above the image.</summary>
        TextAboveImage,

        // Files of other versions name some values by other names: those stand for the same value.
        Text = Beside,
        ImageAboveText = Underneath,
        CombineHorizontally = Beside,
        RelativeToImage = Beside,
        TextUnderImage = Underneath,
        TextBelowImage = Underneath,
        BelowImage = Underneath,
        TextCenterImage = Underneath,
        SeparateLine = Underneath,
        BelowText = TextAboveImage,
        TextRightOfImage = Beside,
        TextToRightOfImage = Beside,
        TextBesideImage = Beside,
        SmartContent = Beside,
        TextBelow = Underneath,
        Beneath = Underneath,
        UnderImage = Underneath,
        OverTextBelow = Underneath,
        Vertical = Underneath,
        ChunkPicture = Underneath,
        AboveImage = TextAboveImage,
    }
}
