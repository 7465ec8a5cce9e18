namespace Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities
{
    /// <summary>
    /// Holds information which is present in a Style element in the capabilities document provided at OGC WMTS services.
    /// </summary>
    internal class Style
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is default.
        /// </summary>
        public bool IsDefault { get; internal set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; internal set; }
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string Identifier { get; internal set; }

        #endregion
    }
}
