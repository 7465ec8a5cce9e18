namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The data type of an attribute value as the conditions and comparisons read and write it.
    /// </summary>
    public enum AttribDataTypes
    {
        Int = 0,
        Double,
        String,
        Char,
        Bool,
        Enum,
        Date,
        ShortDate,
        Time,
        DateTime,
        Association
    }
}
