using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using log4net;

namespace Cyvovo.Novapoint.Terrain
{
    /// <summary>
    /// A model showing the picture a map service (WMS, WMTS, TMS) gives for an area: the service's address is its
    /// layer, <see cref="UpdateModel"/> fetches the picture of the default bounding box into the cache folder, and the
    /// model's query carries that picture as its background image.
    /// </summary>
    public abstract class MapServiceModel : ObjectModel
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The width and height in pixels of the picture asked for.</summary>
        protected const int ImageSize = 1024;

        private readonly List<Uri> m_Layers = new List<Uri>();

        protected MapServiceModel(Guid modelId)
        {
            ModelId = modelId;
        }

        /// <summary>Gets the name of the model; the derived models set it.</summary>
        public override string Name
        {
            get { return ModelName; }
        }

        protected string ModelName { get; set; } = string.Empty;

        /// <summary>Gets or sets the coordinate system code the picture is asked for in (e.g. "EPSG:25832").</summary>
        public string SelectedCRS { get; set; }

        /// <summary>Gets or sets the coordinate system of the model the picture is laid on.</summary>
        public ICrsData CrsData { get; set; }

        /// <summary>Gets or sets the folder the fetched pictures are kept in.</summary>
        public string CachePath { get; set; }

        /// <summary>Gets or sets the features the picture is laid on.</summary>
        public IQuery TargetQuery { get; set; }

        /// <summary>Gets or sets the area the picture is fetched for.</summary>
        public BoundingBox3D DefaultBoundingBox { get; set; }

        /// <summary>Gets the picture last fetched, or null.</summary>
        public string ImageFile { get; private set; }

        /// <summary>Gets the area the picture is fetched for: the default bounding box, or null when there is none.</summary>
        protected virtual BoundingBox3D Area
        {
            get { return DefaultBoundingBox; }
        }

        public override BoundingBox3D BoundingBox
        {
            get { return DefaultBoundingBox ?? new BoundingBox3D(); }
        }

        public void AddLayer(Uri uri)
        {
            m_Layers.Add(uri);
        }

        public void RemoveLayer(int index)
        {
            if (index >= 0 && index < m_Layers.Count)
                m_Layers.RemoveAt(index);
        }

        /// <summary>Gets the address of the layer at the index, or null when there is none.</summary>
        public Uri GetLayer(int index)
        {
            return index >= 0 && index < m_Layers.Count ? m_Layers[index] : null;
        }

        /// <summary>
        /// Fetches the picture of the default bounding box from the first layer's service into the cache folder and
        /// tells the views the model has changed. Without a layer or an area nothing is fetched.
        /// </summary>
        public void UpdateModel()
        {
            Uri layer = GetLayer(0);
            BoundingBox3D box = Area;
            if (layer == null || box == null)
            {
                m_Log.DebugFormat("Map model {0} not updated: no layer or no area", ModelId);
                return;
            }

            OnReloadModelStarting(new ModelEventArgs(this));
            var bounds = new BoundingBox2D(box.MinPoint.X, box.MinPoint.Y, box.MaxPoint.X, box.MaxPoint.Y);
            string folder = string.IsNullOrEmpty(CachePath) ? Path.GetTempPath() : CachePath;
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, ModelId.ToString("N") + ".png");
            FetchImage(layer, bounds, file);
            ImageFile = file;
            SetModified(false);
            OnReloadModelPerformed(new ModelEventArgs(this));
        }

        /// <summary>Fetches the picture of the bounds from the service at the layer's address into the file.</summary>
        protected abstract void FetchImage(Uri layer, BoundingBox2D bounds, string file);

        /// <summary>Downloads what the address answers into the file.</summary>
        protected static void Download(Uri request, string file)
        {
            using (var client = new WebClient())
            {
                m_Log.DebugFormat("Fetching map picture '{0}'", request);
                client.DownloadFile(request, file);
            }
        }

        /// <summary>Writes a number the way map services read it.</summary>
        protected static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>Deletes the picture the model fetched.</summary>
        public void EnsureCorrectDispose()
        {
            if (ImageFile != null && File.Exists(ImageFile))
                File.Delete(ImageFile);
            ImageFile = null;
        }

        /// <summary>Deletes the cached picture and fetches it again from the service.</summary>
        public void RefreshCacheDiskData()
        {
            EnsureCorrectDispose();
            UpdateModel();
        }

        /// <summary>Nothing to save: the task that made the model holds its settings.</summary>
        public override void Save()
        {
        }

        /// <summary>The model holds no objects: its picture is given by its query.</summary>
        public override IObjectSet RunQuery(IQuery query)
        {
            return null;
        }

        public override IObjectSet RunQueryInMemory(IQuery query)
        {
            return RunQuery(query);
        }

        /// <summary>One query showing the model, with the picture last fetched as its background image.</summary>
        public override List<IQuery> CreateDefaultQueries(bool selectAll)
        {
            return new List<IQuery> { new TerrainModelQuery(ModelId) { BackgroundImageFullName = ImageFile ?? string.Empty } };
        }

        public override void WriteMetaToXml(XmlWriter xmlWriter, string basePath)
        {
            xmlWriter.WriteStartElement(GetType().Name);
            xmlWriter.WriteAttributeString("name", Name);
            xmlWriter.WriteAttributeString("modelid", ModelId.ToString());
            foreach (Uri layer in m_Layers)
                xmlWriter.WriteElementString("Layer", layer.ToString());
            xmlWriter.WriteEndElement();
        }
    }
}
