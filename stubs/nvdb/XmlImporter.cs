// Stand-in for the engine's QuadriXML importer (Cyvovo.Core.IO.Quadri.XmlImporter): a QuadriXML file is here a database
// file in the form the engine stand-in writes (ProjectData.Save).

namespace Cyvovo.Core.IO.Quadri
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using nvdb;

    /// <summary>
    /// Imports the features and net elements of a QuadriXML file into a project: each gets a new id there, and what
    /// refers to a net element or feature of the file (a net element's feature, its port connections, the net elements
    /// of locational attributes) refers to the new one.
    /// </summary>
    public static unsafe class XmlImporter
    {
        /// <summary>
        /// Imports <paramref name="fileName"/> into the project at <paramref name="project"/>; false when the file can't
        /// be read or holds a feature type that the project's type registry lacks.
        /// </summary>
        public static bool ImportProject(IntPtr project, string fileName)
        {
            Dictionary<int, int> netElementIds = null;
            Dictionary<int, int> featureIds;
            try
            {
                return ImportProject(project, fileName, ref netElementIds, out featureIds);
            }
            catch (XmlImportException)
            {
                return false;
            }
        }

        /// <summary>
        /// Imports <paramref name="fileName"/> as <see cref="ImportProject(IntPtr, string)"/> does, listing the new
        /// id of each net element (added to <paramref name="netElementIds"/>, made when null) and each feature of the
        /// file by its id there; throws <see cref="XmlImportException"/> when the file can't be read.
        /// </summary>
        public static bool ImportProject(IntPtr project, string fileName, ref Dictionary<int, int> netElementIds, out Dictionary<int, int> featureIds)
        {
            ProjectData target = NativeStore.Get<ProjectData>((void*)project);
            ProjectData source;
            featureIds = new Dictionary<int, int>();
            if (null == netElementIds)
                netElementIds = new Dictionary<int, int>();
            try
            {
                source = ProjectData.Load(fileName, target.TypeRegistry);
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is FormatException || e is UnauthorizedAccessException)
            {
                EngineLog.Write("QuadriXML '{0}' not read: {1}", fileName, e.Message);
                throw new XmlImportException(string.Format("QuadriXML '{0}' not read: {1}", fileName, e.Message), e);
            }
            foreach (FeatureData feature in source.Features.Values)
            {
                if (!target.TypeRegistry.FeatureTypes.ContainsKey(feature.FeatureTypeId))
                {
                    EngineLog.Write("QuadriXML '{0}' not imported: feature type {1} is not in the project's type registry", fileName, feature.FeatureTypeId);
                    return false;
                }
            }

            foreach (NetElementData netElement in source.NetElements.Values)
                netElementIds[netElement.Id] = target.NextNetElementId--;
            foreach (FeatureData feature in source.Features.Values)
            {
                FeatureData imported = target.CreateFeature(feature.FeatureTypeId);
                featureIds[feature.Id] = imported.Id;
                imported.Name = feature.Name;
                imported.IsReadOnly = feature.IsReadOnly;
                imported.VersionStartDate = feature.VersionStartDate;
                imported.VersionEndDate = feature.VersionEndDate;
                foreach (KeyValuePair<int, object> value in feature.Attributes)
                    imported.Attributes[value.Key] = value.Value;
                imported.LocationalAttributes.AddRange(Renumbered(feature.LocationalAttributes, netElementIds));
            }
            foreach (NetElementData netElement in source.NetElements.Values)
            {
                int featureId;
                netElement.Id = netElementIds[netElement.Id];
                netElement.FeatureId = featureIds.TryGetValue(netElement.FeatureId, out featureId) ? featureId : 0;
                netElement.IsDirty = true;
                netElement.IsSaved = false;
                foreach (PortData port in netElement.Ports)
                    port.ConnectedNetElementId = NewId(port.ConnectedNetElementId, netElementIds);
                foreach (RefLinkPartData part in netElement.Parts)
                    Renumbered(part.LocationalAttributes, netElementIds);
                target.NetElements.Add(netElement.Id, netElement);
            }
            EngineLog.Write("QuadriXML '{0}' imported [{1} features, {2} net elements]", fileName, featureIds.Count, netElementIds.Count);
            return true;
        }

        /// <summary>Makes <paramref name="attributes"/> (and the extents they hold) refer to the new net element ids.</summary>
        private static List<LocationalAttributeData> Renumbered(List<LocationalAttributeData> attributes, Dictionary<int, int> netElementIds)
        {
            foreach (LocationalAttributeData attribute in attributes)
            {
                attribute.NetElementId = NewId(attribute.NetElementId, netElementIds);
                attribute.EntryNetElementId = NewId(attribute.EntryNetElementId, netElementIds);
                attribute.ExitNetElementId = NewId(attribute.ExitNetElementId, netElementIds);
                Renumbered(attribute.Items, netElementIds);
            }
            return attributes;
        }

        private static int NewId(int id, Dictionary<int, int> ids)
        {
            int newId;
            return ids.TryGetValue(id, out newId) ? newId : 0;
        }
    }
}
