using System;
using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Terrain.WMS
{
    /// <summary>
    /// A model showing the map a WMS server draws (GetMap) of its selected layers for the model's area.
    /// </summary>
    public class WmsModel : MapServiceModel
    {
        public WmsModel(Guid modelId)
            : base(modelId)
        {
        }

        public new string Name
        {
            get { return ModelName; }
            set { ModelName = value; }
        }

        /// <summary>Gets or sets the names of the layers drawn, separated by commas.</summary>
        public string SelectedLayer { get; set; }

        protected override void FetchImage(Uri layer, BoundingBox2D bounds, string file)
        {
            var builder = new MapRequestBuilder(layer);
            builder.SetParam("LAYERS", SelectedLayer ?? string.Empty);
            builder.SetParam("STYLES", string.Empty);
            builder.SetParam("SRS", SelectedCRS ?? string.Empty);
            builder.SetParam("BBOX", string.Join(",", Format(bounds.MinPoint.X), Format(bounds.MinPoint.Y), Format(bounds.MaxPoint.X), Format(bounds.MaxPoint.Y)));
            builder.SetParam("WIDTH", ImageSize.ToString());
            builder.SetParam("HEIGHT", ImageSize.ToString());
            builder.SetParam("FORMAT", "image/png");
            Download(builder.Uri, file);
        }
    }
}
