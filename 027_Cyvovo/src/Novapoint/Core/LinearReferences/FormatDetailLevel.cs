namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// How much of a linear reference its text tells.
    /// </summary>
    public enum FormatDetailLevel
    {
        /// <summary>The line identifier and the metres along the line.</summary>
        Default
    }
}
