using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The reading half of the GML reader (the decompiled C++/CLI reader held it): the features of a GML file, as the
    /// schema processor judges its elements by the schemas the file names, into the model of the catalogue built from
    /// those schemas. A feature element gives a feature of the feature type of its name, named by its gml:name (or its
    /// gml:id); its attribute properties the attributes of their names; its geometry properties (points and line
    /// strings: gml:pos, gml:posList or gml:coordinates) the spatial attribute of their name.
    /// </summary>
    public partial class Reader
    {
        /// <summary>Reads the file of the options into the model; null when the file cannot be read.</summary>
        private QuadriFeatureSet Read(ImExFormatAdapterOptionsBase options, QuadriModel qm)
        {
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.Load(options.FileInfo.FullName);
            }
            catch (XmlException e)
            {
                m_Log.Error("Failed to read " + options.FileInfo.FullName, e);
                return null;
            }
            var schema = new GMLSchemaProcessor();
            schema.AddSchemasInDocument(doc);

            var readOptions = options as ReadOptionsBase;
            QuadriFeatureSet features = qm.Project.GetEmptyFeatureSet();
            QuadriFeatureTypeSet types = qm.Project.GetCompleteFeatureTypeSet();
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("//*").OfType<XmlElement>().Where(schema.IsFeature))
            {
                QuadriFeatureTypeItem featureType = Find(Enumerable.Range(0, types.Count).Select(types.GetItem), t => t.Name, element.LocalName);
                if (featureType == null)
                {
                    m_Log.WarnFormat("The catalogue has no feature type {0}: the feature is not read", element.Name);
                    continue;
                }
                QuadriFeatureItem feature = features.CreateNewFeature(featureType.FeatureTypeId);
                XmlElement name = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "name" && IsGml(e));
                feature.Name = name != null ? name.InnerText : element.Attributes.OfType<XmlAttribute>().FirstOrDefault(a => a.LocalName == "id" && IsGml(a))?.Value;
                foreach (XmlElement property in element.ChildNodes.OfType<XmlElement>())
                {
                    if (schema.IsGeometryProperty(property))
                    {
                        QuadriSpatialAttributeType spatialType = Find(Enumerable.Range(0, featureType.SpatialAttributeTypes.Count).Select(i => featureType.SpatialAttributeTypes[i]), t => t.Name, property.LocalName);
                        XmlElement geometry = property.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                        List<Point3D> points = geometry == null ? null : Points(geometry);
                        if (spatialType == null || points == null || points.Count == 0)
                            continue;
                        if (geometry.LocalName == "Point")
                            new ApplyPointGeometryCommand(feature, spatialType, points[0]).Execute();
                        else if (points.Count > 1)
                            new ApplyLineGeometryCommand(feature, spatialType, new LineString3D(points)).Execute();
                    }
                    else if (schema.IsAttribute(property))
                    {
                        QuadriAttributeType attributeType = Find(Enumerable.Range(0, featureType.AttributeTypes.Count).Select(i => featureType.AttributeTypes[i]), t => t.Name, property.LocalName);
                        if (attributeType != null)
                            feature.Attributes.CreateNewAttribute(attributeType.Id).SetValue(Value(attributeType.ValueType, property.InnerText.Trim()));
                    }
                }
            }
            return features;
        }

        private static bool IsGml(XmlNode node)
        {
            return node.NamespaceURI == "http://www.opengis.net/gml" || node.NamespaceURI.StartsWith("http://www.opengis.net/gml/", StringComparison.Ordinal);
        }

        /// <summary>The item whose name is the name, or the prefixed name ("app:Road") whose local part it is.</summary>
        private static T Find<T>(IEnumerable<T> items, Func<T, string> nameOf, string localName) where T : class
        {
            return items.FirstOrDefault(i => nameOf(i) == localName) ?? items.FirstOrDefault(i => nameOf(i).EndsWith(":" + localName, StringComparison.Ordinal));
        }

        /// <summary>The points of a point or line string: its gml:pos elements, gml:posList or gml:coordinates, in the dimension its srsDimension gives (3 when none is given and the count fits, else 2).</summary>
        private static List<Point3D> Points(XmlElement geometry)
        {
            var points = new List<Point3D>();
            foreach (XmlElement coordinates in geometry.ChildNodes.OfType<XmlElement>().Where(e => IsGml(e) && (e.LocalName == "pos" || e.LocalName == "posList" || e.LocalName == "coordinates")))
            {
                string[] values = coordinates.InnerText.Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries);
                string given = new[] { coordinates, geometry }.Select(e => e.GetAttribute("srsDimension")).FirstOrDefault(d => d != "");
                int dimension = given != null ? int.Parse(given, CultureInfo.InvariantCulture) : (values.Length % 3 == 0 && (coordinates.LocalName != "coordinates" || coordinates.InnerText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(t => t.Split(',').Length == 3)) ? 3 : 2);
                for (int i = 0; i + dimension <= values.Length; i += dimension)
                {
                    double z = dimension > 2 ? double.Parse(values[i + 2], CultureInfo.InvariantCulture) : 0;
                    points.Add(new Point3D(double.Parse(values[i], CultureInfo.InvariantCulture), double.Parse(values[i + 1], CultureInfo.InvariantCulture), z));
                }
            }
            return points;
        }

        /// <summary>A text of the file as the attribute's value type takes it.</summary>
        private static object Value(QuadriAttributeValueType valueType, string text)
        {
            switch (valueType)
            {
                case QuadriAttributeValueType.INTEGER:
                    return Convert.ToInt32(text, CultureInfo.InvariantCulture);
                case QuadriAttributeValueType.BOOLEAN:
                    return text == "true" || text == "1" ? 1 : 0;
                case QuadriAttributeValueType.DOUBLE:
                    return Convert.ToDouble(text, CultureInfo.InvariantCulture);
                default:
                    return text;
            }
        }
    }
}
