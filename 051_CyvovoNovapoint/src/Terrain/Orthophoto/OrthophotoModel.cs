using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Math;
using log4net;

namespace Cyvovo.Novapoint.Terrain.Orthophoto
{
    /// <summary>
    /// A model showing orthophotos: its layers are picture files, each placed by its world file (the file of the same
    /// name whose extension is the picture's first and last letter and a "w", e.g. ".tfw", or ".wld"), laid together
    /// into one picture of the model's area; without a default bounding box the area is that of the pictures.
    /// </summary>
    public class OrthophotoModel : MapServiceModel
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public OrthophotoModel(Guid modelId)
            : base(modelId)
        {
        }

        public new string Name
        {
            get { return ModelName; }
            set { ModelName = value; }
        }

        protected override BoundingBox3D Area
        {
            get
            {
                if (DefaultBoundingBox != null)
                    return DefaultBoundingBox;
                List<BoundingBox2D> extents = Pictures().Select(p => p.Value).ToList();
                if (extents.Count == 0)
                    return null;
                return new BoundingBox3D(new Point3D(extents.Min(e => e.MinPoint.X), extents.Min(e => e.MinPoint.Y), 0), new Point3D(extents.Max(e => e.MaxPoint.X), extents.Max(e => e.MaxPoint.Y), 0));
            }
        }

        protected override void FetchImage(Uri layer, BoundingBox2D bounds, string file)
        {
            double width = bounds.MaxPoint.X - bounds.MinPoint.X, height = bounds.MaxPoint.Y - bounds.MinPoint.Y;
            double pixel = width / ImageSize;
            using (var picture = new Bitmap(ImageSize, Math.Max(1, (int)Math.Round(height / pixel))))
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                foreach (KeyValuePair<string, BoundingBox2D> photo in Pictures())
                {
                    try
                    {
                        using (Image image = Image.FromFile(photo.Key))
                        {
                            BoundingBox2D extent = photo.Value;
                            graphics.DrawImage(image, (float)((extent.MinPoint.X - bounds.MinPoint.X) / pixel), (float)((bounds.MaxPoint.Y - extent.MaxPoint.Y) / pixel),
                                (float)((extent.MaxPoint.X - extent.MinPoint.X) / pixel), (float)((extent.MaxPoint.Y - extent.MinPoint.Y) / pixel));
                        }
                    }
                    catch (Exception ex)
                    {
                        m_Log.WarnFormat("Orthophoto '{0}' not drawn: {1}", photo.Key, ex.Message);
                    }
                }
                picture.Save(file, ImageFormat.Png);
            }
        }

        /// <summary>The picture files of the layers that have a world file, with their extents.</summary>
        private IEnumerable<KeyValuePair<string, BoundingBox2D>> Pictures()
        {
            var seen = new HashSet<string>();
            for (int index = 0; GetLayer(index) != null; index++)
            {
                string path = GetLayer(index).LocalPath;
                if (!seen.Add(path))
                    continue;
                string extension = Path.GetExtension(path);
                string worldFile = new[] { extension.Length > 2 ? "." + extension[1] + extension[extension.Length - 1] + "w" : null, ".wld", extension + "w" }
                    .Where(e => e != null).Select(e => Path.ChangeExtension(path, e)).FirstOrDefault(File.Exists);
                if (worldFile == null)
                {
                    m_Log.WarnFormat("Orthophoto '{0}' has no world file", path);
                    continue;
                }

                double[] world = File.ReadAllLines(worldFile).Where(l => l.Trim().Length > 0).Take(6).Select(l => double.Parse(l.Trim(), CultureInfo.InvariantCulture)).ToArray();
                Size size;
                try
                {
                    using (Image image = Image.FromFile(path))
                        size = image.Size;
                }
                catch (Exception ex)
                {
                    m_Log.WarnFormat("Orthophoto '{0}' cannot be read: {1}", path, ex.Message);
                    continue;
                }

                // The world file gives the pixel width and height (negative: rows run south) and the centre of the upper left pixel.
                double pixelWidth = world[0], pixelHeight = -world[3];
                double left = world[4] - pixelWidth / 2, top = world[5] + pixelHeight / 2;
                yield return new KeyValuePair<string, BoundingBox2D>(path, new BoundingBox2D(left, top - pixelHeight * size.Height, left + pixelWidth * size.Width, top));
            }
        }
    }
}
