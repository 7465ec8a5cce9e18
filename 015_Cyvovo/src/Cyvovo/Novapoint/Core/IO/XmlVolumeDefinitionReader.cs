using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Xml;
using log4net;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;
using Cyvovo.Novapoint.Core.Modeler.Quantity;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Reads the volume definitions of a volume definition file:
    /// <code>
    /// &lt;VolumeDefinitionFile ShortDescription="..." LongDescription="..." Group="Road" FileID="1"&gt;
    ///   &lt;VolumeDefinition Name="Cut"&gt;
    ///     &lt;VolumeFeature FeatureTypeID="..." ValueAttributeTypeID="..." SpatialAttributeTypeID="..."
    ///                    MaterialAttributeTypeID="..." MaterialAttributeValue="..." /&gt;
    ///     &lt;TopSurface FeatureTypeID="..." Name="..." /&gt;
    ///     &lt;BottomSurface FeatureTypeID="..." Name="..." /&gt;
    ///   &lt;/VolumeDefinition&gt;
    /// &lt;/VolumeDefinitionFile&gt;
    /// </code>
    /// </summary>
    public class XmlVolumeDefinitionReader
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The definitions of the file in file order; null when the file is missing or no volume
        /// definition file.
        /// </summary>
        public List<VolumeDefinition> CreateVolumeDefinitions(string fileName)
        {
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return null;

            var document = new XmlDocument();
            try
            {
                document.Load(fileName);
            }
            catch (XmlException ex)
            {
                m_Log.Error("Cannot read the volume definition file " + fileName, ex);
                return null;
            }
            if (document.DocumentElement == null || document.DocumentElement.Name != "VolumeDefinitionFile")
                return null;

            var definitions = new List<VolumeDefinition>();
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("VolumeDefinition"))
            {
                var definition = new VolumeDefinition { Name = element.GetAttribute("Name") };
                foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
                {
                    if (child.Name == "VolumeFeature")
                    {
                        definition.VolumeFeature = new VolumeFeatureTypeRegInfo(Number(child, "FeatureTypeID"), Number(child, "ValueAttributeTypeID"),
                            Number(child, "SpatialAttributeTypeID"), Number(child, "MaterialAttributeTypeID"), Number(child, "MaterialAttributeValue"));
                    }
                    else if (child.Name == "TopSurface" || child.Name == "BottomSurface")
                    {
                        var surface = new SurfaceDefinition { SurfaceFeatureTypeName = child.GetAttribute("Name") };
                        surface.Feature.FeatureTypeID = Number(child, "FeatureTypeID");
                        (child.Name == "TopSurface" ? definition.TopSurfaces : definition.BottomSurfaces).Add(surface);
                    }
                }
                definitions.Add(definition);
            }
            return definitions;
        }

        /// <summary>An attribute's whole number, 0 when it is not there.</summary>
        static int Number(XmlElement element, string name)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? 0 : Int32.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
