using System.Collections.Generic;

namespace Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities
{
    /// <summary>
    /// Holds information which is present in a Layer element in the capabilities document provided at OGC WMTS services.
    /// </summary>
    internal class Layer
    {
        #region Properties

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; internal set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string Identifier { get; internal set; }

        /// <summary>
        /// Gets the styles.
        /// </summary>
        public List<Style> Styles { get; set; } = new List<Style>();

        /// <summary>
        /// Gets the formats.
        /// </summary>
        public List<string> Formats { get; internal set; } = new List<string>();

        /// <summary>
        /// Gets the matrix sets.
        /// </summary>
        public List<string> MatrixSets { get; internal set; } = new List<string>();

        #endregion
    }
}
