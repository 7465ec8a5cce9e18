/*
 * Turns a catalogue meta model into a DataSet of six typed tables and lets callers read it back as
 * typed rows. PopulateFeatureCatalog walks the model's feature types in turn. It adds each
 * attribute type only the first time it is met, one link row per feature type and attribute type
 * pair, and the legal values the type allows there. Relations on the pid columns let rows reach
 * their children and parents, and they refuse child rows without a parent, so rows go in parents
 * first. An attribute type row remembers the link row it was last reached through, so
 * FindConstrainActiveFeatureType answers for that feature type only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// A feature catalogue as the conversion-file editor shows it: its feature types, attribute
    /// types (with the value type each holds), the legal values of the enumerated ones, and which
    /// attribute types each feature type has. Filled from a catalogue's meta model by
    /// <see cref="PopulateFeatureCatalog"/>.
    /// </summary>
    public class FeatureCatalog : DataSet
    {
        /// <summary>
        /// The tables must be in Tables before Relations.Add can join their columns, since a
        /// relation only links tables of the same DataSet.
        /// </summary>
        public FeatureCatalog()
        {
            DataSetName = "FeatureCatalog";
            FeatureTypes = new FeatureTypesDataTable();
            AttributeTypes = new AttributeTypesDataTable();
            Enums = new EnumsDataTable();
            FeatureAttributeTypes = new FeatureAttributeTypesDataTable();
            FeatureTypeGroups = new FeatureTypeGroupsDataTable();
            AttributeTypeGroups = new AttributeTypeGroupsDataTable();
            Tables.AddRange(new DataTable[] { FeatureTypes, AttributeTypes, Enums, FeatureAttributeTypes, FeatureTypeGroups, AttributeTypeGroups });
            // Relations.Add with two columns also creates a unique constraint on the parent column
            // and a foreign key constraint on the child column. A child row naming a pid that has
            // no parent row is then refused with an exception.
            Relations.Add(AttributeTypesEnumsRelation, AttributeTypes.AttributeTypePidColumn, Enums.AttributeTypePidColumn);
            Relations.Add(FeatureTypesAttributesRelation, FeatureTypes.FeatureTypePidColumn, FeatureAttributeTypes.FeatureTypePidColumn);
            Relations.Add(AttributeTypesFeaturesRelation, AttributeTypes.AttributeTypePidColumn, FeatureAttributeTypes.AttributeTypePidColumn);
            // The empty entry of the editor's feature type lists (a rule naming no feature type).
            FeatureTypes.AddFeatureTypesRow(NoFeatureTypePid, string.Empty);
        }

        /// <summary>The id of the catalogue's empty feature type entry.</summary>
        public const int NoFeatureTypePid = -1;

        /// <summary>
        /// The constructor registers the relations under these names, and the row classes later
        /// fetch child and parent rows by them.
        /// </summary>
        private const string AttributeTypesEnumsRelation = "AttributeTypes_Enums";
        private const string FeatureTypesAttributesRelation = "FeatureTypes_FeatureAttributeTypes";
        private const string AttributeTypesFeaturesRelation = "AttributeTypes_FeatureAttributeTypes";

        public FeatureTypesDataTable FeatureTypes { get; }

        public AttributeTypesDataTable AttributeTypes { get; }

        public EnumsDataTable Enums { get; }

        public FeatureAttributeTypesDataTable FeatureAttributeTypes { get; }

        /// <summary>The catalogue's feature type groups (a feature type may stand in several).</summary>
        public FeatureTypeGroupsDataTable FeatureTypeGroups { get; }

        /// <summary>The catalogue's attribute type groups.</summary>
        public AttributeTypeGroupsDataTable AttributeTypeGroups { get; }

        /// <summary>The id of the catalogue (its type registry).</summary>
        public int PersistentID { get; set; }

        public string Name { get; set; }

        public string Owner { get; set; }

        public string Producer { get; set; }

        /// <summary>
        /// The id is written in invariant culture, e.g. "42". A catalogue built from a model
        /// without catalogue info shows "0", the default of PersistentID.
        /// </summary>
        public override string ToString()
        {
            return PersistentID.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The catalogue of a meta model: every feature type, the attribute types of each (an
        /// attribute type met again under another feature type is listed once) and the legal
        /// values of the enumerated ones, by id.
        /// </summary>
        public static FeatureCatalog PopulateFeatureCatalog(QuadriMetaModel metaModel)
        {
            // A fresh catalogue already holds the empty feature type row with pid -1. Model
            // feature type ids must therefore differ from NoFeatureTypePid, or adding them breaks
            // the FeatureTypes primary key.
            var catalog = new FeatureCatalog();
            var info = metaModel.FeatureCatalogue;
            // Without catalogue info, Name, Owner and Producer stay null and PersistentID stays 0.
            if (info != null)
            {
                catalog.PersistentID = info.PersistentId;
                catalog.Name = info.Name;
                catalog.Owner = info.Owner;
                catalog.Producer = info.Producer;
            }

            // Groups are stored before any feature type exists. Their member ids are kept as a
            // comma list rather than a relation, so they need no parent rows; ids unknown to the
            // catalogue are only dropped when the list is read.
            foreach (QuadriFeatureTypeGroup group in metaModel.FeatureTypeGroups)
            {
                catalog.FeatureTypeGroups.AddFeatureTypeGroupsRow(group.ID, group.Name, group.FeatureTypes);
            }

            // Order inside the loop matters: the feature type row first, then each attribute
            // type's row, then the link row. The relations refuse a link row whose feature type or
            // attribute type pid is not yet present.
            foreach (QuadriFeatureTypeItem featureType in metaModel.FeatureTypes.Values)
            {
                catalog.FeatureTypes.AddFeatureTypesRow(featureType.FeatureTypeId, featureType.Name);
                var attributeTypes = featureType.AttributeTypes;
                // The null test sits in the loop condition, so a feature type without attribute
                // types adds no links.
                for (int i = 0; attributeTypes != null && i < attributeTypes.Count; i++)
                {
                    QuadriAttributeType attributeType = attributeTypes[i];
                    // Find uses the primary key, so an attribute type shared by several feature
                    // types gets one row, built from the first feature type that lists it. Later
                    // occurrences only add link rows and any legal values not seen before.
                    if (catalog.AttributeTypes.FindByAttributeTypePid(attributeType.Id) == null)
                    {
                        catalog.AddAttributeType(attributeType);
                    }

                    // One link row is added per pair. This table has no primary key, so an
                    // attribute type listed twice under one feature type gets two link rows.
                    FeatureAttributeTypesRow featureAttribute = catalog.FeatureAttributeTypes.AddFeatureAttributeTypesRow(featureType.FeatureTypeId, attributeType.Id);
                    // This runs after AddAttributeType. On the first meeting all legal values
                    // already exist, so only the link's EnumPids is filled.
                    catalog.AddLegalValuesOf(featureAttribute, attributeType);
                }
                // The feature type's spatial attribute types (its geometries), as the kind of geometry each holds.
                var spatialAttributeTypes = featureType.SpatialAttributeTypes;
                // Spatial attribute types get no legal values. Their link rows keep EnumPids null,
                // and FindConstrainActiveFeatureType returns null for them.
                for (int i = 0; spatialAttributeTypes != null && i < spatialAttributeTypes.Count; i++)
                {
                    QuadriSpatialAttributeType spatialAttributeType = spatialAttributeTypes[i];
                    if (catalog.AttributeTypes.FindByAttributeTypePid(spatialAttributeType.Id) == null)
                    {
                        // The kind comes from the spatial type alone and no group is set, so
                        // AttributeTypeGroupPid reads -1 for these rows.
                        catalog.AttributeTypes.AddAttributeTypesRow(spatialAttributeType.Id, spatialAttributeType.Name, ToAttributeTypesEnum(spatialAttributeType.SpatialType));
                    }
                    catalog.FeatureAttributeTypes.AddFeatureAttributeTypesRow(featureType.FeatureTypeId, spatialAttributeType.Id);
                }
            }

            // AcceptChanges marks every added row Unchanged. Row states and GetChanges afterwards
            // then show only edits made after population.
            catalog.AcceptChanges();
            return catalog;
        }

        /// <summary>
        /// Builds the single AttributeTypes row of an attribute type, together with its group row
        /// and, for an enumerated type, all its legal values.
        /// </summary>
        private void AddAttributeType(QuadriAttributeType attributeType)
        {
            var legalValues = attributeType.LegalValues;
            // Any non-empty list of legal values makes the type Enumeration, whatever its value
            // type. For example, an integer type with values 1, 2 and 3 is stored as Enumeration,
            // not Integer.
            bool isEnum = legalValues != null && legalValues.Count > 0;
            AttributeTypesRow row = AttributeTypes.AddAttributeTypesRow(attributeType.Id, attributeType.Name, isEnum ? AttributeTypesRow.AttributeTypesEnum.Enumeration : ToAttributeTypesEnum(attributeType.ValueType));
            QuadriAttributeTypeGroup group = attributeType.AttributeTypeGroup;
            if (group != null)
            {
                // The first attribute type of a group adds the group row; later ones find it by
                // primary key and reuse it.
                AttributeTypeGroupsRow groupRow = AttributeTypeGroups.FindByAttributeTypeGroupPid(group.ID)
                    ?? AttributeTypeGroups.AddAttributeTypeGroupsRow(group.ID, group.Name);
                // The group link is a plain column, not a relation, and
                // AttributeTypeGroupsRow.GetAttributeTypesRows scans for it.
                row.AttributeTypeGroupPid = groupRow.AttributeTypeGroupPid;
            }
            if (isEnum)
            {
                foreach (QuadriEnumValue value in legalValues)
                {
                    // EnumPid is the value id in invariant culture, e.g. 17 becomes "17". The
                    // value text is also converted with invariant culture, so a double 2.5 reads
                    // "2.5" on any machine.
                    Enums.AddEnumsRow(value.Id.ToString(CultureInfo.InvariantCulture), Convert.ToString(value.GetValue(), CultureInfo.InvariantCulture), attributeType.Id);
                }
            }
        }

        /// <summary>
        /// Notes the legal values <paramref name="attributeType"/> has in the feature type of
        /// <paramref name="featureAttribute"/> (the same attribute type may allow other values in another feature
        /// type), and lists those the catalogue does not hold yet among the attribute type's values.
        /// </summary>
        private void AddLegalValuesOf(FeatureAttributeTypesRow featureAttribute, QuadriAttributeType attributeType)
        {
            // An attribute type without legal values returns at once, leaving the link's EnumPids
            // null.
            var legalValues = attributeType.LegalValues;
            if (legalValues == null || legalValues.Count == 0)
            {
                return;
            }
            // Ids are collected in the model's order; values with ids 3 and 7 give "3,7".
            var enumPids = new List<string>();
            foreach (QuadriEnumValue value in legalValues)
            {
                string enumPid = value.Id.ToString(CultureInfo.InvariantCulture);
                enumPids.Add(enumPid);
                // The search covers only this attribute type's own legal values, reached through
                // the relation. A value first met under a later feature type is added here, so the
                // attribute type's list grows to the union over all its feature types.
                if (!AttributeTypes.FindByAttributeTypePid(attributeType.Id).GetEnumsRows().Any(e => e.EnumPid == enumPid))
                {
                    Enums.AddEnumsRow(enumPid, Convert.ToString(value.GetValue(), CultureInfo.InvariantCulture), attributeType.Id);
                }
            }
            // The ids are joined without spaces because FindConstrainActiveFeatureType splits on
            // ',' alone, so the two formats must stay in step.
            featureAttribute.EnumPids = string.Join(",", enumPids);
        }

        /// <summary>The kind of geometry a spatial attribute type holds.</summary>
        private static AttributeTypesRow.AttributeTypesEnum ToAttributeTypesEnum(QuadriSpatialType spatialType)
        {
            // Both multi-curve kinds map to SpatialMultiCurve, and the other listed curve kinds
            // map to SpatialCurve. Any unlisted spatial type becomes plain Spatial.
            switch (spatialType)
            {
                case QuadriSpatialType.MULTICURVE_2D:
                case QuadriSpatialType.MULTICURVE_3D:
                    return AttributeTypesRow.AttributeTypesEnum.SpatialMultiCurve;
                case QuadriSpatialType.CURVE2D_T:
                case QuadriSpatialType.CURVE3D_T:
                case QuadriSpatialType.DESIGN_CURVE_2D:
                case QuadriSpatialType.DESIGN_CURVE_3D:
                case QuadriSpatialType.PROFILE_CURVE_2D:
                    return AttributeTypesRow.AttributeTypesEnum.SpatialCurve;
                default:
                    return AttributeTypesRow.AttributeTypesEnum.Spatial;
            }
        }

        /// <summary>The kind of value an attribute type of a model's value type holds.</summary>
        private static AttributeTypesRow.AttributeTypesEnum ToAttributeTypesEnum(QuadriAttributeValueType valueType)
        {
            // Several model spellings collapse to one kind; for example, INT16_T and vInt both
            // give Integer. Only qLIST gives list, and any unlisted value type falls back to
            // String.
            switch (valueType)
            {
                case QuadriAttributeValueType.vInt:
                case QuadriAttributeValueType.INTEGER:
                case QuadriAttributeValueType.INT32_T:
                case QuadriAttributeValueType.INT16_T:
                case QuadriAttributeValueType.SIGNED_T:
                case QuadriAttributeValueType.UNSIGNED_T:
                    return AttributeTypesRow.AttributeTypesEnum.Integer;
                case QuadriAttributeValueType.vFloat:
                case QuadriAttributeValueType.DOUBLE:
                case QuadriAttributeValueType.DOUBLE_T:
                case QuadriAttributeValueType.FLOAT_T:
                    return AttributeTypesRow.AttributeTypesEnum.Real;
                case QuadriAttributeValueType.vBool:
                case QuadriAttributeValueType.BOOLEAN:
                case QuadriAttributeValueType.BOOLEAN_T:
                case QuadriAttributeValueType.Bool:
                case QuadriAttributeValueType.Boolean:
                    return AttributeTypesRow.AttributeTypesEnum.boolean;
                case QuadriAttributeValueType.vDate:
                case QuadriAttributeValueType.vShortDate:
                case QuadriAttributeValueType.vDateTime:
                case QuadriAttributeValueType.DATE:
                case QuadriAttributeValueType.SHORTDATE:
                case QuadriAttributeValueType.DATETIME:
                case QuadriAttributeValueType.Date:
                case QuadriAttributeValueType.DateTime:
                    return AttributeTypesRow.AttributeTypesEnum.date;
                case QuadriAttributeValueType.qLIST:
                    return AttributeTypesRow.AttributeTypesEnum.list;
                default:
                    return AttributeTypesRow.AttributeTypesEnum.String;
            }
        }

        /// <summary>A table of typed rows.</summary>
        public abstract class TypedTable<TRow> : DataTable, IEnumerable<TRow>
            where TRow : DataRow
        {
            /// <summary>
            /// Subclasses add their columns and primary key in their own constructors.
            /// </summary>
            protected TypedTable(string tableName)
                : base(tableName)
            {
            }

            /// <summary>The number of rows.</summary>
            public int Count => Rows.Count;

            /// <summary>
            /// The cast holds because GetRowType and each subclass's NewRowFromBuilder make the
            /// table hold only TRow rows.
            /// </summary>
            public TRow this[int index] => (TRow)Rows[index];

            public IEnumerator<TRow> GetEnumerator()
            {
                // Rows still holds rows deleted since the last AcceptChanges, and reading fields
                // of such a row throws.
                return Rows.Cast<TRow>().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// DataTable asks for this to learn its row class. Together with NewRowFromBuilder, it
            /// makes NewRow return the typed row.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        /// <summary>
        /// Keyed by FeatureTypePid; the table also holds the empty entry with pid -1 from the
        /// FeatureCatalog constructor.
        /// </summary>
        public class FeatureTypesDataTable : TypedTable<FeatureTypesRow>
        {
            internal FeatureTypesDataTable()
                : base("FeatureTypes")
            {
                FeatureTypePidColumn = Columns.Add("FeatureTypePid", typeof(int));
                FeatureTypeNameColumn = Columns.Add("FeatureTypeName", typeof(string));
                // The primary key makes Rows.Find work, forbids DBNull in the column and refuses a
                // second row with the same pid.
                PrimaryKey = new[] { FeatureTypePidColumn };
            }

            public DataColumn FeatureTypePidColumn { get; }

            public DataColumn FeatureTypeNameColumn { get; }

            public FeatureTypesRow FindByFeatureTypePid(int featureTypePid)
            {
                // Rows.Find returns null for an unknown pid rather than throwing.
                return (FeatureTypesRow)Rows.Find(featureTypePid);
            }

            public FeatureTypesRow AddFeatureTypesRow(int featureTypePid, string featureTypeName)
            {
                // NewRow builds a FeatureTypesRow through NewRowFromBuilder; the row joins the
                // table only at Rows.Add, where the key is checked.
                var row = (FeatureTypesRow)NewRow();
                row.FeatureTypePid = featureTypePid;
                row.FeatureTypeName = featureTypeName;
                Rows.Add(row);
                return row;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FeatureTypesRow(builder);
            }
        }

        public class FeatureTypesRow : DataRow
        {
            internal FeatureTypesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int FeatureTypePid
            {
                // The plain cast is enough because the primary key column never holds DBNull.
                get => (int)this["FeatureTypePid"];
                set => this["FeatureTypePid"] = value;
            }

            public string FeatureTypeName
            {
                // DBNull reads as an empty string, as does the empty entry's name.
                get => this["FeatureTypeName"] as string ?? string.Empty;
                set => this["FeatureTypeName"] = value;
            }

            /// <summary>The attribute types the feature type has.</summary>
            public FeatureAttributeTypesRow[] GetFeatureAttributeTypesRows()
            {
                // The result is the link rows, not the attribute types. Read AttributeTypesRow on
                // each to reach the attribute type and make this feature type its active one.
                return GetChildRows(FeatureTypesAttributesRelation).Cast<FeatureAttributeTypesRow>().ToArray();
            }

            public override string ToString()
            {
                // The display text is the name, so the empty entry shows as empty text.
                return FeatureTypeName;
            }
        }

        /// <summary>
        /// Keyed by pid. The AttributeType column holds the kind as its int value, and
        /// AttributeTypeGroupPid stays DBNull when there is no group.
        /// </summary>
        public class AttributeTypesDataTable : TypedTable<AttributeTypesRow>
        {
            internal AttributeTypesDataTable()
                : base("AttributeTypes")
            {
                AttributeTypePidColumn = Columns.Add("AttributeTypePid", typeof(int));
                AttributeTypeNameColumn = Columns.Add("AttributeTypeName", typeof(string));
                // These two columns have no column property; rows reach them by name through
                // AttributeTypeEnum and AttributeTypeGroupPid.
                Columns.Add("AttributeType", typeof(int));
                Columns.Add("AttributeTypeGroupPid", typeof(int));
                PrimaryKey = new[] { AttributeTypePidColumn };
            }

            public DataColumn AttributeTypePidColumn { get; }

            public DataColumn AttributeTypeNameColumn { get; }

            public AttributeTypesRow FindByAttributeTypePid(int attributeTypePid)
            {
                return (AttributeTypesRow)Rows.Find(attributeTypePid);
            }

            public AttributeTypesRow AddAttributeTypesRow(int attributeTypePid, string attributeTypeName, AttributeTypesRow.AttributeTypesEnum attributeType)
            {
                var row = (AttributeTypesRow)NewRow();
                row.AttributeTypePid = attributeTypePid;
                row.AttributeTypeName = attributeTypeName;
                // The kind is set through AttributeTypeEnum so that it is stored as an int.
                row.AttributeTypeEnum = attributeType;
                Rows.Add(row);
                return row;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AttributeTypesRow(builder);
            }
        }

        public class AttributeTypesRow : DataRow
        {
            /// <summary>The kind of value an attribute type holds.</summary>
            public enum AttributeTypesEnum
            {
                /// <summary>
                /// The members take the values 0 to 16 in declaration order, and the AttributeType
                /// column stores those ints. Inserting or reordering members changes what existing
                /// values mean.
                /// </summary>
                String,
                Integer,
                Real,
                Decimal,
                boolean,
                date,
                Enumeration,
                list,
                Picklist,
                ImageFile,
                Multimedia,
                ExternalIdentifier,
                Binding,
                StringOrBinding,
                Spatial,
                SpatialCurve,
                SpatialMultiCurve,

                // Files of other versions name some values by other names: those stand for the same value.
                INTEGER = Integer,
                /// <summary>
                /// Each alias shares the number of its target, so Enum.Parse of either name gives
                /// the same value. ToString of such a value may return either name.
                /// </summary>
                DOUBLE = Real,
                Boolean = boolean,
                @int = Integer,
                @double = Real
            }

            internal AttributeTypesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int AttributeTypePid
            {
                get => (int)this["AttributeTypePid"];
                set => this["AttributeTypePid"] = value;
            }

            public string AttributeTypeName
            {
                get => this["AttributeTypeName"] as string ?? string.Empty;
                set => this["AttributeTypeName"] = value;
            }

            public AttributeTypesEnum AttributeTypeEnum
            {
                // This unboxes the stored int and then converts it. Every row added through
                // AddAttributeTypesRow has the column set.
                get => (AttributeTypesEnum)(int)this["AttributeType"];
                set => this["AttributeType"] = (int)value;
            }

            /// <summary>The id of the attribute type group that holds the type (-1 when none does).</summary>
            public int AttributeTypeGroupPid
            {
                // DBNull is not an int, so a type without a group reads -1.
                get => this["AttributeTypeGroupPid"] is int pid ? pid : -1;
                set => this["AttributeTypeGroupPid"] = value;
            }

            /// <summary>Whether the type holds a geometry (a spatial attribute).</summary>
            public bool IsSpatialAttribute => AttributeTypeEnum == AttributeTypesEnum.Spatial
                || AttributeTypeEnum == AttributeTypesEnum.SpatialCurve || AttributeTypeEnum == AttributeTypesEnum.SpatialMultiCurve;

            /// <summary>Whether a rule file reads the (list) attribute type as name-value pairs.</summary>
            public bool IsAttributeNameValueList => ConversionSetAdapter.IsAttributeNameValueList(AttributeTypePid);

            /// <summary>The legal values of an enumerated attribute type (none for another).</summary>
            public EnumsRow[] GetEnumsRows()
            {
                // Through the relation, after population this is the union of the values the type
                // allows in any feature type. The per-feature-type subset lives in
                // FeatureAttributeTypesRow.EnumPids.
                return GetChildRows(AttributeTypesEnumsRelation).Cast<EnumsRow>().ToArray();
            }

            /// <summary>The feature type's use of the attribute type the row was last reached from.</summary>
            internal FeatureAttributeTypesRow ActiveFeatureAttribute { get; set; }

            /// <summary>
            /// The legal values the attribute type allows in the active feature type (the one the row was last
            /// reached from, see <see cref="FeatureAttributeTypesRow.AttributeTypesRow"/>); null when there is none or
            /// the attribute type is not enumerated there.
            /// </summary>
            public EnumAttributeTypeConstrain FindConstrainActiveFeatureType()
            {
                // ActiveFeatureAttribute is set only by
                // FeatureAttributeTypesRow.AttributeTypesRow, and one row object serves every
                // feature type that has the attribute type. This therefore reads whichever link
                // row was used last, so call it right after reaching the row through the wanted
                // feature type's link.
                if (ActiveFeatureAttribute == null || string.IsNullOrEmpty(ActiveFeatureAttribute.EnumPids))
                {
                    return null;
                }
                // For example, "3,7" yields "3" and "7", which IsValid compares with each
                // EnumsRow's EnumPid string.
                return new EnumAttributeTypeConstrain(ActiveFeatureAttribute.EnumPids.Split(','));
            }

            public override string ToString()
            {
                return AttributeTypeName;
            }
        }

        public class EnumsDataTable : TypedTable<EnumsRow>
        {
            internal EnumsDataTable()
                : base("Enums")
            {
                EnumPidColumn = Columns.Add("EnumPid", typeof(string));
                ValueColumn = Columns.Add("Value", typeof(string));
                AttributeTypePidColumn = Columns.Add("AttributeTypePid", typeof(int));
                // EnumPid alone is the key, so a legal value id must be unique over all attribute
                // types, not just within one; a repeat makes Rows.Add throw.
                PrimaryKey = new[] { EnumPidColumn };
            }

            public DataColumn EnumPidColumn { get; }

            public DataColumn ValueColumn { get; }

            public DataColumn AttributeTypePidColumn { get; }

            public EnumsRow FindByEnumPid(string enumPid)
            {
                // The lookup takes the string id, e.g. "17", not the int.
                return (EnumsRow)Rows.Find(enumPid);
            }

            public EnumsRow AddEnumsRow(string enumPid, string value, int attributeTypePid)
            {
                var row = (EnumsRow)NewRow();
                row.EnumPid = enumPid;
                row.Value = value;
                row.AttributeTypePid = attributeTypePid;
                Rows.Add(row);
                return row;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EnumsRow(builder);
            }
        }

        public class EnumsRow : DataRow
        {
            internal EnumsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>The id of the legal value.</summary>
            public string EnumPid
            {
                get => this["EnumPid"] as string ?? string.Empty;
                set => this["EnumPid"] = value;
            }

            public string Value
            {
                get => this["Value"] as string ?? string.Empty;
                set => this["Value"] = value;
            }

            public int AttributeTypePid
            {
                get => (int)this["AttributeTypePid"];
                set => this["AttributeTypePid"] = value;
            }

            /// <summary>The value a rule stores for the legal value (its value).</summary>
            public string Key => Value;

            public override string ToString()
            {
                // The display text is the value, not the id.
                return Value;
            }
        }

        public class FeatureAttributeTypesDataTable : TypedTable<FeatureAttributeTypesRow>
        {
            internal FeatureAttributeTypesDataTable()
                : base("FeatureAttributeTypes")
            {
                FeatureTypePidColumn = Columns.Add("FeatureTypePid", typeof(int));
                AttributeTypePidColumn = Columns.Add("AttributeTypePid", typeof(int));
                // This table has no primary key, so it allows duplicate rows and offers no Find.
                // Rows are reached through the two relations instead.
                Columns.Add("EnumPids", typeof(string));
            }

            public DataColumn FeatureTypePidColumn { get; }

            public DataColumn AttributeTypePidColumn { get; }

            public FeatureAttributeTypesRow AddFeatureAttributeTypesRow(int featureTypePid, int attributeTypePid)
            {
                var row = (FeatureAttributeTypesRow)NewRow();
                row.FeatureTypePid = featureTypePid;
                row.AttributeTypePid = attributeTypePid;
                Rows.Add(row);
                return row;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FeatureAttributeTypesRow(builder);
            }
        }

        public class FeatureAttributeTypesRow : DataRow
        {
            internal FeatureAttributeTypesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int FeatureTypePid
            {
                get => (int)this["FeatureTypePid"];
                set => this["FeatureTypePid"] = value;
            }

            public int AttributeTypePid
            {
                get => (int)this["AttributeTypePid"];
                set => this["AttributeTypePid"] = value;
            }

            /// <summary>The ids of the legal values the attribute type allows in the feature type (comma separated).</summary>
            public string EnumPids
            {
                // Unlike the other text getters, which read "", DBNull reads null here, meaning no
                // legal values.
                get => this["EnumPids"] as string;
                set => this["EnumPids"] = value;
            }

            /// <summary>The attribute type of the row, which takes the row's feature type as its active one.</summary>
            public AttributeTypesRow AttributeTypesRow
            {
                get
                {
                    // GetParentRow returns the table's own row object. The assignment below
                    // therefore changes state seen by every other holder of that attribute type
                    // row.
                    var attributeType = (AttributeTypesRow)GetParentRow(AttributeTypesFeaturesRelation);
                    if (attributeType != null)
                    {
                        // Setting this is what makes FindConstrainActiveFeatureType answer for
                        // this row's feature type.
                        attributeType.ActiveFeatureAttribute = this;
                    }
                    return attributeType;
                }
            }
        }
    

        public class FeatureTypeGroupsDataTable : TypedTable<FeatureTypeGroupsRow>
        {
            internal FeatureTypeGroupsDataTable()
                : base("FeatureTypeGroups")
            {
                // Columns.Add returns the new column, so the key is set on it in one step.
                PrimaryKey = new[] { Columns.Add("FeatureTypeGroupPid", typeof(int)) };
                Columns.Add("FeatureTypeGroupName", typeof(string));
                Columns.Add("FeatureTypePids", typeof(string));
            }

            public FeatureTypeGroupsRow AddFeatureTypeGroupsRow(int featureTypeGroupPid, string featureTypeGroupName, IEnumerable<int> featureTypePids)
            {
                var row = (FeatureTypeGroupsRow)NewRow();
                row["FeatureTypeGroupPid"] = featureTypeGroupPid;
                row["FeatureTypeGroupName"] = featureTypeGroupName;
                // For example, ids 4 and 9 give "4,9", and an empty group gives "".
                row["FeatureTypePids"] = string.Join(",", featureTypePids.Select(pid => pid.ToString(CultureInfo.InvariantCulture)));
                Rows.Add(row);
                return row;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FeatureTypeGroupsRow(builder);
            }
        }

        public class FeatureTypeGroupsRow : DataRow
        {
            internal FeatureTypeGroupsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int FeatureTypeGroupPid => (int)this["FeatureTypeGroupPid"];

            public string FeatureTypeGroupName => this["FeatureTypeGroupName"] as string ?? string.Empty;

            /// <summary>The catalogue's feature types of the group.</summary>
            public FeatureTypesRow[] GetFeatureTypesRows()
            {
                // The cast needs the table to sit in a FeatureCatalog.
                var featureTypes = ((FeatureCatalog)Table.DataSet).FeatureTypes;
                // An empty or DBNull list gives no rows. "4,9" parses to 4 and 9, and ids with no
                // FeatureTypes row are dropped.
                return ((this["FeatureTypePids"] as string) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(pid => featureTypes.FindByFeatureTypePid(int.Parse(pid, CultureInfo.InvariantCulture)))
                    .Where(row => row != null).ToArray();
            }
        }

        public class AttributeTypeGroupsDataTable : TypedTable<AttributeTypeGroupsRow>
        {
            internal AttributeTypeGroupsDataTable()
                : base("AttributeTypeGroups")
            {
                PrimaryKey = new[] { Columns.Add("AttributeTypeGroupPid", typeof(int)) };
                Columns.Add("AttributeTypeGroupName", typeof(string));
            }

            public AttributeTypeGroupsRow FindByAttributeTypeGroupPid(int attributeTypeGroupPid)
            {
                // Returns null for an unknown group id; AddAttributeType relies on this to decide
                // whether to add the group.
                return (AttributeTypeGroupsRow)Rows.Find(attributeTypeGroupPid);
            }

            public AttributeTypeGroupsRow AddAttributeTypeGroupsRow(int attributeTypeGroupPid, string attributeTypeGroupName)
            {
                var row = (AttributeTypeGroupsRow)NewRow();
                row["AttributeTypeGroupPid"] = attributeTypeGroupPid;
                row["AttributeTypeGroupName"] = attributeTypeGroupName;
                Rows.Add(row);
                return row;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AttributeTypeGroupsRow(builder);
            }
        }

        public class AttributeTypeGroupsRow : DataRow
        {
            internal AttributeTypeGroupsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int AttributeTypeGroupPid => (int)this["AttributeTypeGroupPid"];

            public string AttributeTypeGroupName => this["AttributeTypeGroupName"] as string ?? string.Empty;

            /// <summary>The catalogue's attribute types of the group.</summary>
            public AttributeTypesRow[] GetAttributeTypesRows()
            {
                // Each call scans every attribute type and compares the group pid stored in its
                // row.
                return ((FeatureCatalog)Table.DataSet).AttributeTypes.Where(row => row.AttributeTypeGroupPid == AttributeTypeGroupPid).ToArray();
            }
        }
    }
}
