/*
 * Builds one PNG picture of an area from a WMTS server's tiles. The server's capabilities give the
 * tile matrix set that the selected layer offers in the selected coordinate system. From that set,
 * the matrix whose pixel size is nearest the area's width over ImageSize is chosen. Each tile that
 * the area touches is fetched with a GetTile request and drawn at its offset from the area's
 * top-left corner. The picture takes that matrix's resolution, so its size can differ from
 * ImageSize.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities;

namespace Cyvovo.Novapoint.Terrain.WMTS
{
    /// <summary>
    /// A model showing the tiles a WMTS server gives (GetTile) of its selected layer, style and format, from the tile
    /// matrix set of its selected coordinate system, laid together into one picture of the model's area.
    /// </summary>
    public class WmtsModel : MapServiceModel
    {
        public WmtsModel(Guid modelId)
            : base(modelId)
        {
        }

        public new string Name
        {
            get { return ModelName; }
            set { ModelName = value; }
        }

        public string SelectedLayer { get; set; }

        public string SelectedStyle { get; set; }

        public string SelectedFormat { get; set; }

        /// <summary>
        /// Takes the tile matrix whose pixel is nearest the area's width over the picture size, and draws every tile of
        /// it the area touches where it lies in the area.
        /// </summary>
        protected override void FetchImage(Uri layer, BoundingBox2D bounds, string file)
        {
            Capabilities capabilities = new WmtsClient(layer).Capabilities;
            Layer wmtsLayer = capabilities?.Layers.FirstOrDefault(l => l.Identifier == SelectedLayer);
            // A set qualifies only if its CRS equals SelectedCRS, the layer lists its identifier
            // and it holds at least one matrix; the first such set is used.
            MatrixSet set = wmtsLayer == null ? null : capabilities.MatrixSets.FirstOrDefault(ms => ms.SupportedCRS == SelectedCRS && wmtsLayer.MatrixSets.Contains(ms.Identifier) && ms.TileMatrices.Count > 0);
            if (set == null)
                throw new InvalidOperationException(string.Format("The WMTS server '{0}' has no tiles of layer '{1}' in '{2}'", layer, SelectedLayer, SelectedCRS));

            double width = bounds.MaxPoint.X - bounds.MinPoint.X, height = bounds.MaxPoint.Y - bounds.MinPoint.Y;
            // Example: an area 1000 units wide with ImageSize 500 wants 2 units per pixel; of
            // matrices with pixel sizes 1 and 2.5, the one of 2.5 wins because it is off by 0.5
            // against 1.
            TileMatrix matrix = set.TileMatrices.OrderBy(m => Math.Abs(m.PixelSize - width / ImageSize)).First();
            double pixel = matrix.PixelSize, tileWidth = matrix.TileWidth * pixel, tileHeight = matrix.TileHeight * pixel;
            int firstColumn = (int)Math.Floor((bounds.MinPoint.X - matrix.TopLeftX) / tileWidth);
            int lastColumn = (int)Math.Ceiling((bounds.MaxPoint.X - matrix.TopLeftX) / tileWidth) - 1;
            // Tile rows count down from TopLeftY, so the first row comes from the area's top edge.
            // Example: TopLeftY 1000, tiles 256 units high and an area from Y 500 to 900 give rows
            // floor(100/256)=0 to ceil(500/256)-1=1.
            int firstRow = (int)Math.Floor((matrix.TopLeftY - bounds.MaxPoint.Y) / tileHeight);
            int lastRow = (int)Math.Ceiling((matrix.TopLeftY - bounds.MinPoint.Y) / tileHeight) - 1;

            using (var picture = new Bitmap(Math.Max(1, (int)Math.Round(width / pixel)), Math.Max(1, (int)Math.Round(height / pixel))))
            using (Graphics graphics = Graphics.FromImage(picture))
            using (var client = new WebClient())
            {
                for (int row = firstRow; row <= lastRow; row++)
                {
                    for (int column = firstColumn; column <= lastColumn; column++)
                    {
                        string separator = layer.ToString().Contains("?") ? "&" : "?";
                        var request = new Uri(layer + separator + "SERVICE=WMTS&REQUEST=GetTile&VERSION=1.0.0&LAYER=" + Uri.EscapeDataString(SelectedLayer) +
                            "&STYLE=" + Uri.EscapeDataString(SelectedStyle ?? string.Empty) + "&FORMAT=" + Uri.EscapeDataString(SelectedFormat ?? string.Empty) +
                            "&TILEMATRIXSET=" + Uri.EscapeDataString(set.Identifier) + "&TILEMATRIX=" + Uri.EscapeDataString(matrix.Identifier) +
                            "&TILEROW=" + row + "&TILECOL=" + column);
                        using (var stream = new MemoryStream(client.DownloadData(request)))
                        using (Image tile = Image.FromStream(stream))
                        {
                            float x = (float)((matrix.TopLeftX + column * tileWidth - bounds.MinPoint.X) / pixel);
                            // Offsets can be negative or run past the picture; the bitmap clips
                            // the parts of edge tiles that lie outside the area.
                            float y = (float)((bounds.MaxPoint.Y - (matrix.TopLeftY - row * tileHeight)) / pixel);
                            graphics.DrawImage(tile, x, y, matrix.TileWidth, matrix.TileHeight);
                        }
                    }
                }
                picture.Save(file, ImageFormat.Png);
            }
        }
    }
}
