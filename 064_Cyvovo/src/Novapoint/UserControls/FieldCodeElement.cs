/*
 * A single piece of a field code: a value plus text placed before and after it. Clearing the value
 * also empties both surrounding texts.
 */
namespace Cyvovo.Novapoint.UserControls
{
    public class FieldCodeElement
    {
        private FieldCodeValue m_FieldCodeValue;

        public FieldCodeElement(string prefix, string postfix, FieldCodeValue fieldCodeValue)
        {
            Prefix = prefix;
            Postfix = postfix;
            // Assigned last, so a null value here wipes the prefix and postfix just set.
            FieldCodeValue = fieldCodeValue;
        }

        public override string ToString()
        {
            // Without a value, the delimiter text is shown instead.
            if (FieldCodeValue == null)
                return FieldCodeSeperator.FieldCodeDelimiterText;
            return FieldCodeValue.ToString();
        }

        public FieldCodeValue FieldCodeValue
        {
            set
            {
                // Setting null clears Prefix and Postfix before storing null.
                if (value == null)
                    Reset();
                m_FieldCodeValue = value;
            }
            get
            {
                return m_FieldCodeValue;
            }
        }
        private void Reset()
        {
            Prefix = string.Empty;
            Postfix = string.Empty;
        }

        public string Prefix { get; set; }
        public string Postfix { get; set; }
    }
}
