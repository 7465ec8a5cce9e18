namespace PriveLiaClassLibrary.PointCloudImport
{
    /// <summary>
    /// The character that separates the columns of a delimited line; Other takes the character
    /// given with it.
    /// </summary>
    public enum SeparatorType
    {
        Comma,
        Space,
        Tab,
        Semicolon,
        Colon,
        Other
    }
}
