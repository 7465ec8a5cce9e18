/*
 * Writes the model's complete feature set as a GML feature collection. OnWrite first opens each
 * schema of the options to collect its target namespace and location. It then takes the GML
 * namespace and a prefix-to-namespace map from the schema processor, and StartElement uses that
 * map to turn catalogue names such as "app:Road" into namespaced elements. Each feature becomes a
 * gml:featureMember holding its type element, ids, name, attribute properties and 3D point or
 * curve geometry. Elements are opened and closed in strict nesting, so every start call needs its
 * matching WriteEndElement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The writing half of the GML writer (the decompiled C++/CLI exporter held it): the features of the model (the
    /// export's features, converted into the catalogue built from the export's schemas) as a GML feature collection
    /// that names those schemas. A feature is written as the element of its feature type (in the schema's namespace),
    /// with its gml:id and gml:name, its attributes as the properties of their names and its points and curves as
    /// gml:Point and gml:LineString (3D) in the spatial attribute's property.
    /// </summary>
    public partial class Writer
    {
        private const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Returns false after a warning, writing nothing, unless the model is a QuadriModel and
        /// the options are WriteOptions; otherwise it writes the whole file and returns true.
        /// </summary>
        public override bool OnWrite(ImExFormatAdapterOptionsBase options)
        {
            var qm = Model as QuadriModel;
            var writeOptions = options as WriteOptions;
            if (qm == null || writeOptions == null)
            {
                m_Log.Warn("No model or GML options to export");
                return false;
            }

            var schema = new GMLSchemaProcessor();
            var locations = new List<string>();
            foreach (SchemaHolder holder in writeOptions.Schemas)
            {
                schema.AddXsdSchemaLocation(new Uri(holder.Schema));
                // Only the root's attributes are read here; external resources are not resolved,
                // and a DTD is ignored rather than rejected.
                using (XmlReader reader = XmlReader.Create(holder.Schema, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore }))
                {
                    reader.MoveToContent();
                    locations.Add(reader.GetAttribute("targetNamespace") + " " + new Uri(holder.Schema).AbsoluteUri);
                }
            }
            // The first processor namespace that begins with the GML base URI (ordinal,
            // case-sensitive) is used; when none does, GML 3.2 is assumed.
            string gml = schema.Namespaces.FirstOrDefault(ns => ns.StartsWith("http://www.opengis.net/gml", StringComparison.Ordinal)) ?? "http://www.opengis.net/gml/3.2";
            // Namespaces without a prefix are dropped, and when two share a prefix, the first in
            // the processor's order wins.
            Dictionary<string, string> namespaceByPrefix = schema.Namespaces.Where(ns => schema.PrefixOfNamespace(ns) != null)
                .GroupBy(ns => schema.PrefixOfNamespace(ns)).ToDictionary(g => g.Key, g => g.First());

            QuadriFeatureSet features = qm.Project.GetCompleteFeatureSet();
            using (XmlWriter writer = XmlWriter.Create(options.FileInfo.FullName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("gml", "FeatureCollection", gml);
                // Prefixes are declared once on the root so that every nested element can use
                // them; the GML namespace is left out because the root's own gml prefix already
                // declares it.
                foreach (KeyValuePair<string, string> ns in namespaceByPrefix.Where(p => p.Value != gml))
                    writer.WriteAttributeString("xmlns", ns.Key, null, ns.Value);
                writer.WriteAttributeString("xsi", "schemaLocation", Xsi, string.Join(" ", locations));
                // Ids come from position: the collection is c1, feature i is f(i+1), and its
                // spatial attribute s is f(i+1)g(s+1), so the third feature's second geometry is
                // f3g2.
                writer.WriteAttributeString("gml", "id", gml, "c1");
                for (int i = 0; i < features.Count; i++)
                {
                    QuadriFeatureItem feature = features.GetItem(i);
                    writer.WriteStartElement("gml", "featureMember", gml);
                    StartElement(writer, feature.FeatureType.Name, namespaceByPrefix);
                    writer.WriteAttributeString("gml", "id", gml, "f" + (i + 1));
                    if (!string.IsNullOrEmpty(feature.Name))
                        writer.WriteElementString("gml", "name", gml, feature.Name);
                    for (int a = 0; a < feature.Attributes.Count; a++)
                    {
                        QuadriBaseAttribute attribute = feature.Attributes.GetAttributeAt(a);
                        StartElement(writer, attribute.AttributeType.Name, namespaceByPrefix);
                        // The invariant culture keeps a point as the decimal separator, and a null
                        // value gives an empty element.
                        writer.WriteString(Convert.ToString(attribute.GetValue(), CultureInfo.InvariantCulture));
                        writer.WriteEndElement();
                    }
                    for (int s = 0; s < feature.SpatialAttributes.Count; s++)
                    {
                        QuadriBaseSpatialAttribute spatial = feature.SpatialAttributes.GetAttributeAt(s);
                        int id = spatial.SpatialAttributeType.Id;
                        // A point attribute gives a one-item list, or an empty one when the
                        // feature has no point; a curve gives its vertex list; any other spatial
                        // type gives null.
                        List<Point3D> points = spatial.SpatialAttributeType.SpatialType == QuadriSpatialType.POINT3D_T
                            ? new[] { feature.GetPoint3DFromSpatialAttribute(id) }.Where(p => p.HasValue).Select(p => p.Value).ToList()
                            : spatial.SpatialAttributeType.SpatialType == QuadriSpatialType.CURVE3D_T ? feature.GetCurve3DFromSpatialAttribute(id) : null;
                        // Empty or unsupported geometry is skipped, so no empty property element
                        // is written.
                        if (points == null || points.Count == 0)
                            continue;
                        StartElement(writer, spatial.SpatialAttributeType.Name, namespaceByPrefix);
                        bool isPoint = spatial.SpatialAttributeType.SpatialType == QuadriSpatialType.POINT3D_T;
                        writer.WriteStartElement("gml", isPoint ? "Point" : "LineString", gml);
                        writer.WriteAttributeString("gml", "id", gml, "f" + (i + 1) + "g" + (s + 1));
                        writer.WriteAttributeString("srsDimension", "3");
                        // Coordinates go out as x y z per vertex, all joined by spaces: vertices
                        // (1,2,3) and (4,5,6) give "1 2 3 4 5 6".
                        writer.WriteElementString("gml", isPoint ? "pos" : "posList", gml,
                            string.Join(" ", points.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", p.X, p.Y, p.Z))));
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    // Closes the feature type element, then its featureMember.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return true;
        }

        /// <summary>Starts the element of a catalogue name ("app:Road": in the namespace of the schema's prefix app).</summary>
        private static void StartElement(XmlWriter writer, string name, Dictionary<string, string> namespaceByPrefix)
        {
            string[] parts = name.Split(':');
            string ns;
            // Only a name with exactly one colon and a known prefix gets a namespace; any other
            // name becomes an unprefixed element, with its text encoded as a local name ("Road
            // width" gives "Road_x0020_width").
            if (parts.Length == 2 && namespaceByPrefix.TryGetValue(parts[0], out ns))
                writer.WriteStartElement(parts[0], XmlConvert.EncodeLocalName(parts[1]), ns);
            else
                writer.WriteStartElement(XmlConvert.EncodeLocalName(name));
        }
    }
}
