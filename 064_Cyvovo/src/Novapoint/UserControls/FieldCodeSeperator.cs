namespace Cyvovo.Novapoint.UserControls
{
    /// <summary>
    /// The entry that splits a list of field code elements into field codes.
    /// </summary>
    public class FieldCodeSeperator
    {
        /// <summary>
        /// The text a separator and an element without a value are shown with.
        /// </summary>
        public const string FieldCodeDelimiterText = "----------";

        public override string ToString()
        {
            return FieldCodeDelimiterText;
        }
    }
}
