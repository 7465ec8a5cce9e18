namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of a text drawn as a symbol at its point: the text's font, size and
    /// placement, as for plain texts.
    /// </summary>
    public class TextSymbolDrawingAttrs : TextDrawingAttrs
    {
    }
}
