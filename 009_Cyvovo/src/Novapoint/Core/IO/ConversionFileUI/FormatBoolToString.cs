namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The dialog that sets the texts a rule writes for true and for false when it converts a boolean to a text;
    /// the format holds them as "true text|false text".
    /// </summary>
    public class FormatBoolToString : FormatStringToBool
    {
        public FormatBoolToString(string format)
            : base(format, "Texts written for true and false")
        {
        }
    }
}
