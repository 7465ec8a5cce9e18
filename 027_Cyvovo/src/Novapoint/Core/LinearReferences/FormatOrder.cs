namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// The order linear references are told in.
    /// </summary>
    public enum FormatOrder
    {
        /// <summary>By the metres from the start of their line, increasing.</summary>
        FcfIncreasing
    }
}
