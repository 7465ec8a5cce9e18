namespace Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities
{
    /// <summary>
    /// Holds information which is present in a TileMatrixSet element in the capabilities document provided at OGC WMTS services.
    /// </summary>
    internal class MatrixSet
    {
        #region Properties

        /// <summary>
        /// Gets the supported CRS.
        /// </summary>
        public string SupportedCRS { get; internal set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string Identifier { get; internal set; }

        /// <summary>
        /// Gets the tile matrices (zoom levels) of the set.
        /// </summary>
        public System.Collections.Generic.List<TileMatrix> TileMatrices { get; } = new System.Collections.Generic.List<TileMatrix>();

        #endregion
    }
}
