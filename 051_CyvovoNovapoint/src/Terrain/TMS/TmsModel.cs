using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Terrain.TMS
{
    /// <summary>
    /// A model showing the tiles a tile map service (TMS) gives of its selected map: the map's tile map resource
    /// (its origin, tile format and tile sets) is read at the service address followed by the map number, and the
    /// tiles of the tile set nearest the area are laid together into one picture of the model's area.
    /// </summary>
    public class TmsModel : MapServiceModel
    {
        public TmsModel(Guid modelId)
            : base(modelId)
        {
        }

        public new string Name
        {
            get { return ModelName; }
            set { ModelName = value; }
        }

        /// <summary>Gets or sets the number of the map shown; -1 when none is chosen.</summary>
        public int SelectedLayer { get; set; } = -1;

        protected override void FetchImage(Uri layer, BoundingBox2D bounds, string file)
        {
            string map = layer.ToString().TrimEnd('/') + "/" + SelectedLayer;
            using (var client = new WebClient())
            {
                XElement tileMap = XElement.Parse(client.DownloadString(map));
                XElement origin = tileMap.Element("Origin");
                XElement format = tileMap.Element("TileFormat");
                var sets = tileMap.Element("TileSets")?.Elements("TileSet").ToList();
                if (origin == null || format == null || sets == null || sets.Count == 0)
                    throw new InvalidOperationException(string.Format("The tile map '{0}' has no origin, tile format or tile sets", map));

                double width = bounds.MaxPoint.X - bounds.MinPoint.X, height = bounds.MaxPoint.Y - bounds.MinPoint.Y;
                XElement set = sets.OrderBy(s => Math.Abs(Number(s, "units-per-pixel") - width / ImageSize)).First();
                double pixel = Number(set, "units-per-pixel"), originX = Number(origin, "x"), originY = Number(origin, "y");
                int tilePixelsX = (int)Number(format, "width"), tilePixelsY = (int)Number(format, "height");
                double tileWidth = tilePixelsX * pixel, tileHeight = tilePixelsY * pixel;
                int firstColumn = (int)Math.Floor((bounds.MinPoint.X - originX) / tileWidth);
                int lastColumn = (int)Math.Ceiling((bounds.MaxPoint.X - originX) / tileWidth) - 1;
                int firstRow = (int)Math.Floor((bounds.MinPoint.Y - originY) / tileHeight);
                int lastRow = (int)Math.Ceiling((bounds.MaxPoint.Y - originY) / tileHeight) - 1;
                string href = ((string)set.Attribute("href") ?? map + "/" + (string)set.Attribute("order")).TrimEnd('/');
                string extension = (string)format.Attribute("extension") ?? "png";

                using (var picture = new Bitmap(Math.Max(1, (int)Math.Round(width / pixel)), Math.Max(1, (int)Math.Round(height / pixel))))
                using (Graphics graphics = Graphics.FromImage(picture))
                {
                    // The rows of a tile map count up from its origin.
                    for (int row = firstRow; row <= lastRow; row++)
                    {
                        for (int column = firstColumn; column <= lastColumn; column++)
                        {
                            using (var stream = new MemoryStream(client.DownloadData(href + "/" + column + "/" + row + "." + extension)))
                            using (Image tile = Image.FromStream(stream))
                            {
                                float x = (float)((originX + column * tileWidth - bounds.MinPoint.X) / pixel);
                                float y = (float)((bounds.MaxPoint.Y - (originY + (row + 1) * tileHeight)) / pixel);
                                graphics.DrawImage(tile, x, y, tilePixelsX, tilePixelsY);
                            }
                        }
                    }
                    picture.Save(file, ImageFormat.Png);
                }
            }
        }

        private static double Number(XElement element, string attribute)
        {
            return double.Parse((string)element.Attribute(attribute), CultureInfo.InvariantCulture);
        }
    }
}
