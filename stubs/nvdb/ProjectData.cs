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
    /// engine's world reference system), features, the ids of the features deleted since it was opened, and its net elements
    /// (with their ports and parts), and the sections of net elements locked for editing (net element, start, end).
    /// Save writes it as XML, Load reads it back.
    /// </summary>
    public sealed class ProjectData
    {
        /// <summary>The version of the project files (streams) this engine writes: their format is the first.</summary>
        public const string StreamVersion = "1";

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
        /// <summary>The features and net elements deleted since the project was opened, as they were when deleted.</summary>
        public readonly SortedDictionary<int, FeatureData> DeletedFeatures = new SortedDictionary<int, FeatureData>();
        public readonly SortedDictionary<int, NetElementData> DeletedNetElements = new SortedDictionary<int, NetElementData>();
        /// <summary>The net elements, in the order they were numbered (new ones, below zero, from -2 down).</summary>
        public readonly SortedDictionary<int, NetElementData> NetElements = new SortedDictionary<int, NetElementData>(
            Comparer<int>.Create((a, b) => Math.Abs(a) == Math.Abs(b) ? a.CompareTo(b) : Math.Abs(a).CompareTo(Math.Abs(b))));
        /// <summary>
        /// The id the next new net element gets: new ones are numbered from -2 down, as the engine gives a net element not
        /// yet stored on the model server an id below zero (-1 and 0 stand for no element).
        /// </summary>
        public int NextNetElementId = -2;
        public readonly List<LockSectionData> LockSections = new List<LockSectionData>();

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
                Write(writer, false);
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

        /// <summary>
        /// A record of the content of the database (as <see cref="Save"/> writes it, with which features and net
        /// elements changed since they were saved, and the ids of the features deleted), for
        /// <see cref="Restore"/> to go back to; two records of the same content are equal.
        /// </summary>
        public string Record()
        {
            using (StringWriter text = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (XmlWriter writer = XmlWriter.Create(text))
                    Write(writer, true);
                return text.ToString();
            }
        }

        /// <summary>Puts the content of the database back as it was when <paramref name="record"/> was made.</summary>
        public void Restore(string record)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(record);
            Features.Clear();
            DeletedFeatureIds.Clear();
            DeletedFeatures.Clear();
            DeletedNetElements.Clear();
            NetElements.Clear();
            LockSections.Clear();
            Read(document.DocumentElement);
            foreach (string id in document.DocumentElement.GetAttribute("deleted").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                DeletedFeatureIds.Add(Int(id));
        }

        private void Write(XmlWriter writer, bool withState)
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
            if (withState)
                writer.WriteAttributeString("deleted", string.Join(" ", DeletedFeatureIds));
            foreach (FeatureData feature in Features.Values)
                WriteFeature(writer, feature, withState);
            foreach (NetElementData netElement in NetElements.Values)
                WriteNetElement(writer, netElement, withState);
            foreach (LockSectionData lockSection in LockSections)
            {
                writer.WriteStartElement("LockSection");
                writer.WriteAttributeString("netElement", Str(lockSection.NetElementId));
                writer.WriteAttributeString("start", lockSection.Start.ToString("R", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("end", lockSection.End.ToString("R", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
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
            ProjectData project = new ProjectData();
            project.FileName = fileName;
            project.TypeRegistry = typeRegistry;
            project.Read(document.DocumentElement);
            EngineLog.Write("Project '{0}' read from '{1}' [{2} features, {3} net elements]", project.Name, fileName, project.Features.Count, project.NetElements.Count);
            return project;
        }

        private void Read(XmlElement root)
        {
            ProjectData project = this;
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
                feature.Phase = featureElement.GetAttribute("phase");
                foreach (XmlElement property in featureElement.SelectNodes("GenericProperty"))
                    feature.GenericProperties[property.GetAttribute("name")] = new KeyValuePair<string, string>(property.GetAttribute("type"), property.GetAttribute("value"));
                feature.IsSaved = true;
                ReadState(featureElement, ref feature.IsDirty, ref feature.IsSaved);
                foreach (string taskId in featureElement.GetAttribute("tasks").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    feature.TaskIds.Add(Int(taskId));
                if (featureElement.HasAttribute("start"))
                    feature.VersionStartDate = DateTime.Parse(featureElement.GetAttribute("start"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (featureElement.HasAttribute("end"))
                    feature.VersionEndDate = DateTime.Parse(featureElement.GetAttribute("end"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                ReadValues(featureElement, feature.Attributes);
                ReadLocationalAttributes(featureElement, feature.LocationalAttributes);
                project.Features.Add(feature.Id, feature);
            }
            project.NextNetElementId = Math.Min(-2, Int(root.GetAttribute("nextNetElementId")));
            foreach (XmlElement netElementElement in root.SelectNodes("NetElement"))
            {
                NetElementData netElement = new NetElementData();
                netElement.Id = Int(netElementElement.GetAttribute("id"));
                netElement.NetElementTypeId = Int(netElementElement.GetAttribute("type"));
                if (netElementElement.HasAttribute("guid"))
                    netElement.Guid = new Guid(netElementElement.GetAttribute("guid"));
                netElement.IsNode = netElementElement.GetAttribute("node") == "true";
                netElement.FeatureId = Int(netElementElement.GetAttribute("feature"));
                netElement.IsReadOnly = netElementElement.GetAttribute("readOnly") == "true";
                netElement.IsSaved = true;
                ReadState(netElementElement, ref netElement.IsDirty, ref netElement.IsSaved);
                List<double[]> points = new List<double[]>();
                foreach (XmlElement pointElement in netElementElement.SelectNodes("P"))
                    points.Add(Array.ConvertAll(pointElement.InnerText.Split(' '), c => double.Parse(c, CultureInfo.InvariantCulture)));
                netElement.Points = points.ToArray();
                netElement.TopologyLevel = Int(netElementElement.GetAttribute("level"));
                netElement.StartDate = ReadDate(netElementElement, "start");
                netElement.EndDate = ReadDate(netElementElement, "end");
                foreach (XmlElement portElement in netElementElement.SelectNodes("Port"))
                {
                    PortData port = new PortData();
                    port.Number = Int(portElement.GetAttribute("number"));
                    port.Location = double.Parse(portElement.GetAttribute("location"), CultureInfo.InvariantCulture);
                    port.ConnectedNetElementId = Int(portElement.GetAttribute("to"));
                    port.ConnectedPortNumber = Int(portElement.GetAttribute("toPort"));
                    netElement.Ports.Add(port);
                }
                foreach (XmlElement partElement in netElementElement.SelectNodes("Part"))
                {
                    RefLinkPartData part = new RefLinkPartData();
                    part.Number = Int(partElement.GetAttribute("number"));
                    part.TypeId = Int(partElement.GetAttribute("type"));
                    part.StartPort = Int(partElement.GetAttribute("startPort"));
                    part.EndPort = Int(partElement.GetAttribute("endPort"));
                    part.StartDate = ReadDate(partElement, "start");
                    part.EndDate = ReadDate(partElement, "end");
                    part.MeasurementMethod = Int(partElement.GetAttribute("measurementMethod"));
                    part.DateOfMeasurement = ReadDate(partElement, "measured");
                    ReadLanes(partElement, part.Lanes);
                    ReadValues(partElement, part.Attributes);
                    ReadLocationalAttributes(partElement, part.LocationalAttributes);
                    netElement.Parts.Add(part);
                }
                project.NetElements.Add(netElement.Id, netElement);
            }
            foreach (XmlElement lockElement in root.SelectNodes("LockSection"))
            {
                LockSectionData lockSection = new LockSectionData();
                lockSection.NetElementId = Int(lockElement.GetAttribute("netElement"));
                lockSection.Start = double.Parse(lockElement.GetAttribute("start"), CultureInfo.InvariantCulture);
                lockSection.End = double.Parse(lockElement.GetAttribute("end"), CultureInfo.InvariantCulture);
                project.LockSections.Add(lockSection);
            }
        }

        /// <summary>The number of bytes <paramref name="feature"/> takes when written.</summary>
        public static ulong GetStreamSize(FeatureData feature)
        {
            return GetStreamSize(writer => WriteFeature(writer, feature, false));
        }

        /// <summary>The number of bytes <paramref name="netElement"/> takes when written.</summary>
        public static ulong GetStreamSize(NetElementData netElement)
        {
            return GetStreamSize(writer => WriteNetElement(writer, netElement, false));
        }

        private static ulong GetStreamSize(Action<XmlWriter> write)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                    write(writer);
                return (ulong)stream.Length;
            }
        }

        private static void WriteFeature(XmlWriter writer, FeatureData feature, bool withState)
        {
            writer.WriteStartElement("Feature");
            writer.WriteAttributeString("id", Str(feature.Id));
            writer.WriteAttributeString("type", Str(feature.FeatureTypeId));
            writer.WriteAttributeString("guid", feature.Guid.ToString());
            writer.WriteAttributeString("name", feature.Name);
            writer.WriteAttributeString("tasks", string.Join(" ", feature.TaskIds));
            if (feature.IsReadOnly)
                writer.WriteAttributeString("readOnly", "true");
            if (feature.Phase.Length > 0)
                writer.WriteAttributeString("phase", feature.Phase);
            if (withState)
                WriteState(writer, feature.IsDirty, feature.IsSaved);
            if (feature.VersionStartDate.HasValue)
                writer.WriteAttributeString("start", feature.VersionStartDate.Value.ToString("o"));
            if (feature.VersionEndDate.HasValue)
                writer.WriteAttributeString("end", feature.VersionEndDate.Value.ToString("o"));
            WriteValues(writer, feature.Attributes);
            foreach (KeyValuePair<string, KeyValuePair<string, string>> property in feature.GenericProperties)
            {
                writer.WriteStartElement("GenericProperty");
                writer.WriteAttributeString("name", property.Key);
                writer.WriteAttributeString("type", property.Value.Key);
                writer.WriteAttributeString("value", property.Value.Value);
                writer.WriteEndElement();
            }
            WriteLocationalAttributes(writer, feature.LocationalAttributes);
            writer.WriteEndElement();
        }

        private static void WriteNetElement(XmlWriter writer, NetElementData netElement, bool withState)
        {
            writer.WriteStartElement("NetElement");
            writer.WriteAttributeString("id", Str(netElement.Id));
            writer.WriteAttributeString("type", Str(netElement.NetElementTypeId));
            writer.WriteAttributeString("guid", netElement.Guid.ToString());
            writer.WriteAttributeString("node", netElement.IsNode ? "true" : "false");
            writer.WriteAttributeString("feature", Str(netElement.FeatureId));
            writer.WriteAttributeString("level", Str(netElement.TopologyLevel));
            WriteDates(writer, netElement.StartDate, netElement.EndDate);
            if (netElement.IsReadOnly)
                writer.WriteAttributeString("readOnly", "true");
            if (withState)
                WriteState(writer, netElement.IsDirty, netElement.IsSaved);
            foreach (double[] point in netElement.Points)
                writer.WriteElementString("P", string.Join(" ", Array.ConvertAll(point, c => c.ToString("R", CultureInfo.InvariantCulture))));
            foreach (PortData port in netElement.Ports)
            {
                writer.WriteStartElement("Port");
                writer.WriteAttributeString("number", Str(port.Number));
                writer.WriteAttributeString("location", port.Location.ToString("R", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("to", Str(port.ConnectedNetElementId));
                writer.WriteAttributeString("toPort", Str(port.ConnectedPortNumber));
                writer.WriteEndElement();
            }
            foreach (RefLinkPartData part in netElement.Parts)
            {
                writer.WriteStartElement("Part");
                writer.WriteAttributeString("number", Str(part.Number));
                writer.WriteAttributeString("type", Str(part.TypeId));
                writer.WriteAttributeString("startPort", Str(part.StartPort));
                writer.WriteAttributeString("endPort", Str(part.EndPort));
                WriteDates(writer, part.StartDate, part.EndDate);
                writer.WriteAttributeString("measurementMethod", Str(part.MeasurementMethod));
                if (part.DateOfMeasurement.HasValue)
                    writer.WriteAttributeString("measured", part.DateOfMeasurement.Value.ToString("o", CultureInfo.InvariantCulture));
                WriteLanes(writer, part.Lanes);
                WriteValues(writer, part.Attributes);
                WriteLocationalAttributes(writer, part.LocationalAttributes);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteState(XmlWriter writer, bool isDirty, bool isSaved)
        {
            writer.WriteAttributeString("dirty", isDirty ? "true" : "false");
            writer.WriteAttributeString("saved", isSaved ? "true" : "false");
        }

        private static void ReadState(XmlElement element, ref bool isDirty, ref bool isSaved)
        {
            if (element.HasAttribute("dirty"))
            {
                isDirty = element.GetAttribute("dirty") == "true";
                isSaved = element.GetAttribute("saved") == "true";
            }
        }

        /// <summary>
        /// Writes attribute values: a plain value as its text and type code, geometry as its parts of points, a
        /// struct or list (values by id or position) as the values it holds, and a blob as its file name and content.
        /// </summary>
        private static void WriteValues(XmlWriter writer, SortedDictionary<int, object> values)
        {
            foreach (KeyValuePair<int, object> attribute in values)
            {
                writer.WriteStartElement("Attribute");
                writer.WriteAttributeString("type", Str(attribute.Key));
                double[][][] geometry = attribute.Value as double[][][];
                SortedDictionary<int, object> subValues = attribute.Value as SortedDictionary<int, object>;
                BlobData blob = attribute.Value as BlobData;
                if (null != blob)
                {
                    writer.WriteAttributeString("code", "Blob");
                    writer.WriteAttributeString("file", blob.FileName);
                    writer.WriteString(Convert.ToBase64String(blob.Content));
                }
                else if (null != geometry)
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
                else if (code == "Blob")
                {
                    value = new BlobData(attributeElement.GetAttribute("file"), Convert.FromBase64String(attributeElement.InnerText));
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

        /// <summary>Writes the dates a version is valid between, where it has them.</summary>
        private static void WriteDates(XmlWriter writer, DateTime? start, DateTime? end)
        {
            if (start.HasValue)
                writer.WriteAttributeString("start", start.Value.ToString("o"));
            if (end.HasValue)
                writer.WriteAttributeString("end", end.Value.ToString("o"));
        }

        private static DateTime? ReadDate(XmlElement element, string name)
        {
            if (!element.HasAttribute(name))
                return null;
            return DateTime.Parse(element.GetAttribute(name), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>Writes locational attributes, each with the extents a list extent holds.</summary>
        private static void WriteLocationalAttributes(XmlWriter writer, List<LocationalAttributeData> locationalAttributes)
        {
            foreach (LocationalAttributeData locationalAttribute in locationalAttributes)
            {
                writer.WriteStartElement("Location");
                writer.WriteAttributeString("type", Str(locationalAttribute.TypeId));
                writer.WriteAttributeString("extent", locationalAttribute.ExtentType.ToString());
                writer.WriteAttributeString("netElement", Str(locationalAttribute.NetElementId));
                writer.WriteAttributeString("start", locationalAttribute.Start.ToString("R", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("end", locationalAttribute.End.ToString("R", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("direction", Str(locationalAttribute.Direction));
                writer.WriteAttributeString("side", Str(locationalAttribute.SidePosition));
                writer.WriteAttributeString("lane", locationalAttribute.Lane ?? string.Empty);
                if (locationalAttribute.ExtentType == ExtentType.Turn)
                {
                    writer.WriteAttributeString("entry", string.Join(" ", Str(locationalAttribute.EntryNetElementId),
                        locationalAttribute.EntryStart.ToString("R", CultureInfo.InvariantCulture), locationalAttribute.EntryEnd.ToString("R", CultureInfo.InvariantCulture)));
                    writer.WriteAttributeString("exit", string.Join(" ", Str(locationalAttribute.ExitNetElementId),
                        locationalAttribute.ExitStart.ToString("R", CultureInfo.InvariantCulture), locationalAttribute.ExitEnd.ToString("R", CultureInfo.InvariantCulture)));
                }
                WriteLanes(writer, locationalAttribute.Lanes);
                WriteLocationalAttributes(writer, locationalAttribute.Items);
                writer.WriteEndElement();
            }
        }

        private static void WriteLanes(XmlWriter writer, List<string> lanes)
        {
            if (lanes != null)
                foreach (string lane in lanes)
                    writer.WriteElementString("Lane", lane);
        }

        private static void ReadLanes(XmlElement parent, List<string> lanes)
        {
            foreach (XmlElement element in parent.SelectNodes("Lane"))
                lanes.Add(element.InnerText);
        }

        /// <summary>Reads the locational attributes WriteLocationalAttributes wrote.</summary>
        private static void ReadLocationalAttributes(XmlElement parent, List<LocationalAttributeData> locationalAttributes)
        {
            foreach (XmlElement element in parent.SelectNodes("Location"))
            {
                LocationalAttributeData locationalAttribute = new LocationalAttributeData();
                locationalAttribute.TypeId = Int(element.GetAttribute("type"));
                locationalAttribute.ExtentType = (ExtentType)Enum.Parse(typeof(ExtentType), element.GetAttribute("extent"));
                locationalAttribute.NetElementId = Int(element.GetAttribute("netElement"));
                locationalAttribute.Start = double.Parse(element.GetAttribute("start"), CultureInfo.InvariantCulture);
                locationalAttribute.End = double.Parse(element.GetAttribute("end"), CultureInfo.InvariantCulture);
                locationalAttribute.Direction = Int(element.GetAttribute("direction"));
                locationalAttribute.SidePosition = Int(element.GetAttribute("side"));
                locationalAttribute.Lane = element.GetAttribute("lane");
                ReadLanes(element, locationalAttribute.Lanes);
                if (element.HasAttribute("entry"))
                {
                    string[] entry = element.GetAttribute("entry").Split(' ');
                    string[] exit = element.GetAttribute("exit").Split(' ');
                    locationalAttribute.EntryNetElementId = Int(entry[0]);
                    locationalAttribute.EntryStart = double.Parse(entry[1], CultureInfo.InvariantCulture);
                    locationalAttribute.EntryEnd = double.Parse(entry[2], CultureInfo.InvariantCulture);
                    locationalAttribute.ExitNetElementId = Int(exit[0]);
                    locationalAttribute.ExitStart = double.Parse(exit[1], CultureInfo.InvariantCulture);
                    locationalAttribute.ExitEnd = double.Parse(exit[2], CultureInfo.InvariantCulture);
                }
                ReadLocationalAttributes(element, locationalAttribute.Items);
                locationalAttributes.Add(locationalAttribute);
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
