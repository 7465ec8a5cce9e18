using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Novapoint.ImportExport.DwgImport;

namespace Cyvovo.Novapoint.ImportExport.DWG
{
    /// <summary>
    /// The reading half of the DWG reader: the drawing's entities, as the DWG import library gives them, made into
    /// features of the DWG feature catalogue by the catalogue map beside the adapter's configuration.
    /// </summary>
    public partial class Reader
    {
        /// <summary>
        /// The map of the DWG catalogue: the feature types of points (AcDbPoint), lines (AcDbLine) and faces (AcDbFace)
        /// and the attributes that hold the CAD properties (acadProperties|Layer, ...).
        /// </summary>
        public static string MapFileName
        {
            get { return Path.Combine(EnvironmentBase.AppPath, "Plugins", "ImportExport", "DWGMap.xml"); }
        }

        /// <summary>
        /// Reads the file's points and lines into features of the model, each with its layer.
        /// </summary>
        private QuadriFeatureSet Read(FileInfo file, ObjectModel model, ImExFormatAdapterOptionsBase options)
        {
            QuadriModel quadriModel = model as QuadriModel;
            if (quadriModel == null)
            {
                return null;
            }
            GetCadAttributIds(MapFileName);
            var map = new ConfigFileForMap();
            map.OpenXmlConfigFileForMap(MapFileName);
            int pointType = int.Parse(map.getValue("AcDbPoint", 1));
            int lineType = int.Parse(map.getValue("AcDbLine", 1));

            QuadriFeatureSet features = quadriModel.Project.GetEmptyFeatureSet();
            foreach (CadEntity entity in CadFileReader.Read(file.FullName))
            {
                QuadriFeatureItem feature = features.CreateNewFeature(entity.IsPoint ? pointType : lineType);
                if (m_cadAttributeLayerId != 0)
                {
                    feature.Attributes.CreateNewAttribute(m_cadAttributeLayerId).SetValue(entity.Layer);
                }
                QuadriSpatialAttributeType spatial = feature.FeatureType.SpatialAttributeTypes[0];
                if (entity.IsPoint)
                {
                    new ApplyPointGeometryCommand(feature, spatial, entity.Points[0]).Execute();
                }
                else
                {
                    new ApplyLineGeometryCommand(feature, spatial, new LineString3D(entity.Points)).Execute();
                }
            }
            return features;
        }
    }
}
