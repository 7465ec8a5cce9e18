using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using log4net;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// Moves the rules of a conversion file into a <see cref="ConversionSet"/> for the editor, and
    /// the edited rules back into the file: changed rows update the entry they were read from
    /// (what the set does not show stays as it was), new rows add entries, deleted rows remove theirs.
    /// </summary>
    public static class ConversionSetAdapter
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The list attribute types the loaded rule files read as name-value pairs (an item's name attribute
        /// picks it, its value attribute holds the value), each with its value attribute type.
        /// </summary>
        private static readonly Dictionary<int, int> s_NameValueLists = new Dictionary<int, int>();

        /// <summary>The name attribute type of each name-value list of <see cref="s_NameValueLists"/>.</summary>
        private static readonly Dictionary<int, int> s_NameAttributes = new Dictionary<int, int>();

        /// <summary>
        /// True when a rule file read the attribute type <paramref name="attributeTypePid"/> as a list of name-value
        /// pairs.
        /// </summary>
        public static bool IsAttributeNameValueList(int attributeTypePid)
        {
            lock (s_NameValueLists)
            {
                return s_NameValueLists.ContainsKey(attributeTypePid);
            }
        }

        /// <summary>
        /// The attribute type that holds the values of the name-value list <paramref name="attributeTypePid"/> (the
        /// attribute type itself when it is no such list).
        /// </summary>
        public static int GetAttributeValue(int attributeTypePid)
        {
            lock (s_NameValueLists)
            {
                int valueAttributeTypePid;
                return s_NameValueLists.TryGetValue(attributeTypePid, out valueAttributeTypePid) ? valueAttributeTypePid : attributeTypePid;
            }
        }

        /// <summary>
        /// The attribute type that holds the names of the name-value list <paramref name="attributeTypePid"/> (the
        /// attribute type itself when it is no such list).
        /// </summary>
        public static int GetAttributeName(int attributeTypePid)
        {
            lock (s_NameValueLists)
            {
                int nameAttributeTypePid;
                return s_NameAttributes.TryGetValue(attributeTypePid, out nameAttributeTypePid) ? nameAttributeTypePid : attributeTypePid;
            }
        }

        private static void RegisterNameValueList(NameValuePair nameValuePair)
        {
            if (nameValuePair.TypeID != 0 && nameValuePair.AttributeForValue != 0)
            {
                lock (s_NameValueLists)
                {
                    s_NameValueLists[nameValuePair.TypeID] = nameValuePair.AttributeForValue;
                    s_NameAttributes[nameValuePair.TypeID] = nameValuePair.AttributeForName;
                }
            }
        }

        /// <summary>
        /// The rules of a loaded conversion file; the feature type names of the catalogues are
        /// kept beside the ids to sort the rules by.
        /// </summary>
        public static ConversionSet PopulateDataSet(ConversionFile conversionFile, ConversionFileInfo conversionFileInfo, FeatureCatalog sourceFeatureCatalog, FeatureCatalog destinationFeatureCatalog)
        {
            var set = new ConversionSet();
            set.ConversionFile = conversionFile;
            Feature2FeatureTable f2fTable = conversionFile.Feature2FeatureTable;
            for (int i = 0; i < f2fTable.Count; i++)
            {
                var entry = (F2FTableEntry)f2fTable.getEntry(i);
                var row = set.F2F.NewF2FRow();
                row.Entry = entry;
                row.F2FId = i;
                if (entry.HasSourceFeatureTypeId)
                {
                    row.SourceFeatureTypeId = entry.SourceFeatureTypeId;
                    row.SourceFeatureTypeSort = FeatureTypeName(sourceFeatureCatalog, entry.SourceFeatureTypeId);
                }
                if (entry.DesFeatureTypeId != 0)
                {
                    row.DestinationFeatureTypeId = entry.DesFeatureTypeId;
                    row.DestinationFeatureTypeSort = FeatureTypeName(destinationFeatureCatalog, entry.DesFeatureTypeId);
                }
                row.Active = entry.Active;
                if (entry.HasSourceShapeAttributeValue)
                {
                    row.SourceShapeAttributeName = entry.SourceShapeAttributeValue.Name;
                    row.SourceShapeAttributeValue = entry.SourceShapeAttributeValue.Value;
                }
                row.MakeLocationalAttributes = entry.MakeLocationalAttributes;
                row.CreateNetElement = entry.CreateNetElement;
                row.AttributeForRelativeStart = entry.AttributeForRelativeStart;
                row.AttributeForRelativeEnd = entry.AttributeForRelativeEnd;
                row.AttributeForRelativeAssociation = entry.AttributeForRelativeAssociation;
                row.AttributeForAbsoluteStart = entry.AttributeForAbsoluteStart;
                row.AttributeForAbsoluteEnd = entry.AttributeForAbsoluteEnd;
                set.F2F.AddF2FRow(row);

                FeatureAttributeTypeIdCollection conditions = entry.SourceFeatureAttributeTypeIds;
                for (int c = 0; c < conditions.Count; c++)
                {
                    FeatureAttributeTypeID condition = conditions.GetItem(c);
                    var source = set.F2FSource.NewF2FSourceRow();
                    source.Entry = condition;
                    source.F2FSourceId = set.F2FSource.Count;
                    source.F2FId = row.F2FId;
                    SetAttributePath(source, "AttributeType", condition);
                    if (condition.NameValuePair != null)
                    {
                        source.AttributeName = condition.NameValuePair.AttributeForNameValue;
                        RegisterNameValueList(condition.NameValuePair);
                    }
                    if (condition.Xml.HasAttribute("value"))
                        source.AttributeValue = condition.Value;
                    set.F2FSource.AddF2FSourceRow(source);
                }

                foreach (DestinationFeatureTypeId destinationId in entry.DestinationFeatureTypeIds.Items)
                {
                    var destination = set.F2FDestination.NewF2FDestinationRow();
                    destination.F2FDestinationId = set.F2FDestination.Count;
                    destination.F2FId = row.F2FId;
                    destination.DestinationFeatureTypeId = destinationId.Id;
                    set.F2FDestination.AddF2FDestinationRow(destination);
                }
            }

            FeatureAttribute2FeatureAttributeTable fa2faTable = conversionFile.FeatureAttribute2FeatureAttributeTable;
            for (int i = 0; i < fa2faTable.Count; i++)
            {
                var entry = (FA2FATableEntry)fa2faTable.getEntry(i);
                var row = set.FA2FAs.NewFA2FAsRow();
                row.Entry = entry;
                row.Fa2faId = i;
                if (entry.HasSourceFeatureTypeId)
                {
                    row.SourceFeatureTypeId = entry.SourceFeatureTypeId;
                    row.SourceFeatureTypeSort = FeatureTypeName(sourceFeatureCatalog, entry.SourceFeatureTypeId);
                }
                row.SourceShapeType = (int)entry.SourceType;
                if (entry.HasSourceFeatureAttributeTypeId)
                {
                    SourceFeatureAttributeTypeId source = entry.SourceFeatureAttributeTypeId;
                    SetAttributePath(row, "SourceAttributeType", source);
                    row.SourceAttributeType = AttributePathName(sourceFeatureCatalog, row.SourceAttributeTypeIds);
                    if (source.NameValuePair != null)
                    {
                        row.SourceAttributeName = source.NameValuePair.AttributeForNameValue;
                        RegisterNameValueList(source.NameValuePair);
                    }
                    if (source.Xml.HasAttribute("value"))
                        row.SourceAttributeValue = source.Value;
                    if (source.Xml.HasAttribute("valueFormat"))
                        row.SourceAttributeValueFormat = source.ValueFormat;
                }
                if (entry.HasDestinationFeatureTypeId)
                {
                    row.DestinationFeatureTypeId = entry.DestinationFeatureTypeId;
                    row.DestinationFeatureTypeSort = FeatureTypeName(destinationFeatureCatalog, entry.DestinationFeatureTypeId);
                }
                row.DestinationShapeType = (int)entry.DestinationType;
                if (entry.HasDestinationFeatureAttributeTypeId)
                {
                    DestinationFeatureAttributeTypeId destination = entry.DestinationFeatureAttributeTypeId;
                    SetAttributePath(row, "DestinationAttributeType", destination);
                    row.DestinationAttributeType = AttributePathName(destinationFeatureCatalog, AttributePath(row, "DestinationAttributeType"));
                    if (destination.NameValuePair != null)
                    {
                        row.DestinationAttributeName = destination.NameValuePair.AttributeForNameValue;
                        RegisterNameValueList(destination.NameValuePair);
                    }
                }
                if (entry.Xml.HasAttribute("format"))
                    row.Format = entry.Format;
                if (entry.HasPlugin)
                    row.Plugin = entry.Plugin;
                if (entry.HasMappingValueTable)
                {
                    foreach (MappingValueEntry mapping in entry.MappingValueTable.Entries)
                        row.MappingValues.Add(new MappingValue(mapping.SourceValue, mapping.DestinationValue));
                }
                set.FA2FAs.AddFA2FAsRow(row);
            }

            SpatialAttribute2SpatialAttributeTable sa2saTable = conversionFile.SpatialAttribute2SpatialAttributeTable;
            for (int i = 0; i < sa2saTable.Count; i++)
            {
                var entry = (SA2SATableEntry)sa2saTable.getEntry(i);
                var row = set.SA2SAs.NewSA2SAsRow();
                row.Entry = entry;
                row.Sa2saId = i;
                row.SourceFeatureTypeId = entry.SourceFeatureTypeId;
                row.SourceSpatialAttributeTypeId = entry.SourceSpatialAttributeTypeId;
                row.DestinationFeatureTypeId = entry.DestinationFeatureTypeId;
                row.DestinationSpatialAttributeTypeId = entry.DestinationSpatialAttributeTypeId;
                set.SA2SAs.AddSA2SAsRow(row);
            }

            m_Log.DebugFormat("Conversion rules '{0}': {1} feature, {2} attribute and {3} spatial attribute rules read.",
                conversionFileInfo?.FullFilename, set.F2F.Count, set.FA2FAs.Count, set.SA2SAs.Count);
            set.AcceptChanges();
            return set;
        }

        /// <summary>
        /// Writes the edited rules into the conversion file (the caller saves the file). When the
        /// feature rules were reordered, their entries are put in the order of the rows.
        /// </summary>
        public static void SaveDataSet(ConversionSet conversionSet, ConversionFile conversionFile, ConversionFileInfo conversionFileInfo, FeatureCatalog destinationFeatureCatalog, bool isReordered)
        {
            // A rule whose conditions changed is written again, and so is the rule a condition left.
            foreach (ConversionSet.F2FSourceRow source in conversionSet.F2FSource.Rows.Cast<ConversionSet.F2FSourceRow>().Where(r => r.RowState != DataRowState.Unchanged))
            {
                foreach (DataRowVersion version in new[] { DataRowVersion.Original, DataRowVersion.Current })
                {
                    ConversionSet.F2FRow rule = source.HasVersion(version) ? conversionSet.F2F.FindByF2FId((int)source["F2FId", version]) : null;
                    if (rule != null && rule.RowState == DataRowState.Unchanged)
                        rule.SetModified();
                }
            }
            SaveTable(conversionSet.F2F, conversionFile.Feature2FeatureTable, (row, entry) => SaveF2F(conversionSet, (ConversionSet.F2FRow)row, (F2FTableEntry)entry));
            SaveTable(conversionSet.FA2FAs, conversionFile.FeatureAttribute2FeatureAttributeTable, (row, entry) => SaveFA2FA((ConversionSet.FA2FAsRow)row, (FA2FATableEntry)entry));
            SaveTable(conversionSet.SA2SAs, conversionFile.SpatialAttribute2SpatialAttributeTable, (row, entry) => SaveSA2SA((ConversionSet.SA2SAsRow)row, (SA2SATableEntry)entry));
            if (isReordered)
            {
                foreach (ConversionSet.F2FRow row in conversionSet.F2F)
                {
                    XmlElement xml = row.Entry.Xml;
                    xml.ParentNode.AppendChild(xml);
                }
            }
            m_Log.DebugFormat("Conversion rules '{0}' written from the editor.", conversionFileInfo?.FullFilename);
        }

        private static void SaveTable(DataTable table, BaseTable fileTable, System.Action<ConversionSet.ConversionRow, BaseTableEntry> write)
        {
            foreach (ConversionSet.ConversionRow row in table.Rows.Cast<ConversionSet.ConversionRow>().ToList())
            {
                switch (row.RowState)
                {
                    case DataRowState.Deleted:
                        if (row.Entry != null)
                            fileTable.removeEntry((BaseTableEntry)row.Entry);
                        row.Entry = null;
                        break;
                    case DataRowState.Added:
                        row.Entry = (BaseTableEntry)fileTable.createEntry();
                        write(row, (BaseTableEntry)row.Entry);
                        break;
                    case DataRowState.Modified:
                        write(row, (BaseTableEntry)row.Entry);
                        break;
                }
            }
        }

        private static void SaveF2F(ConversionSet conversionSet, ConversionSet.F2FRow row, F2FTableEntry entry)
        {
            entry.SourceFeatureTypeId = row.IsSourceFeatureTypeIdNull() ? 0 : row.SourceFeatureTypeId;
            if (!row.IsDestinationFeatureTypeIdNull())
                entry.DesFeatureTypeId = row.DestinationFeatureTypeId;
            entry.Active = row.Active;

            // A condition read from the rule is updated where it stands (what the set does not show,
            // such as its name/value pair, stays); a new one is added; one no row holds leaves.
            FeatureAttributeTypeIdCollection conditions = entry.SourceFeatureAttributeTypeIds;
            var kept = new HashSet<XmlElement>();
            foreach (ConversionSet.F2FSourceRow source in row.GetF2FSourceRows())
            {
                var condition = source.Entry as FeatureAttributeTypeID;
                if (condition == null || condition.Xml.ParentNode != entry.Xml)
                {
                    condition = conditions.CreateItem();
                    source.Entry = condition;
                }
                WriteAttributePath(condition, source.AttributeTypeIds);
                if (source.IsAttributeValueNull())
                    condition.Xml.RemoveAttribute("value");
                else
                    condition.Value = source.AttributeValue;
                kept.Add(condition.Xml);
            }
            for (int i = conditions.Count - 1; i >= 0; i--)
            {
                if (!kept.Contains(conditions.GetItem(i).Xml))
                    conditions.RemoveItem(i);
            }
        }

        private static void SaveFA2FA(ConversionSet.FA2FAsRow row, FA2FATableEntry entry)
        {
            entry.SourceFeatureTypeId = row.IsSourceFeatureTypeIdNull() ? 0 : row.SourceFeatureTypeId;
            if (!row.IsSourceShapeTypeNull())
                entry.SourceType = (SourceValueType)row.SourceShapeType;
            if (!row.IsSourceAttributeTypeIdNull())
            {
                SourceFeatureAttributeTypeId source = entry.SourceFeatureAttributeTypeId;
                WriteAttributePath(source, row.SourceAttributeTypeIds);
                if (!row.IsSourceAttributeValueNull())
                    source.Value = row.SourceAttributeValue;
                if (!row.IsSourceAttributeValueFormatNull())
                    source.ValueFormat = row.SourceAttributeValueFormat;
            }
            if (!row.IsDestinationFeatureTypeIdNull())
                entry.DestinationFeatureTypeId = row.DestinationFeatureTypeId;
            if (!row.IsDestinationShapeTypeNull())
                entry.DestinationType = row.DestinationShapeTypeEnum;
            if (!row.IsDestinationAttributeTypeIdNull())
                WriteAttributePath(entry.DestinationFeatureAttributeTypeId, AttributePath(row, "DestinationAttributeType"));
            if (!row.IsFormatNull())
                entry.Format = row.Format;

            if (row.MappingValues.Count == 0 && !entry.HasMappingValueTable)
                return;
            MappingValueTable mapping = entry.MappingValueTable;
            foreach (MappingValueEntry old in mapping.Entries.ToList())
                mapping.RemoveEntry(old);
            foreach (MappingValue value in row.MappingValues)
                mapping.AddEntry(value.SourceValue, value.DestinationValue);
        }

        private static void SaveSA2SA(ConversionSet.SA2SAsRow row, SA2SATableEntry entry)
        {
            entry.SourceFeatureTypeId = row.SourceFeatureTypeId;
            entry.SourceSpatialAttributeTypeId = row.SourceSpatialAttributeTypeId;
            entry.DestinationFeatureTypeId = row.DestinationFeatureTypeId;
            entry.DestinationSpatialAttributeTypeId = row.DestinationSpatialAttributeTypeId;
        }

        /// <summary>Sets the columns prefix+"Id", prefix+"2Id".. from an attribute type id and its nested members.</summary>
        private static void SetAttributePath(DataRow row, string prefix, FeatureAttributeTypeID attribute)
        {
            string[] columns = { prefix + "Id", prefix + "2Id", prefix + "3Id", prefix + "4Id", prefix + "5Id" };
            for (int level = 0; attribute != null && level < columns.Length; level++)
            {
                row[columns[level]] = attribute.TypeID;
                attribute = attribute.HasMember ? attribute.Member : null;
            }
        }

        private static int[] AttributePath(DataRow row, string prefix)
        {
            var ids = new List<int>();
            foreach (string column in new[] { prefix + "Id", prefix + "2Id", prefix + "3Id", prefix + "4Id", prefix + "5Id" })
            {
                if (row.IsNull(column) || (int)row[column] < 0)
                    break;
                ids.Add((int)row[column]);
            }
            return ids.ToArray();
        }

        /// <summary>Writes an attribute type path: the first id on the attribute, each next one on a member of the last.</summary>
        private static void WriteAttributePath(FeatureAttributeTypeID attribute, int[] path)
        {
            for (int level = 0; level < path.Length; level++)
            {
                attribute.TypeID = path[level];
                if (level + 1 < path.Length)
                    attribute = attribute.Member;
                else if (attribute.HasMember)
                    attribute.Member = null;
            }
        }

        /// <summary>An attribute type (path) offered in a rule's attribute combo box; -1 stands for no further member.</summary>
        public class AttributeComboItem
        {
            public AttributeComboItem(FeatureCatalog.AttributeTypesRow attributeType)
            {
                Id = attributeType.AttributeTypePid;
                AttributeFullName = attributeType.AttributeTypeName;
            }

            public int Id { get; }

            public int Id2 { get; } = -1;

            public int Id3 { get; } = -1;

            public int Id4 { get; } = -1;

            public int Id5 { get; } = -1;

            public string AttributeFullName { get; }

            public override string ToString()
            {
                return AttributeFullName;
            }
        }

        /// <summary>
        /// The attribute types a rule can name: those of the feature type <paramref name="featureTypeId"/> (-1: of
        /// every feature type) that the column's filter (<paramref name="gridSettings"/>: its checked types and type
        /// groups, when it has any) lets through, spatial ones or not as <paramref name="spatial"/> asks, by name; the
        /// type <paramref name="attributeTypeId"/> the rule names is offered even when filtered out. The catalogue
        /// holds no locational attribute types: asked for them, none are offered.
        /// </summary>
        public static List<AttributeComboItem> GetAttributeComboItems(int featureTypeId, int attributeTypeId, ConversionSet.GridSettingsRow gridSettings,
            FeatureCatalog featureCatalog, bool spatial, bool locational)
        {
            IEnumerable<FeatureCatalog.AttributeTypesRow> attributeTypes = featureTypeId < 0
                ? featureCatalog.AttributeTypes
                : featureCatalog.FeatureTypes.FindByFeatureTypePid(featureTypeId)?.GetFeatureAttributeTypesRows().Select(f => f.AttributeTypesRow)
                  ?? Enumerable.Empty<FeatureCatalog.AttributeTypesRow>();
            HashSet<int> filter = FilteredTypes(gridSettings, pid => featureCatalog.AttributeTypeGroups.FindByAttributeTypeGroupPid(pid)?.GetAttributeTypesRows().Select(a => a.AttributeTypePid));
            return attributeTypes
                .Where(a => a.AttributeTypePid == attributeTypeId || (!locational && a.IsSpatialAttribute == spatial && (filter == null || filter.Contains(a.AttributeTypePid))))
                .Distinct()
                .OrderBy(a => a.AttributeTypeName, StringComparer.CurrentCulture)
                .Select(a => new AttributeComboItem(a))
                .ToList();
        }

        /// <summary>
        /// Adds to a rule column's feature type list (and its ids) the feature types of <paramref name="featureCatalog"/>
        /// the column's filter (<paramref name="gridSetting"/>: its checked types and type groups, when it has any) lets
        /// through, by name, those listed already left as they are.
        /// </summary>
        public static void AddDefaultFeatureTypes(ConversionSet.GridSettingsRow gridSetting, FeatureCatalog featureCatalog,
            List<FeatureCatalog.FeatureTypesRow> featureTypes, Dictionary<int, int> featureTypePids)
        {
            HashSet<int> filter = FilteredTypes(gridSetting, pid => featureCatalog.FeatureTypeGroups.FirstOrDefault(g => g.FeatureTypeGroupPid == pid)?.GetFeatureTypesRows().Select(f => f.FeatureTypePid));
            foreach (FeatureCatalog.FeatureTypesRow featureType in featureCatalog.FeatureTypes.OrderBy(f => f.FeatureTypeName, StringComparer.CurrentCulture))
            {
                if ((filter == null || filter.Contains(featureType.FeatureTypePid)) && !featureTypePids.ContainsKey(featureType.FeatureTypePid))
                {
                    featureTypePids.Add(featureType.FeatureTypePid, featureType.FeatureTypePid);
                    featureTypes.Add(featureType);
                }
            }
        }

        /// <summary>The type ids a column's filter lets through (its types and those of its groups); null when it filters none.</summary>
        private static HashSet<int> FilteredTypes(ConversionSet.GridSettingsRow gridSetting, Func<int, IEnumerable<int>> typesOfGroup)
        {
            if (gridSetting == null)
            {
                return null;
            }
            var types = new HashSet<int>(gridSetting.GetFilterTypePidsRows().Where(t => t.RowState != DataRowState.Deleted).Select(t => t.TypePid));
            foreach (ConversionSet.FilterTypeGroupPidsRow group in gridSetting.GetFilterTypeGroupPidsRows().Where(g => g.RowState != DataRowState.Deleted))
            {
                types.UnionWith(typesOfGroup(group.TypeGroupPid) ?? Enumerable.Empty<int>());
            }
            return types.Count == 0 ? null : types;
        }

        /// <summary>
        /// Marks the attribute rules that read and write as another does (<see cref="ConversionSet.FA2FAsRow.Equal"/>):
        /// each group of equal rules gets its number (from 1) in EqualNo, the others 0. Gives how many rules are marked.
        /// </summary>
        public static int Fa2FaCheckForDuplicateRows(ConversionSet conversionSet)
        {
            var rules = conversionSet.FA2FAs.Where(r => r.RowState != DataRowState.Deleted).ToList();
            var marks = new int[rules.Count];
            int group = 0;
            int marked = 0;
            for (int i = 0; i < rules.Count; i++)
            {
                for (int j = i + 1; j < rules.Count; j++)
                {
                    if (marks[j] == 0 && rules[i].Equal(rules[j]))
                    {
                        if (marks[i] == 0)
                        {
                            marks[i] = ++group;
                            marked++;
                        }
                        marks[j] = marks[i];
                        marked++;
                    }
                }
            }
            for (int i = 0; i < rules.Count; i++)
            {
                if (rules[i].EqualNo != marks[i] || rules[i].IsEqualNoNull())
                    rules[i].EqualNo = marks[i];
            }
            return marked;
        }

        /// <summary>An attribute type path by the names of its types (their ids where the catalogue names none), dot separated.</summary>
        private static string AttributePathName(FeatureCatalog catalog, int[] path)
        {
            return string.Join(".", path.Select(id => catalog?.AttributeTypes.FindByAttributeTypePid(id)?.AttributeTypeName ?? id.ToString()));
        }

        private static string FeatureTypeName(FeatureCatalog catalog, int featureTypeId)
        {
            FeatureCatalog.FeatureTypesRow featureType = catalog?.FeatureTypes.FindByFeatureTypePid(featureTypeId);
            return featureType != null ? featureType.FeatureTypeName : featureTypeId.ToString();
        }
    }
}
