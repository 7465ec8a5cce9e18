namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A value of an enumerated line identifier attribute, by the id of the enumeration value.
    /// </summary>
    public class EnumIdValue : LineIdentifierValue
    {
        public EnumIdValue(int enumId)
        {
            EnumId = enumId;
        }

        public int EnumId { get; private set; }

        public override bool Matches(object attributeValue)
        {
            QuadriEnumValue enumValue = attributeValue as QuadriEnumValue;
            return enumValue != null ? enumValue.Id == EnumId : attributeValue is int && (int)attributeValue == EnumId;
        }

        public override string ToString()
        {
            return EnumId.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
