namespace Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities
{
    /// <summary>
    /// Holds information which is present in a TileMatrix element of a TileMatrixSet in the capabilities document provided at OGC WMTS services.
    /// </summary>
    internal class TileMatrix
    {
        #region Properties

        /// <summary>
        /// Gets the identifier (the TILEMATRIX of a tile request).
        /// </summary>
        public string Identifier { get; internal set; }

        /// <summary>
        /// Gets the scale denominator; a pixel is 0.28 mm at that scale.
        /// </summary>
        public double ScaleDenominator { get; internal set; }

        /// <summary>
        /// Gets the x of the top left corner of the tile in column and row 0.
        /// </summary>
        public double TopLeftX { get; internal set; }

        /// <summary>
        /// Gets the y of the top left corner of the tile in column and row 0.
        /// </summary>
        public double TopLeftY { get; internal set; }

        /// <summary>
        /// Gets the width of a tile in pixels.
        /// </summary>
        public int TileWidth { get; internal set; }

        /// <summary>
        /// Gets the height of a tile in pixels.
        /// </summary>
        public int TileHeight { get; internal set; }

        /// <summary>
        /// Gets the size of a pixel in the units of the matrix set's coordinate system.
        /// </summary>
        public double PixelSize
        {
            get { return ScaleDenominator * 0.00028; }
        }

        #endregion
    }
}
