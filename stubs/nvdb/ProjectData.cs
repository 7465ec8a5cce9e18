// Stand-in for the native model engine (nvdb): the database of one project, kept in memory and in its file.

namespace nvdb
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The database of a project (the model's GDD file): its type registry, coordinate reference systems (the
    /// engine's world reference system), features, the ids of the features deleted since it was opened, and its net elements.
    /// Save writes it as XML, Load reads it back.
    /// </summary>
    public sealed class ProjectData
    {
        public string Name = string.Empty;
        public string FileName;
        public TypeRegistryData TypeRegistry;
        public int ProjectedCrsId;
        public int VerticalCrsId;
        public int CompoundCrsId;
        public string CrsLibrary = string.Empty;
        /// <summary>The unit system the model is shown in (the program's unit system enum as a number).</summary>
        public int UnitSystem;
        public int NextFeatureId = 1;
        public readonly SortedDictionary<int, FeatureData> Features = new SortedDictionary<int, FeatureData>();
        public readonly HashSet<int> DeletedFeatureIds = new HashSet<int>();
        public readonly SortedDictionary<int, NetElementData> NetElements = new SortedDictionary<int, NetElementData>();
        public int NextNetElementId = 1;

        /// <summary>Adds a new feature of <paramref name="featureTypeId"/>.</summary>
        public FeatureData CreateFeature(int featureTypeId)
        {
            if (TypeRegistry == null || !TypeRegistry.FeatureTypes.ContainsKey(featureTypeId))
                throw new ArgumentException(string.Format("Unknown feature type {0}", featureTypeId), "featureTypeId");
            FeatureData feature = new FeatureData();
            feature.Id = NextFeatureId++;
            feature.FeatureTypeId = featureTypeId;
            feature.Guid = Guid.NewGuid();
            feature.IsDirty = true;
            Features.Add(feature.Id, feature);
            return feature;
        }

        /// <summary>Writes the database to <paramref name="fileName"/>.</summary>
        public void Save(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            string tempFileName = fileName + ".tmp";
            using (XmlWriter writer = XmlWriter.Create(tempFileName, settings))
            {
                writer.WriteStartElement("Project");
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("typeRegistryId", Str(TypeRegistry == null ? 0 : TypeRegistry.Id));
                writer.WriteAttributeString("owner", TypeRegistry == null ? string.Empty : TypeRegistry.Owner);
                writer.WriteAttributeString("producer", TypeRegistry == null ? string.Empty : TypeRegistry.Producer);
                writer.WriteAttributeString("projectedCrs", Str(ProjectedCrsId));
                writer.WriteAttributeString("verticalCrs", Str(VerticalCrsId));
                writer.WriteAttributeString("compoundCrs", Str(CompoundCrsId));
                writer.WriteAttributeString("crsLibrary", CrsLibrary ?? string.Empty);
                writer.WriteAttributeString("unitSystem", Str(UnitSystem));
                writer.WriteAttributeString("nextFeatureId", Str(NextFeatureId));
                writer.WriteAttributeString("nextNetElementId", Str(NextNetElementId));
                foreach (FeatureData feature in Features.Values)
                {
                    writer.WriteStartElement("Feature");
                    writer.WriteAttributeString("id", Str(feature.Id));
                    writer.WriteAttributeString("type", Str(feature.FeatureTypeId));
                    writer.WriteAttributeString("guid", feature.Guid.ToString());
                    writer.WriteAttributeString("name", feature.Name);
                    writer.WriteAttributeString("tasks", string.Join(" ", feature.TaskIds));
                    if (feature.IsReadOnly)
                        writer.WriteAttributeString("readOnly", "true");
                    if (feature.VersionStartDate.HasValue)
                        writer.WriteAttributeString("start", feature.VersionStartDate.Value.ToString("o"));
                    if (feature.VersionEndDate.HasValue)
                        writer.WriteAttributeString("end", feature.VersionEndDate.Value.ToString("o"));
                    WriteValues(writer, feature.Attributes);
                    writer.WriteEndElement();
                }
                foreach (NetElementData netElement in NetElements.Values)
                {
                    writer.WriteStartElement("NetElement");
                    writer.WriteAttributeString("id", Str(netElement.Id));
                    writer.WriteAttributeString("type", Str(netElement.NetElementTypeId));
                    writer.WriteAttributeString("node", netElement.IsNode ? "true" : "false");
                    writer.WriteAttributeString("feature", Str(netElement.FeatureId));
                    if (netElement.IsReadOnly)
                        writer.WriteAttributeString("readOnly", "true");
                    foreach (double[] point in netElement.Points)
                        writer.WriteElementString("P", string.Join(" ", Array.ConvertAll(point, c => c.ToString("R", CultureInfo.InvariantCulture))));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(tempFileName, fileName);
            FileName = fileName;
            EngineLog.Write("Project '{0}' written to '{1}' [{2} features, {3} net elements]", Name, fileName, Features.Count, NetElements.Count);
            foreach (FeatureData feature in Features.Values)
            {
                feature.IsDirty = false;
                feature.IsSaved = true;
            }
            foreach (NetElementData netElement in NetElements.Values)
            {
                netElement.IsDirty = false;
                netElement.IsSaved = true;
            }
        }

        /// <summary>The type registry id, owner and producer a database file was made with.</summary>
        public static void ReadTypeRegistryInfo(string fileName, out int typeRegistryId, out string producer, out string owner)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            typeRegistryId = int.Parse(document.DocumentElement.GetAttribute("typeRegistryId"), CultureInfo.InvariantCulture);
            producer = document.DocumentElement.GetAttribute("producer");
            owner = document.DocumentElement.GetAttribute("owner");
        }

        /// <summary>Makes a database file name another type registry id and producer.</summary>
        public static void WriteTypeRegistryInfo(string fileName, int typeRegistryId, string producer)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            document.DocumentElement.SetAttribute("typeRegistryId", Str(typeRegistryId));
            document.DocumentElement.SetAttribute("producer", producer ?? string.Empty);
            document.Save(fileName);
        }

        /// <summary>Reads a database file, its types taken from <paramref name="typeRegistry"/>.</summary>
        public static ProjectData Load(string fileName, TypeRegistryData typeRegistry)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            ProjectData project = new ProjectData();
            project.FileName = fileName;
            project.TypeRegistry = typeRegistry;
            project.Name = root.GetAttribute("name");
            project.ProjectedCrsId = Int(root.GetAttribute("projectedCrs"));
            project.VerticalCrsId = Int(root.GetAttribute("verticalCrs"));
            project.CompoundCrsId = Int(root.GetAttribute("compoundCrs"));
            project.CrsLibrary = root.GetAttribute("crsLibrary");
            project.UnitSystem = Int(root.GetAttribute("unitSystem"));
            project.NextFeatureId = Int(root.GetAttribute("nextFeatureId"));
            foreach (XmlElement featureElement in root.SelectNodes("Feature"))
            {
                FeatureData feature = new FeatureData();
                feature.Id = Int(featureElement.GetAttribute("id"));
                feature.FeatureTypeId = Int(featureElement.GetAttribute("type"));
                feature.Guid = new Guid(featureElement.GetAttribute("guid"));
                feature.Name = featureElement.GetAttribute("name");
                feature.IsReadOnly = featureElement.GetAttribute("readOnly") == "true";
                feature.IsSaved = true;
                foreach (string taskId in featureElement.GetAttribute("tasks").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    feature.TaskIds.Add(Int(taskId));
                if (featureElement.HasAttribute("start"))
                    feature.VersionStartDate = DateTime.Parse(featureElement.GetAttribute("start"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (featureElement.HasAttribute("end"))
                    feature.VersionEndDate = DateTime.Parse(featureElement.GetAttribute("end"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                ReadValues(featureElement, feature.Attributes);
                project.Features.Add(feature.Id, feature);
            }
            project.NextNetElementId = Math.Max(1, Int(root.GetAttribute("nextNetElementId")));
            foreach (XmlElement netElementElement in root.SelectNodes("NetElement"))
            {
                NetElementData netElement = new NetElementData();
                netElement.Id = Int(netElementElement.GetAttribute("id"));
                netElement.NetElementTypeId = Int(netElementElement.GetAttribute("type"));
                netElement.IsNode = netElementElement.GetAttribute("node") == "true";
                netElement.FeatureId = Int(netElementElement.GetAttribute("feature"));
                netElement.IsReadOnly = netElementElement.GetAttribute("readOnly") == "true";
                netElement.IsSaved = true;
                List<double[]> points = new List<double[]>();
                foreach (XmlElement pointElement in netElementElement.SelectNodes("P"))
                    points.Add(Array.ConvertAll(pointElement.InnerText.Split(' '), c => double.Parse(c, CultureInfo.InvariantCulture)));
                netElement.Points = points.ToArray();
                project.NetElements.Add(netElement.Id, netElement);
            }
            EngineLog.Write("Project '{0}' read from '{1}' [{2} features, {3} net elements]", project.Name, fileName, project.Features.Count, project.NetElements.Count);
            return project;
        }

        /// <summary>
        /// Writes attribute values: a plain value as its text and type code, geometry as its parts of points, and a
        /// struct or list (values by id or position) as the values it holds.
        /// </summary>
        private static void WriteValues(XmlWriter writer, SortedDictionary<int, object> values)
        {
            foreach (KeyValuePair<int, object> attribute in values)
            {
                writer.WriteStartElement("Attribute");
                writer.WriteAttributeString("type", Str(attribute.Key));
                double[][][] geometry = attribute.Value as double[][][];
                SortedDictionary<int, object> subValues = attribute.Value as SortedDictionary<int, object>;
                if (null != geometry)
                {
                    writer.WriteAttributeString("code", "Geometry");
                    foreach (double[][] part in geometry)
                    {
                        writer.WriteStartElement("Part");
                        foreach (double[] point in part)
                            writer.WriteElementString("P", string.Join(" ", Array.ConvertAll(point, c => c.ToString("R", CultureInfo.InvariantCulture))));
                        writer.WriteEndElement();
                    }
                }
                else if (null != subValues)
                {
                    writer.WriteAttributeString("code", "Values");
                    WriteValues(writer, subValues);
                }
                else
                {
                    writer.WriteAttributeString("code", Type.GetTypeCode(attribute.Value.GetType()).ToString());
                    writer.WriteString(attribute.Value is DateTime ? ((DateTime)attribute.Value).ToString("o") : Convert.ToString(attribute.Value, CultureInfo.InvariantCulture));
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>Reads the attribute values WriteValues wrote.</summary>
        private static void ReadValues(XmlElement parent, SortedDictionary<int, object> values)
        {
            foreach (XmlElement attributeElement in parent.SelectNodes("Attribute"))
            {
                string code = attributeElement.GetAttribute("code");
                object value;
                if (code == "Geometry")
                {
                    List<double[][]> parts = new List<double[][]>();
                    foreach (XmlElement partElement in attributeElement.SelectNodes("Part"))
                    {
                        List<double[]> points = new List<double[]>();
                        foreach (XmlElement pointElement in partElement.SelectNodes("P"))
                            points.Add(Array.ConvertAll(pointElement.InnerText.Split(' '), c => double.Parse(c, CultureInfo.InvariantCulture)));
                        parts.Add(points.ToArray());
                    }
                    value = parts.ToArray();
                }
                else if (code == "Values")
                {
                    SortedDictionary<int, object> subValues = new SortedDictionary<int, object>();
                    ReadValues(attributeElement, subValues);
                    value = subValues;
                }
                else
                {
                    TypeCode typeCode = (TypeCode)Enum.Parse(typeof(TypeCode), code);
                    value = typeCode == TypeCode.DateTime
                        ? DateTime.Parse(attributeElement.InnerText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                        : Convert.ChangeType(attributeElement.InnerText, typeCode, CultureInfo.InvariantCulture);
                }
                values[Int(attributeElement.GetAttribute("type"))] = value;
            }
        }

        private static string Str(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static int Int(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
