/*
 * Holds the rules of one conversion file as an ADO.NET DataSet of fourteen typed tables. Feature
 * rules sit in F2F, with their conditions, extra destinations and five locational tables hanging
 * off F2FId; attribute rules sit in FA2FAs, spatial rules in SA2SAs with their shape attributes,
 * and grid settings sit with their type filters keyed by group type and column key. The
 * constructor builds every table, then joins them with named relations that the row classes use
 * again to find children and parents, so the two sets of names must stay equal. Only the
 * SA2SAs-to-shape-attribute relation creates constraints, so F2F children can outlive their rule.
 * Rows read columns through one Get that turns a missing value into 0, false or an empty text;
 * mapping lists and catalogue rows live on the row objects, outside any column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// The rules of a conversion file as the conversion-file editor edits them: its feature to
    /// feature rules (with their source attribute conditions, further destination types and the
    /// attributes of their locational attributes), attribute to attribute rules (with their
    /// mapping tables), spatial attribute rules, and the editor's own grid settings and type
    /// filters. Filled from and saved to the file by <see cref="ConversionSetAdapter"/>; each
    /// rule row keeps the file entry it was read from.
    /// </summary>
    public class ConversionSet : DataSet
    {
        /// <summary>The rule grid a grid setting or type filter belongs to.</summary>
        public enum GroupTypeEnum
        {
            /// <summary>
            /// Values run from 0 (View) to 4 (SAShapeAttribute) in declaration order. GridSettings
            /// and the filter tables store them as int, so a GroupType left null reads as 0 and
            /// therefore as View.
            /// </summary>
            View,
            F2F,
            FA2FAs,
            Sa2Sa,
            SAShapeAttribute,

            // Files of other versions name some values by other names: those stand for the same value.
            Feature2Feature = F2F,
            /// <summary>
            /// An alias is the same value and not another group: Feature2Feature == F2F holds. .NET
            /// does not define which of several names ToString returns for a shared value, so code
            /// should compare values and not names.
            /// </summary>
            FeatureAttribute2FeatureAttribute = FA2FAs,
            SpatialAttribute2SpatialAttribute = Sa2Sa,
            /// <summary>
            /// Enum.Parse accepts any of these names and gives the shared value; for example
            /// "FeatureAttributeAttribute" parses to 2, the same value as FA2FAs.
            /// </summary>
            FeatureFeature = F2F,
            FeatureAttributeAttribute = FA2FAs,
            SpatialAttributeAttribute = Sa2Sa
        }

        /// <summary>
        /// The constructor builds the relations under these names, and the row classes pass the
        /// same strings to GetChildRows and GetParentRow. A relation renamed in one place and not
        /// the other loses that link.
        /// </summary>
        private const string F2FSourceRelation = "F2F_F2FSource";
        private const string F2FDestinationRelation = "F2F_F2FDestination";
        /// <summary>
        /// This is the one relation below built with constraints; see the constructor.
        /// </summary>
        private const string SA2SAShapeRelation = "SA2SAs_SAShapeAttribute";
        /// <summary>
        /// Both grid relations join on two columns, group type and column key, so a filter row
        /// belongs to a setting only when both values match.
        /// </summary>
        private const string GridFilterTypesRelation = "GridSettings_FilterTypePids";
        private const string GridFilterTypeGroupsRelation = "GridSettings_FilterTypeGroupPids";

        /// <summary>
        /// The tables are added to Tables before any relation is made, because a DataRelation can
        /// only join tables that already belong to this DataSet.
        /// </summary>
        public ConversionSet()
        {
            // DataSet uses this name as the root element when it writes itself as XML.
            DataSetName = "ConversionSet";
            // The table properties are get-only and set once here, so a reference to a table stays
            // valid for the whole life of the set.
            F2F = new F2FDataTable();
            F2FSource = new F2FSourceDataTable();
            F2FDestination = new F2FDestinationDataTable();
            FA2FAs = new FA2FAsDataTable();
            SA2SAs = new SA2SAsDataTable();
            SAShapeAttribute = new SAShapeAttributeDataTable();
            GridSettings = new GridSettingsDataTable();
            FilterTypePids = new FilterTypePidsDataTable();
            FilterTypeGroupPids = new FilterTypeGroupPidsDataTable();
            RelativeStart = new RelativeStartDataTable();
            RelativeEnd = new RelativeEndDataTable();
            RelativeAssociations = new RelativeAssociationsDataTable();
            AbsoluteStart = new AbsoluteStartDataTable();
            AbsoluteEnd = new AbsoluteEndDataTable();
            // Every table created above appears in this array. A table left out would belong to no
            // set, and the relations below that use it could not be added.
            Tables.AddRange(new DataTable[] { F2F, F2FSource, F2FDestination, FA2FAs, SA2SAs, SAShapeAttribute, GridSettings, FilterTypePids, FilterTypeGroupPids, RelativeStart, RelativeEnd, RelativeAssociations, AbsoluteStart, AbsoluteEnd });
            // A feature rule's rows are found by its id; the id travels with the rule's content when
            // the editor reorders the rules, so the relations do not cascade id changes.
            Relations.Add(F2FSourceRelation, F2F.F2FIdColumn, F2FSource.F2FIdColumn, false);
            // With createConstraints false no ForeignKeyConstraint is made. Deleting an F2F row
            // therefore leaves its F2FSource and F2FDestination rows in place, and a child with an
            // F2FId that matches no rule is accepted; removing a rule means removing its children
            // as well.
            Relations.Add(F2FDestinationRelation, F2F.F2FIdColumn, F2FDestination.F2FIdColumn, false);
            // Each of the five locational tables gets one relation, named "F2F_" plus the table
            // name, for example "F2F_RelativeStart". The getters on F2FRow use these literal
            // names, so renaming a table breaks their lookups.
            foreach (DataTable locational in new DataTable[] { RelativeStart, RelativeEnd, RelativeAssociations, AbsoluteStart, AbsoluteEnd })
            {
                // Each locational table declares its own F2FId column. These relations do not
                // create constraints either, so the F2FId of a locational row is not checked
                // against F2F.
                Relations.Add("F2F_" + locational.TableName, F2F.F2FIdColumn, locational.Columns["F2FId"], false);
            }
            // This overload creates constraints: a unique key on Sa2saId and a foreign key on the
            // shape attributes, whose default rules cascade. Deleting an SA2SAs row therefore
            // deletes its shape attributes, changing its Sa2saId moves them along, and adding a
            // shape attribute whose non-null Sa2saId matches no rule fails while constraints are
            // enforced.
            Relations.Add(SA2SAShapeRelation, SA2SAs.Sa2saIdColumn, SAShapeAttribute.Sa2saIdColumn);
            // Parent and child columns are paired by position, GroupType with GroupType and
            // ColumnKey with ColumnKey, even though the filter tables list their key columns in a
            // different order.
            Relations.Add(GridFilterTypesRelation, new[] { GridSettings.GroupTypeColumn, GridSettings.ColumnKeyColumn }, new[] { FilterTypePids.GroupTypeColumn, FilterTypePids.ColumnKeyColumn }, false);
            Relations.Add(GridFilterTypeGroupsRelation, new[] { GridSettings.GroupTypeColumn, GridSettings.ColumnKeyColumn }, new[] { FilterTypeGroupPids.GroupTypeColumn, FilterTypeGroupPids.ColumnKeyColumn }, false);
        }

        /// <summary>The rule file the set was read from: its rows' entries stand in it.</summary>
        public ConversionFile ConversionFile { get; internal set; }

        /// <summary>
        /// One row per feature rule. All seven child relations hang off its F2FId.
        /// </summary>
        public F2FDataTable F2F { get; }

        public F2FSourceDataTable F2FSource { get; }

        public F2FDestinationDataTable F2FDestination { get; }

        /// <summary>
        /// No relation ties attribute rules to F2F, so their feature type ids are plain values and
        /// nothing checks them against the feature rules.
        /// </summary>
        public FA2FAsDataTable FA2FAs { get; }

        public SA2SAsDataTable SA2SAs { get; }

        public SAShapeAttributeDataTable SAShapeAttribute { get; }

        /// <summary>
        /// Editor state, not rules: rows are keyed by group type and column key instead of by a
        /// rule id.
        /// </summary>
        public GridSettingsDataTable GridSettings { get; }

        public FilterTypePidsDataTable FilterTypePids { get; }

        public FilterTypeGroupPidsDataTable FilterTypeGroupPids { get; }

        /// <summary>
        /// The five locational tables share one shape: F2FId plus two attribute type ids and no
        /// primary key. Duplicate rows are therefore allowed, and Rows.Find cannot be used on these
        /// tables.
        /// </summary>
        public RelativeStartDataTable RelativeStart { get; }

        public RelativeEndDataTable RelativeEnd { get; }

        public RelativeAssociationsDataTable RelativeAssociations { get; }

        public AbsoluteStartDataTable AbsoluteStart { get; }

        public AbsoluteEndDataTable AbsoluteEnd { get; }

        /// <summary>A row of the set: typed access to its columns, and the file entry it was read from.</summary>
        public abstract class ConversionRow : DataRow
        {
            /// <summary>
            /// DataRow has no public constructor. Rows come from DataTable.NewRow, which calls the
            /// table's NewRowFromBuilder, and that passes its builder down to here.
            /// </summary>
            protected ConversionRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>The entry of the conversion file the row was read from (null for a new row).</summary>
            internal XmlEntry Entry { get; set; }

            /// <summary>The value of a column; a column without value gives the type's default (an empty text).</summary>
            protected T Get<T>(string column)
            {
                // The indexer throws for an unknown column name, so a misspelt name in a getter
                // fails at run time and not at compile time.
                object value = this[column];
                // A missing value reads as the type's default: 0 for int, false for bool, and an
                // empty text (not null) for string. For example, a new F2F row reads
                // MakeLocationalAttributes as false but Active as true, because only Active has a
                // column default. Use the Is...Null methods to tell a stored 0 or false from no
                // value at all.
                if (value == DBNull.Value)
                {
                    return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
                }
                // This is an unboxing cast, so T must be the column's exact type; Get<long> on an
                // int column throws InvalidCastException.
                return (T)value;
            }

            /// <summary>Whether the columns of the row hold those of another row of the table, but the given ones.</summary>
            protected bool SameValues(DataRow other, params string[] except)
            {
                // Columns are taken from this row's table and read from other by name, so other
                // may belong to another table but must have every one of those columns, or the
                // lookup throws. Object.Equals compares boxed values, so 3 equals 3 and two
                // missing values (DBNull) count as equal. Names in except are matched exactly,
                // case included. Data held outside columns, such as MappingValues or Entry, is not
                // compared.
                return Table.Columns.Cast<DataColumn>().All(column => except.Contains(column.ColumnName) || Equals(this[column], other[column.ColumnName]));
            }

            /// <summary>Sets the columns of the row to those of another row of the table, but the given ones.</summary>
            protected void CopyValues(DataRow other, params string[] except)
            {
                // Columns are read from other by name, as in SameValues. Setting the primary key
                // of an attached row to a value another row already holds throws, so callers list
                // the id columns in except and the row keeps its own key.
                foreach (DataColumn column in Table.Columns)
                {
                    if (!except.Contains(column.ColumnName))
                        this[column] = other[column.ColumnName];
                }
            }

            /// <summary>The attribute type ids of a nested attribute path, from its top to the innermost one set.</summary>
            protected int[] AttributeTypePath(string prefix)
            {
                // Reads up to five levels, prefix+"Id", prefix+"2Id" and so on up to prefix+"5Id",
                // and stops at the first level that is null or negative; later levels are ignored
                // even when set. Example: AttributeTypeId 12, AttributeType2Id 7, AttributeType3Id
                // -1 and AttributeType4Id 30 give [12, 7], and a null first level gives an empty
                // array.
                var ids = new List<int>();
                foreach (string column in new[] { prefix + "Id", prefix + "2Id", prefix + "3Id", prefix + "4Id", prefix + "5Id" })
                {
                    // All five columns must exist for the prefix. If the earlier levels are all
                    // set, the walk reaches the next name, and a missing column there throws.
                    if (IsNull(column) || (int)this[column] < 0)
                        break;
                    ids.Add((int)this[column]);
                }
                return ids.ToArray();
            }
        }

        public partial class F2FRow
        {
            /// <summary>Takes the values of another rule (its id too) and the file entry they were read from.</summary>
            public void CopyEverythingFrom(F2FRow other)
            {
                // ItemArray sets every column in column order, the id included, so both rows must
                // have the same columns. On an attached row, the other row's id must not be held
                // by any other row of the table at that moment, or the primary key rejects it.
                ItemArray = other.ItemArray;
                // Entry is not a column, so assigning ItemArray leaves it untouched. It is copied
                // here so the row still points at the file entry its values were read from.
                Entry = other.Entry;
            }

            /// <summary>Takes the values of another rule but its id: a new rule like it.</summary>
            public void CopyFrom(F2FRow other)
            {
                // Entry keeps its own value (null on a new row). Child rows in F2FSource,
                // F2FDestination and the locational tables are not copied, so the new rule has no
                // conditions, extra destinations or locational attributes until they are copied
                // with their own CopyFrom and given the new F2FId.
                CopyValues(other, "F2FId");
            }

            /// <summary>
            /// Returns the rows of the child table whose F2FId equals this row's, or an empty array
            /// when there are none. The relation matches by value, so children follow the id and
            /// not the row object: after CopyEverythingFrom moves an id to another row, that row
            /// gets these children.
            /// </summary>
            public F2FSourceRow[] GetF2FSourceRows() => GetChildRows(F2FSourceRelation).Cast<F2FSourceRow>().ToArray();

            public F2FDestinationRow[] GetF2FDestinationRows() => GetChildRows(F2FDestinationRelation).Cast<F2FDestinationRow>().ToArray();

            /// <summary>
            /// These names are the "F2F_" plus table name relations built in the constructor, so
            /// each string must equal the name of its table.
            /// </summary>
            public RelativeStartRow[] GetRelativeStartRows() => GetChildRows("F2F_RelativeStart").Cast<RelativeStartRow>().ToArray();

            public RelativeEndRow[] GetRelativeEndRows() => GetChildRows("F2F_RelativeEnd").Cast<RelativeEndRow>().ToArray();

            public RelativeAssociationsRow[] GetRelativeAssociationsRows() => GetChildRows("F2F_RelativeAssociations").Cast<RelativeAssociationsRow>().ToArray();

            public AbsoluteStartRow[] GetAbsoluteStartRows() => GetChildRows("F2F_AbsoluteStart").Cast<AbsoluteStartRow>().ToArray();

            public AbsoluteEndRow[] GetAbsoluteEndRows() => GetChildRows("F2F_AbsoluteEnd").Cast<AbsoluteEndRow>().ToArray();
        }

        public partial class F2FSourceRow
        {
            /// <summary>Takes the values of another condition but its ids.</summary>
            public void CopyFrom(F2FSourceRow other)
            {
                // The condition's own id and its F2FId are both kept, so the condition stays under
                // the rule it already belongs to. To move it to another rule, set F2FId after
                // copying.
                CopyValues(other, "F2FSourceId", "F2FId");
            }

            /// <summary>
            /// Null when F2FId is null or no F2F row has that id, which the unconstrained relation
            /// allows, so callers must check for it.
            /// </summary>
            public F2FRow F2FRow => (F2FRow)GetParentRow(F2FSourceRelation);

            /// <summary>The attribute type path the condition tests.</summary>
            public int[] AttributeTypeIds => AttributeTypePath("AttributeType");

            /// <summary>Whether the condition's value is a regular expression (/pattern/options) and not a plain value.</summary>
            public bool IsExpression => !IsNull("AttributeValue") && ConversionFileDomain.AttributeValue.IsRegEx(AttributeValue, false);
        }

        public partial class F2FDestinationRow
        {
            /// <summary>Takes the values of another destination but its ids.</summary>
            public void CopyFrom(F2FDestinationRow other)
            {
                // Keeps its own id and its F2FId, as F2FSourceRow.CopyFrom does; the only value
                // taken over is DestinationFeatureTypeId.
                CopyValues(other, "F2FDestinationId", "F2FId");
            }
        }

        public partial class FA2FAsRow
        {
            /// <summary>Takes the values and mapping of another rule but its id: a new rule like it.</summary>
            public void CopyFrom(FA2FAsRow other)
            {
                // Only Fa2faId is kept. Sort keys and EqualNo are copied along with every other
                // column.
                CopyValues(other, "Fa2faId");
                // MappingValues is not a column, so CopyValues leaves it alone. The list is
                // cleared first so that this row's old entries do not stay next to the copied
                // ones.
                MappingValues.Clear();
                // Each entry is rebuilt with new MappingValue from its source and destination
                // value, so later additions to or removals from one rule's list do not touch the
                // other's. The order of the entries is kept.
                MappingValues.AddRange(other.MappingValues.Select(v => new MappingValue(v.SourceValue, v.DestinationValue)));
            }

            /// <summary>The value mapping of the rule: each source value and the destination value it becomes.</summary>
            public List<MappingValue> MappingValues { get; } = new List<MappingValue>();

            /// <summary>What the rule writes at the destination.</summary>
            public DestinationValueType DestinationShapeTypeEnum => (DestinationValueType)DestinationShapeType;

            /// <summary>The source attribute type path the rule reads.</summary>
            public int[] SourceAttributeTypeIds => AttributeTypePath("SourceAttributeType");

            /// <summary>Whether the rule reads and writes as <paramref name="other"/> does (its id, sort keys and mark apart).</summary>
            public bool Equal(FA2FAsRow other) => SameValues(other, "Fa2faId", "SourceFeatureTypeSort", "DestinationFeatureTypeSort", "EqualNo");

            /// <summary>The attribute type (the last of its path) the rule reads in <paramref name="catalog"/>; null when it names none there.</summary>
            public FeatureCatalog.AttributeTypesRow SourceAttributeTypeRow(FeatureCatalog catalog) => LastOf(AttributeTypePath("SourceAttributeType"), catalog);

            /// <summary>The attribute type (the last of its path) the rule writes in <paramref name="catalog"/>; null when it names none there.</summary>
            public FeatureCatalog.AttributeTypesRow DestinationAttributeTypeRow(FeatureCatalog catalog) => LastOf(AttributeTypePath("DestinationAttributeType"), catalog);

            /// <summary>
            /// Looks up only the last, innermost id of the path: for [12, 7] it finds attribute
            /// type 7. An empty path or a null catalogue gives null without any lookup.
            /// </summary>
            private static FeatureCatalog.AttributeTypesRow LastOf(int[] path, FeatureCatalog catalog)
            {
                return path.Length == 0 || catalog == null ? null : catalog.AttributeTypes.FindByAttributeTypePid(path[path.Length - 1]);
            }
        }

        public partial class SA2SAsRow
        {
            /// <summary>
            /// Goes through the constrained relation, so these rows are deleted together with the
            /// rule and follow any change of its Sa2saId.
            /// </summary>
            public SAShapeAttributeRow[] GetSAShapeAttributeRows() => GetChildRows(SA2SAShapeRelation).Cast<SAShapeAttributeRow>().ToArray();
        }

        public partial class SAShapeAttributeRow
        {
            /// <summary>
            /// Null when Sa2saId is null. While constraints are enforced, the non-null Sa2saId of a
            /// row in the table names an existing rule.
            /// </summary>
            public SA2SAsRow SA2SAsRow => (SA2SAsRow)GetParentRow(SA2SAShapeRelation);

            /// <summary>The attribute type of the shape attribute's values (with its legal values), when a catalogue names it.</summary>
            public FeatureCatalog.AttributeTypesRow ShapeAttributeType { get; set; }

            /// <summary>The value mapping of the shape attribute.</summary>
            public List<MappingValue> MappingValues { get; } = new List<MappingValue>();
        }

        public partial class GridSettingsRow
        {
            /// <summary>
            /// A plain cast: a stored number outside 0..4 gives an enum value with no name, and a
            /// null GroupType gives View (0).
            /// </summary>
            public GroupTypeEnum GroupTypeEnum => (GroupTypeEnum)GroupType;

            /// <summary>
            /// Filters match the setting on both GroupType and ColumnKey; filters stored under
            /// another column key of the same group are not returned.
            /// </summary>
            public FilterTypePidsRow[] GetFilterTypePidsRows() => GetChildRows(GridFilterTypesRelation).Cast<FilterTypePidsRow>().ToArray();

            public FilterTypeGroupPidsRow[] GetFilterTypeGroupPidsRows() => GetChildRows(GridFilterTypeGroupsRelation).Cast<FilterTypeGroupPidsRow>().ToArray();
        }

        public partial class GridSettingsDataTable
        {
            public GridSettingsRow FindByGroupTypeColumnKey(GroupTypeEnum groupType, string columnKey)
            {
                // Key values go in PrimaryKey order, group type first and then column key. The
                // enum is cast to int to match the column type, and Find returns null when no row
                // has both values.
                return (GridSettingsRow)Rows.Find(new object[] { (int)groupType, columnKey });
            }

            /// <summary>The settings of a grid column, made when it has none yet.</summary>
            public GridSettingsRow GetGridSetting(GroupTypeEnum groupType, string columnKey)
            {
                // GetGridSetting does not return null: when the setting is missing, a row is
                // created with its two key columns set and the other columns null.
                GridSettingsRow row = FindByGroupTypeColumnKey(groupType, columnKey);
                if (row == null)
                {
                    row = NewGridSettingsRow();
                    row.GroupType = (int)groupType;
                    row.ColumnKey = columnKey;
                    // The new row is added at once, so merely asking for a setting leaves a row
                    // with RowState Added in the table.
                    AddGridSettingsRow(row);
                }
                return row;
            }
        }

        public partial class FilterTypePidsDataTable
        {
            public FilterTypePidsRow FindByTypePidColumnKeyGroupType(int typePid, string columnKey, int groupType)
            {
                // The key order here is type pid, column key, group type, as this table's
                // PrimaryKey lists them. It differs from GridSettings, where group type comes
                // first, and groupType is a plain int here.
                return (FilterTypePidsRow)Rows.Find(new object[] { typePid, columnKey, groupType });
            }
        }

        public partial class FilterTypeGroupPidsDataTable
        {
            public FilterTypeGroupPidsRow FindByTypeGroupPidColumnKeyGroupType(int typeGroupPid, string columnKey, int groupType)
            {
                // Same key order as FilterTypePids, with the type group pid first.
                return (FilterTypeGroupPidsRow)Rows.Find(new object[] { typeGroupPid, columnKey, groupType });
            }
        }

        /// <summary>
        /// Each typed table derives from FeatureCatalog.TypedTable of its row class, passes its
        /// table name to it, declares its columns in the constructor and overrides
        /// NewRowFromBuilder so that its rows are created as its row class.
        /// </summary>
        public class F2FDataTable : FeatureCatalog.TypedTable<F2FRow>
        {
            /// <summary>
            /// The constructor is internal, so the tables are created by ConversionSet's
            /// constructor, which also adds them to the set.
            /// </summary>
            internal F2FDataTable()
                : base("F2F")
            {
                // AutoIncrement gives each new row the next id. Seed and step are left at their
                // DataColumn defaults, so ids start at 0 and rise by 1, and 0 is therefore a real
                // rule id.
                Columns.Add("F2FId", typeof(int)).AutoIncrement = true;
                Columns.Add("SourceFeatureTypeId", typeof(int));
                Columns.Add("DestinationFeatureTypeId", typeof(int));
                // A new rule starts active because NewRow fills in this default; every other
                // column of a new row starts null.
                Columns.Add("Active", typeof(bool)).DefaultValue = true;
                Columns.Add("SourceShapeAttributeName", typeof(string));
                Columns.Add("SourceShapeAttributeValue", typeof(string));
                // No default here: a new rule reads false, and IsMakeLocationalAttributesNull
                // shows that the value was never set.
                Columns.Add("MakeLocationalAttributes", typeof(bool));
                Columns.Add("CreateNetElement", typeof(bool));
                Columns.Add("RefLinkPartType", typeof(int));
                Columns.Add("NetElementTopologyLevel", typeof(int));
                Columns.Add("AttributeForRelativeStart", typeof(string));
                Columns.Add("AttributeForRelativeEnd", typeof(string));
                Columns.Add("AttributeForRelativeAssociation", typeof(string));
                Columns.Add("AttributeForAbsoluteStart", typeof(string));
                Columns.Add("AttributeForAbsoluteEnd", typeof(string));
                // Stored as text, so sorting a DataView on this column compares strings, and "10"
                // comes before "9".
                Columns.Add("SourceFeatureTypeSort", typeof(string));
                Columns.Add("DestinationFeatureTypeSort", typeof(string));
                Columns.Add("EqualNo", typeof(int));
                // The single-column key makes F2FId unique and non-null, lets Rows.Find look a
                // rule up by id, and is the parent column of the seven relations.
                PrimaryKey = new[] { Columns["F2FId"] };
            }

            /// <summary>
            /// Each column accessor looks the column up by name on every call. Columns[name] gives
            /// null for a missing column, so a renamed column shows up here as null and not as an
            /// error.
            /// </summary>
            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn SourceFeatureTypeIdColumn => Columns["SourceFeatureTypeId"];

            public DataColumn DestinationFeatureTypeIdColumn => Columns["DestinationFeatureTypeId"];

            public DataColumn ActiveColumn => Columns["Active"];

            public DataColumn SourceShapeAttributeNameColumn => Columns["SourceShapeAttributeName"];

            public DataColumn SourceShapeAttributeValueColumn => Columns["SourceShapeAttributeValue"];

            public DataColumn MakeLocationalAttributesColumn => Columns["MakeLocationalAttributes"];

            public DataColumn CreateNetElementColumn => Columns["CreateNetElement"];

            public DataColumn RefLinkPartTypeColumn => Columns["RefLinkPartType"];

            public DataColumn NetElementTopologyLevelColumn => Columns["NetElementTopologyLevel"];

            public DataColumn AttributeForRelativeStartColumn => Columns["AttributeForRelativeStart"];

            public DataColumn AttributeForRelativeEndColumn => Columns["AttributeForRelativeEnd"];

            public DataColumn AttributeForRelativeAssociationColumn => Columns["AttributeForRelativeAssociation"];

            public DataColumn AttributeForAbsoluteStartColumn => Columns["AttributeForAbsoluteStart"];

            public DataColumn AttributeForAbsoluteEndColumn => Columns["AttributeForAbsoluteEnd"];

            public DataColumn SourceFeatureTypeSortColumn => Columns["SourceFeatureTypeSort"];

            public DataColumn DestinationFeatureTypeSortColumn => Columns["DestinationFeatureTypeSort"];

            public DataColumn EqualNoColumn => Columns["EqualNo"];

            public F2FRow FindByF2FId(int f2FId)
            {
                // Uses the primary key set in the constructor; returns null when no rule has this
                // id.
                return (F2FRow)Rows.Find(f2FId);
            }

            public F2FRow NewF2FRow()
            {
                // NewRow creates the row through NewRowFromBuilder below, which is why the cast
                // holds. The row stays detached, with defaults and its auto-increment id filled
                // in, until AddF2FRow.
                return (F2FRow)NewRow();
            }

            public void AddF2FRow(F2FRow row)
            {
                // Throws ConstraintException when another row already has this F2FId, for example
                // after the id was set by hand.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Without this override NewRow would create a plain DataRow, and every cast to
                // F2FRow would fail.
                return new F2FRow(builder);
            }
        }

        public partial class F2FRow : ConversionRow
        {
            /// <summary>
            /// Called by NewRowFromBuilder; code outside the assembly gets rows through NewF2FRow.
            /// </summary>
            internal F2FRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FId
            {
                // F2FId is the primary key and cannot be null on a row in the table, so Get<int>
                // returns the real id here.
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public int SourceFeatureTypeId
            {
                // As with every typed int getter here, null reads as 0, so a rule without a source
                // feature type and one with type id 0 look alike; IsSourceFeatureTypeIdNull tells
                // them apart.
                get => Get<int>("SourceFeatureTypeId");
                set => this["SourceFeatureTypeId"] = value;
            }

            public bool IsSourceFeatureTypeIdNull() => IsNull("SourceFeatureTypeId");

            public int DestinationFeatureTypeId
            {
                get => Get<int>("DestinationFeatureTypeId");
                set => this["DestinationFeatureTypeId"] = value;
            }

            public bool IsDestinationFeatureTypeIdNull() => IsNull("DestinationFeatureTypeId");

            public bool Active
            {
                // A new row reads true from the column default. Get<bool> gives false only when
                // false is stored or the value has been removed.
                get => Get<bool>("Active");
                set => this["Active"] = value;
            }

            public bool IsActiveNull() => IsNull("Active");

            public string SourceShapeAttributeName
            {
                // Null reads as an empty text, so an empty result may mean an empty name or no
                // name; IsSourceShapeAttributeNameNull tells which.
                get => Get<string>("SourceShapeAttributeName");
                set => this["SourceShapeAttributeName"] = value;
            }

            public bool IsSourceShapeAttributeNameNull() => IsNull("SourceShapeAttributeName");

            public string SourceShapeAttributeValue
            {
                get => Get<string>("SourceShapeAttributeValue");
                set => this["SourceShapeAttributeValue"] = value;
            }

            public bool IsSourceShapeAttributeValueNull() => IsNull("SourceShapeAttributeValue");

            public bool MakeLocationalAttributes
            {
                get => Get<bool>("MakeLocationalAttributes");
                set => this["MakeLocationalAttributes"] = value;
            }

            public bool IsMakeLocationalAttributesNull() => IsNull("MakeLocationalAttributes");

            public bool CreateNetElement
            {
                get => Get<bool>("CreateNetElement");
                set => this["CreateNetElement"] = value;
            }

            public bool IsCreateNetElementNull() => IsNull("CreateNetElement");

            public int RefLinkPartType
            {
                // Null reads as 0; IsRefLinkPartTypeNull shows whether 0 was actually stored.
                get => Get<int>("RefLinkPartType");
                set => this["RefLinkPartType"] = value;
            }

            public bool IsRefLinkPartTypeNull() => IsNull("RefLinkPartType");

            public int NetElementTopologyLevel
            {
                get => Get<int>("NetElementTopologyLevel");
                set => this["NetElementTopologyLevel"] = value;
            }

            public bool IsNetElementTopologyLevelNull() => IsNull("NetElementTopologyLevel");

            public string AttributeForRelativeStart
            {
                // Like the other four AttributeFor texts, this reads as empty when null.
                get => Get<string>("AttributeForRelativeStart");
                set => this["AttributeForRelativeStart"] = value;
            }

            public bool IsAttributeForRelativeStartNull() => IsNull("AttributeForRelativeStart");

            public string AttributeForRelativeEnd
            {
                get => Get<string>("AttributeForRelativeEnd");
                set => this["AttributeForRelativeEnd"] = value;
            }

            public bool IsAttributeForRelativeEndNull() => IsNull("AttributeForRelativeEnd");

            public string AttributeForRelativeAssociation
            {
                get => Get<string>("AttributeForRelativeAssociation");
                set => this["AttributeForRelativeAssociation"] = value;
            }

            public bool IsAttributeForRelativeAssociationNull() => IsNull("AttributeForRelativeAssociation");

            public string AttributeForAbsoluteStart
            {
                get => Get<string>("AttributeForAbsoluteStart");
                set => this["AttributeForAbsoluteStart"] = value;
            }

            public bool IsAttributeForAbsoluteStartNull() => IsNull("AttributeForAbsoluteStart");

            public string AttributeForAbsoluteEnd
            {
                get => Get<string>("AttributeForAbsoluteEnd");
                set => this["AttributeForAbsoluteEnd"] = value;
            }

            public bool IsAttributeForAbsoluteEndNull() => IsNull("AttributeForAbsoluteEnd");

            public string SourceFeatureTypeSort
            {
                get => Get<string>("SourceFeatureTypeSort");
                set => this["SourceFeatureTypeSort"] = value;
            }

            public bool IsSourceFeatureTypeSortNull() => IsNull("SourceFeatureTypeSort");

            public string DestinationFeatureTypeSort
            {
                get => Get<string>("DestinationFeatureTypeSort");
                set => this["DestinationFeatureTypeSort"] = value;
            }

            public bool IsDestinationFeatureTypeSortNull() => IsNull("DestinationFeatureTypeSort");

            public int EqualNo
            {
                // Null reads as 0, so an unset EqualNo and a stored 0 look alike without
                // IsEqualNoNull.
                get => Get<int>("EqualNo");
                set => this["EqualNo"] = value;
            }

            public bool IsEqualNoNull() => IsNull("EqualNo");
        }

        /// <summary>
        /// Holds the conditions of the feature rules. Each row points at its rule by F2FId and
        /// tests one attribute, given by a path of up to five attribute type ids, a name and a
        /// value.
        /// </summary>
        public class F2FSourceDataTable : FeatureCatalog.TypedTable<F2FSourceRow>
        {
            internal F2FSourceDataTable()
                : base("F2FSource")
            {
                // Has its own auto-increment id, so the conditions of all rules share one id
                // sequence that is separate from the F2F ids.
                Columns.Add("F2FSourceId", typeof(int)).AutoIncrement = true;
                // The link to the rule; no foreign key checks it.
                Columns.Add("F2FId", typeof(int));
                // AttributeTypeId to AttributeType5Id form the path that AttributeTypePath reads
                // with the prefix "AttributeType", outer level first; a null or negative id ends
                // the path.
                Columns.Add("AttributeTypeId", typeof(int));
                Columns.Add("AttributeType2Id", typeof(int));
                Columns.Add("AttributeType3Id", typeof(int));
                Columns.Add("AttributeType4Id", typeof(int));
                Columns.Add("AttributeType5Id", typeof(int));
                Columns.Add("AttributeName", typeof(string));
                // Holds either a plain value or /pattern/options; the row's IsExpression tells
                // which without compiling the pattern.
                Columns.Add("AttributeValue", typeof(string));
                PrimaryKey = new[] { Columns["F2FSourceId"] };
            }

            public DataColumn F2FSourceIdColumn => Columns["F2FSourceId"];

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn AttributeTypeIdColumn => Columns["AttributeTypeId"];

            public DataColumn AttributeType2IdColumn => Columns["AttributeType2Id"];

            public DataColumn AttributeType3IdColumn => Columns["AttributeType3Id"];

            public DataColumn AttributeType4IdColumn => Columns["AttributeType4Id"];

            public DataColumn AttributeType5IdColumn => Columns["AttributeType5Id"];

            public DataColumn AttributeNameColumn => Columns["AttributeName"];

            public DataColumn AttributeValueColumn => Columns["AttributeValue"];

            public F2FSourceRow FindByF2FSourceId(int f2FSourceId)
            {
                // Returns null when no condition has this id.
                return (F2FSourceRow)Rows.Find(f2FSourceId);
            }

            public F2FSourceRow NewF2FSourceRow()
            {
                return (F2FSourceRow)NewRow();
            }

            public void AddF2FSourceRow(F2FSourceRow row)
            {
                // Throws when the F2FSourceId is already taken; an F2FId that matches no rule is
                // still accepted.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // This override is what makes the cast in NewF2FSourceRow valid.
                return new F2FSourceRow(builder);
            }
        }

        public partial class F2FSourceRow : ConversionRow
        {
            internal F2FSourceRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FSourceId
            {
                get => Get<int>("F2FSourceId");
                set => this["F2FSourceId"] = value;
            }

            public int F2FId
            {
                // Null reads as 0, and 0 can also be a real rule id because F2F ids start at 0, so
                // check IsF2FIdNull first.
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int AttributeTypeId
            {
                get => Get<int>("AttributeTypeId");
                set => this["AttributeTypeId"] = value;
            }

            public bool IsAttributeTypeIdNull() => IsNull("AttributeTypeId");

            public int AttributeType2Id
            {
                get => Get<int>("AttributeType2Id");
                set => this["AttributeType2Id"] = value;
            }

            public bool IsAttributeType2IdNull() => IsNull("AttributeType2Id");

            public int AttributeType3Id
            {
                get => Get<int>("AttributeType3Id");
                set => this["AttributeType3Id"] = value;
            }

            public bool IsAttributeType3IdNull() => IsNull("AttributeType3Id");

            public int AttributeType4Id
            {
                get => Get<int>("AttributeType4Id");
                set => this["AttributeType4Id"] = value;
            }

            public bool IsAttributeType4IdNull() => IsNull("AttributeType4Id");

            public int AttributeType5Id
            {
                get => Get<int>("AttributeType5Id");
                set => this["AttributeType5Id"] = value;
            }

            public bool IsAttributeType5IdNull() => IsNull("AttributeType5Id");

            public string AttributeName
            {
                get => Get<string>("AttributeName");
                set => this["AttributeName"] = value;
            }

            public bool IsAttributeNameNull() => IsNull("AttributeName");

            public string AttributeValue
            {
                get => Get<string>("AttributeValue");
                set => this["AttributeValue"] = value;
            }

            public bool IsAttributeValueNull() => IsNull("AttributeValue");
        }

        /// <summary>
        /// Holds further destination feature types of a rule, one per row, linked to the rule by
        /// F2FId.
        /// </summary>
        public class F2FDestinationDataTable : FeatureCatalog.TypedTable<F2FDestinationRow>
        {
            internal F2FDestinationDataTable()
                : base("F2FDestination")
            {
                // Has an id sequence of its own, separate from those of F2F and F2FSource.
                Columns.Add("F2FDestinationId", typeof(int)).AutoIncrement = true;
                Columns.Add("F2FId", typeof(int));
                // Null reads as 0, which cannot be told from feature type id 0 without
                // IsDestinationFeatureTypeIdNull.
                Columns.Add("DestinationFeatureTypeId", typeof(int));
                PrimaryKey = new[] { Columns["F2FDestinationId"] };
            }

            public DataColumn F2FDestinationIdColumn => Columns["F2FDestinationId"];

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn DestinationFeatureTypeIdColumn => Columns["DestinationFeatureTypeId"];

            public F2FDestinationRow FindByF2FDestinationId(int f2FDestinationId)
            {
                // Returns null when no row has this id.
                return (F2FDestinationRow)Rows.Find(f2FDestinationId);
            }

            public F2FDestinationRow NewF2FDestinationRow()
            {
                return (F2FDestinationRow)NewRow();
            }

            public void AddF2FDestinationRow(F2FDestinationRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Creates every row of this table as F2FDestinationRow, so the casts in this table
                // and in F2FRow's getter hold.
                return new F2FDestinationRow(builder);
            }
        }

        public partial class F2FDestinationRow : ConversionRow
        {
            internal F2FDestinationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FDestinationId
            {
                get => Get<int>("F2FDestinationId");
                set => this["F2FDestinationId"] = value;
            }

            public int F2FId
            {
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int DestinationFeatureTypeId
            {
                get => Get<int>("DestinationFeatureTypeId");
                set => this["DestinationFeatureTypeId"] = value;
            }

            public bool IsDestinationFeatureTypeIdNull() => IsNull("DestinationFeatureTypeId");
        }

        /// <summary>
        /// Attribute to attribute rules: a source side and a destination side, each with a feature
        /// type, an attribute type path of up to five ids, the path by name and a shape type, plus
        /// format and plugin texts. MappingValues goes with each row as a list on the row object.
        /// </summary>
        public class FA2FAsDataTable : FeatureCatalog.TypedTable<FA2FAsRow>
        {
            internal FA2FAsDataTable()
                : base("FA2FAs")
            {
                // The except lists of CopyValues and SameValues compare names exactly, so
                // "FA2FAId" there would not exclude this column, even though Columns["FA2FAId"]
                // finds it because that lookup ignores case.
                Columns.Add("Fa2faId", typeof(int)).AutoIncrement = true;
                Columns.Add("SourceFeatureTypeId", typeof(int));
                Columns.Add("SourceAttributeTypeId", typeof(int));
                Columns.Add("SourceAttributeType2Id", typeof(int));
                Columns.Add("SourceAttributeType3Id", typeof(int));
                Columns.Add("SourceAttributeType4Id", typeof(int));
                Columns.Add("SourceAttributeType5Id", typeof(int));
                Columns.Add("SourceAttributeName", typeof(string));
                // The path by name is a separate column from the id columns; setting one does not
                // change the other.
                Columns.Add("SourceAttributeType", typeof(string));
                Columns.Add("SourceShapeType", typeof(int));
                Columns.Add("SourceAttributeValue", typeof(string));
                Columns.Add("SourceAttributeValueFormat", typeof(string));
                Columns.Add("DestinationFeatureTypeId", typeof(int));
                Columns.Add("DestinationAttributeTypeId", typeof(int));
                Columns.Add("DestinationAttributeType2Id", typeof(int));
                Columns.Add("DestinationAttributeType3Id", typeof(int));
                Columns.Add("DestinationAttributeType4Id", typeof(int));
                Columns.Add("DestinationAttributeType5Id", typeof(int));
                Columns.Add("DestinationAttributeName", typeof(string));
                Columns.Add("DestinationAttributeType", typeof(string));
                Columns.Add("DestinationShapeType", typeof(int));
                Columns.Add("Format", typeof(string));
                Columns.Add("Plugin", typeof(string));
                // Equal leaves out the sort keys and EqualNo, so two rules that differ only in
                // these count as equal.
                Columns.Add("SourceFeatureTypeSort", typeof(string));
                Columns.Add("DestinationFeatureTypeSort", typeof(string));
                Columns.Add("EqualNo", typeof(int));
                // Makes Fa2faId unique and non-null and lets FindByFa2faId look a rule up.
                PrimaryKey = new[] { Columns["Fa2faId"] };
            }

            public DataColumn Fa2faIdColumn => Columns["Fa2faId"];

            public DataColumn SourceFeatureTypeIdColumn => Columns["SourceFeatureTypeId"];

            public DataColumn SourceAttributeTypeIdColumn => Columns["SourceAttributeTypeId"];

            public DataColumn SourceAttributeType2IdColumn => Columns["SourceAttributeType2Id"];

            public DataColumn SourceAttributeType3IdColumn => Columns["SourceAttributeType3Id"];

            public DataColumn SourceAttributeType4IdColumn => Columns["SourceAttributeType4Id"];

            public DataColumn SourceAttributeType5IdColumn => Columns["SourceAttributeType5Id"];

            public DataColumn SourceAttributeNameColumn => Columns["SourceAttributeName"];

            public DataColumn SourceAttributeTypeColumn => Columns["SourceAttributeType"];

            public DataColumn SourceAttributeValueColumn => Columns["SourceAttributeValue"];

            public DataColumn SourceAttributeValueFormatColumn => Columns["SourceAttributeValueFormat"];

            public DataColumn DestinationFeatureTypeIdColumn => Columns["DestinationFeatureTypeId"];

            public DataColumn DestinationAttributeTypeIdColumn => Columns["DestinationAttributeTypeId"];

            public DataColumn DestinationAttributeType2IdColumn => Columns["DestinationAttributeType2Id"];

            public DataColumn DestinationAttributeType3IdColumn => Columns["DestinationAttributeType3Id"];

            public DataColumn DestinationAttributeType4IdColumn => Columns["DestinationAttributeType4Id"];

            public DataColumn DestinationAttributeType5IdColumn => Columns["DestinationAttributeType5Id"];

            public DataColumn DestinationAttributeNameColumn => Columns["DestinationAttributeName"];

            public DataColumn DestinationAttributeTypeColumn => Columns["DestinationAttributeType"];

            public DataColumn FormatColumn => Columns["Format"];

            public DataColumn PluginColumn => Columns["Plugin"];

            public DataColumn SourceFeatureTypeSortColumn => Columns["SourceFeatureTypeSort"];

            public DataColumn DestinationFeatureTypeSortColumn => Columns["DestinationFeatureTypeSort"];

            public DataColumn EqualNoColumn => Columns["EqualNo"];

            public FA2FAsRow FindByFa2faId(int fa2faId)
            {
                // Returns null when no rule has this id.
                return (FA2FAsRow)Rows.Find(fa2faId);
            }

            public FA2FAsRow NewFA2FAsRow()
            {
                return (FA2FAsRow)NewRow();
            }

            public void AddFA2FAsRow(FA2FAsRow row)
            {
                // Throws when the id is already taken; no other column is checked against another
                // table.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Each FA2FAsRow created here starts with an empty MappingValues list of its own,
                // so rows copied with DataTable.Copy or DataSet.Copy come without mappings.
                return new FA2FAsRow(builder);
            }
        }

        public partial class FA2FAsRow : ConversionRow
        {
            internal FA2FAsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int Fa2faId
            {
                get => Get<int>("Fa2faId");
                set => this["Fa2faId"] = value;
            }

            public int SourceFeatureTypeId
            {
                // Feature type ids here are plain ints with no relation to F2F; null and 0 read
                // alike.
                get => Get<int>("SourceFeatureTypeId");
                set => this["SourceFeatureTypeId"] = value;
            }

            public bool IsSourceFeatureTypeIdNull() => IsNull("SourceFeatureTypeId");

            public int SourceAttributeTypeId
            {
                // This is the outer level of the path read by SourceAttributeTypeIds and
                // SourceAttributeTypeRow; if it is null or negative, the path is empty and the row
                // lookup gives null.
                get => Get<int>("SourceAttributeTypeId");
                set => this["SourceAttributeTypeId"] = value;
            }

            public bool IsSourceAttributeTypeIdNull() => IsNull("SourceAttributeTypeId");

            public int SourceAttributeType2Id
            {
                get => Get<int>("SourceAttributeType2Id");
                set => this["SourceAttributeType2Id"] = value;
            }

            public bool IsSourceAttributeType2IdNull() => IsNull("SourceAttributeType2Id");

            public int SourceAttributeType3Id
            {
                get => Get<int>("SourceAttributeType3Id");
                set => this["SourceAttributeType3Id"] = value;
            }

            public bool IsSourceAttributeType3IdNull() => IsNull("SourceAttributeType3Id");

            public int SourceAttributeType4Id
            {
                get => Get<int>("SourceAttributeType4Id");
                set => this["SourceAttributeType4Id"] = value;
            }

            public bool IsSourceAttributeType4IdNull() => IsNull("SourceAttributeType4Id");

            public int SourceAttributeType5Id
            {
                get => Get<int>("SourceAttributeType5Id");
                set => this["SourceAttributeType5Id"] = value;
            }

            public bool IsSourceAttributeType5IdNull() => IsNull("SourceAttributeType5Id");

            public string SourceAttributeName
            {
                get => Get<string>("SourceAttributeName");
                set => this["SourceAttributeName"] = value;
            }

            public bool IsSourceAttributeNameNull() => IsNull("SourceAttributeName");

            /// <summary>The attribute type path the rule reads, by name.</summary>
            public string SourceAttributeType
            {
                get => Get<string>("SourceAttributeType");
                set => this["SourceAttributeType"] = value;
            }

            /// <summary>What the rule reads at the source (a <see cref="SourceValueType"/>).</summary>
            public int SourceShapeType
            {
                // A null shape type reads as 0.
                get => Get<int>("SourceShapeType");
                set => this["SourceShapeType"] = value;
            }

            public bool IsSourceShapeTypeNull() => IsNull("SourceShapeType");

            public string SourceAttributeValue
            {
                // Null reads as an empty text; IsSourceAttributeValueNull shows whether a value
                // was stored at all.
                get => Get<string>("SourceAttributeValue");
                set => this["SourceAttributeValue"] = value;
            }

            public bool IsSourceAttributeValueNull() => IsNull("SourceAttributeValue");

            public string SourceAttributeValueFormat
            {
                get => Get<string>("SourceAttributeValueFormat");
                set => this["SourceAttributeValueFormat"] = value;
            }

            public bool IsSourceAttributeValueFormatNull() => IsNull("SourceAttributeValueFormat");

            public int DestinationFeatureTypeId
            {
                get => Get<int>("DestinationFeatureTypeId");
                set => this["DestinationFeatureTypeId"] = value;
            }

            public bool IsDestinationFeatureTypeIdNull() => IsNull("DestinationFeatureTypeId");

            public int DestinationAttributeTypeId
            {
                // The outer level of the path that DestinationAttributeTypeRow walks with the
                // prefix "DestinationAttributeType".
                get => Get<int>("DestinationAttributeTypeId");
                set => this["DestinationAttributeTypeId"] = value;
            }

            public bool IsDestinationAttributeTypeIdNull() => IsNull("DestinationAttributeTypeId");

            public int DestinationAttributeType2Id
            {
                get => Get<int>("DestinationAttributeType2Id");
                set => this["DestinationAttributeType2Id"] = value;
            }

            public bool IsDestinationAttributeType2IdNull() => IsNull("DestinationAttributeType2Id");

            public int DestinationAttributeType3Id
            {
                get => Get<int>("DestinationAttributeType3Id");
                set => this["DestinationAttributeType3Id"] = value;
            }

            public bool IsDestinationAttributeType3IdNull() => IsNull("DestinationAttributeType3Id");

            public int DestinationAttributeType4Id
            {
                get => Get<int>("DestinationAttributeType4Id");
                set => this["DestinationAttributeType4Id"] = value;
            }

            public bool IsDestinationAttributeType4IdNull() => IsNull("DestinationAttributeType4Id");

            public int DestinationAttributeType5Id
            {
                get => Get<int>("DestinationAttributeType5Id");
                set => this["DestinationAttributeType5Id"] = value;
            }

            public bool IsDestinationAttributeType5IdNull() => IsNull("DestinationAttributeType5Id");

            public string DestinationAttributeName
            {
                get => Get<string>("DestinationAttributeName");
                set => this["DestinationAttributeName"] = value;
            }

            public bool IsDestinationAttributeNameNull() => IsNull("DestinationAttributeName");

            /// <summary>The attribute type path the rule writes, by name.</summary>
            public string DestinationAttributeType
            {
                get => Get<string>("DestinationAttributeType");
                set => this["DestinationAttributeType"] = value;
            }

            /// <summary>What the rule writes at the destination (a <see cref="DestinationValueType"/>).</summary>
            public int DestinationShapeType
            {
                // DestinationShapeTypeEnum casts this number, so a null value becomes enum value
                // 0.
                get => Get<int>("DestinationShapeType");
                set => this["DestinationShapeType"] = value;
            }

            public bool IsDestinationShapeTypeNull() => IsNull("DestinationShapeType");

            public string Format
            {
                // Format, Plugin and the name texts read as empty when null.
                get => Get<string>("Format");
                set => this["Format"] = value;
            }

            public bool IsFormatNull() => IsNull("Format");

            public string Plugin
            {
                get => Get<string>("Plugin");
                set => this["Plugin"] = value;
            }

            public bool IsPluginNull() => IsNull("Plugin");

            public string SourceFeatureTypeSort
            {
                get => Get<string>("SourceFeatureTypeSort");
                set => this["SourceFeatureTypeSort"] = value;
            }

            public bool IsSourceFeatureTypeSortNull() => IsNull("SourceFeatureTypeSort");

            public string DestinationFeatureTypeSort
            {
                get => Get<string>("DestinationFeatureTypeSort");
                set => this["DestinationFeatureTypeSort"] = value;
            }

            public bool IsDestinationFeatureTypeSortNull() => IsNull("DestinationFeatureTypeSort");

            public int EqualNo
            {
                get => Get<int>("EqualNo");
                set => this["EqualNo"] = value;
            }

            public bool IsEqualNoNull() => IsNull("EqualNo");
        }

        /// <summary>
        /// Spatial attribute rules: a source and a destination feature type, each with a spatial
        /// attribute type, and EqualNo. Their shape attributes hang off Sa2saId through the
        /// constrained relation.
        /// </summary>
        public class SA2SAsDataTable : FeatureCatalog.TypedTable<SA2SAsRow>
        {
            internal SA2SAsDataTable()
                : base("SA2SAs")
            {
                // Because the foreign key on SAShapeAttribute cascades updates, changing this id
                // on a rule moves its shape attributes with it.
                Columns.Add("Sa2saId", typeof(int)).AutoIncrement = true;
                Columns.Add("SourceFeatureTypeId", typeof(int));
                Columns.Add("SourceSpatialAttributeTypeId", typeof(int));
                Columns.Add("DestinationFeatureTypeId", typeof(int));
                Columns.Add("DestinationSpatialAttributeTypeId", typeof(int));
                Columns.Add("EqualNo", typeof(int));
                PrimaryKey = new[] { Columns["Sa2saId"] };
            }

            public DataColumn Sa2saIdColumn => Columns["Sa2saId"];

            public DataColumn SourceFeatureTypeIdColumn => Columns["SourceFeatureTypeId"];

            public DataColumn SourceSpatialAttributeTypeIdColumn => Columns["SourceSpatialAttributeTypeId"];

            public DataColumn DestinationFeatureTypeIdColumn => Columns["DestinationFeatureTypeId"];

            public DataColumn DestinationSpatialAttributeTypeIdColumn => Columns["DestinationSpatialAttributeTypeId"];

            public DataColumn EqualNoColumn => Columns["EqualNo"];

            public SA2SAsRow FindBySa2saId(int sa2saId)
            {
                // Returns null when no rule has this id.
                return (SA2SAsRow)Rows.Find(sa2saId);
            }

            public SA2SAsRow NewSA2SAsRow()
            {
                return (SA2SAsRow)NewRow();
            }

            public void AddSA2SAsRow(SA2SAsRow row)
            {
                // Throws when Sa2saId is already taken, through the primary key and the unique
                // constraint the relation adds on this column.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SA2SAsRow(builder);
            }
        }

        public partial class SA2SAsRow : ConversionRow
        {
            internal SA2SAsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int Sa2saId
            {
                // As the primary key, it is never null on a row in the table.
                get => Get<int>("Sa2saId");
                set => this["Sa2saId"] = value;
            }

            public int SourceFeatureTypeId
            {
                get => Get<int>("SourceFeatureTypeId");
                set => this["SourceFeatureTypeId"] = value;
            }

            public bool IsSourceFeatureTypeIdNull() => IsNull("SourceFeatureTypeId");

            public int SourceSpatialAttributeTypeId
            {
                get => Get<int>("SourceSpatialAttributeTypeId");
                set => this["SourceSpatialAttributeTypeId"] = value;
            }

            public bool IsSourceSpatialAttributeTypeIdNull() => IsNull("SourceSpatialAttributeTypeId");

            public int DestinationFeatureTypeId
            {
                get => Get<int>("DestinationFeatureTypeId");
                set => this["DestinationFeatureTypeId"] = value;
            }

            public bool IsDestinationFeatureTypeIdNull() => IsNull("DestinationFeatureTypeId");

            public int DestinationSpatialAttributeTypeId
            {
                get => Get<int>("DestinationSpatialAttributeTypeId");
                set => this["DestinationSpatialAttributeTypeId"] = value;
            }

            public bool IsDestinationSpatialAttributeTypeIdNull() => IsNull("DestinationSpatialAttributeTypeId");

            public int EqualNo
            {
                get => Get<int>("EqualNo");
                set => this["EqualNo"] = value;
            }

            public bool IsEqualNoNull() => IsNull("EqualNo");
        }

        /// <summary>
        /// One row per shape attribute of a spatial rule: its shape type, a destination attribute
        /// type path of up to five levels, and a format.
        /// </summary>
        public class SAShapeAttributeDataTable : FeatureCatalog.TypedTable<SAShapeAttributeRow>
        {
            internal SAShapeAttributeDataTable()
                : base("SAShapeAttribute")
            {
                // Has its own id; rows point at their rule through Sa2saId, which the foreign key
                // checks.
                Columns.Add("SAShapeAttributeId", typeof(int)).AutoIncrement = true;
                // May be null: a null Sa2saId passes the foreign key and has no parent rule.
                Columns.Add("Sa2saId", typeof(int));
                // ShapeType reads null as 0, and the row has no IsShapeTypeNull, so use
                // IsNull("ShapeType") to tell the two apart.
                Columns.Add("ShapeType", typeof(int));
                // DestinationAttributeTypeId to DestinationAttributeType5Id have the five-level
                // shape that AttributeTypePath walks with the prefix "DestinationAttributeType".
                Columns.Add("DestinationAttributeTypeId", typeof(int));
                Columns.Add("DestinationAttributeType2Id", typeof(int));
                Columns.Add("DestinationAttributeType3Id", typeof(int));
                Columns.Add("DestinationAttributeType4Id", typeof(int));
                Columns.Add("DestinationAttributeType5Id", typeof(int));
                Columns.Add("Format", typeof(string));
                PrimaryKey = new[] { Columns["SAShapeAttributeId"] };
            }

            public DataColumn SAShapeAttributeIdColumn => Columns["SAShapeAttributeId"];

            public DataColumn Sa2saIdColumn => Columns["Sa2saId"];

            public DataColumn ShapeTypeColumn => Columns["ShapeType"];

            public DataColumn DestinationAttributeTypeIdColumn => Columns["DestinationAttributeTypeId"];

            public DataColumn DestinationAttributeType2IdColumn => Columns["DestinationAttributeType2Id"];

            public DataColumn DestinationAttributeType3IdColumn => Columns["DestinationAttributeType3Id"];

            public DataColumn DestinationAttributeType4IdColumn => Columns["DestinationAttributeType4Id"];

            public DataColumn DestinationAttributeType5IdColumn => Columns["DestinationAttributeType5Id"];

            public DataColumn FormatColumn => Columns["Format"];

            public SAShapeAttributeRow FindBySAShapeAttributeId(int sAShapeAttributeId)
            {
                // Returns null when no shape attribute has this id.
                return (SAShapeAttributeRow)Rows.Find(sAShapeAttributeId);
            }

            public SAShapeAttributeRow NewSAShapeAttributeRow()
            {
                return (SAShapeAttributeRow)NewRow();
            }

            public void AddSAShapeAttributeRow(SAShapeAttributeRow row)
            {
                // Throws while constraints are enforced if Sa2saId names no spatial rule, or if
                // the id is already taken.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Each row created here starts with ShapeAttributeType null and an empty
                // MappingValues list; neither is a column, so both are lost when rows are copied.
                return new SAShapeAttributeRow(builder);
            }
        }

        public partial class SAShapeAttributeRow : ConversionRow
        {
            internal SAShapeAttributeRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int SAShapeAttributeId
            {
                get => Get<int>("SAShapeAttributeId");
                set => this["SAShapeAttributeId"] = value;
            }

            public int Sa2saId
            {
                // Null reads as 0, and SA2SAs ids also start at 0, so check IsSa2saIdNull before
                // treating 0 as a rule.
                get => Get<int>("Sa2saId");
                set => this["Sa2saId"] = value;
            }

            public bool IsSa2saIdNull() => IsNull("Sa2saId");

            /// <summary>What the shape attribute is (a <see cref="DestinationValueType"/>).</summary>
            public int ShapeType
            {
                get => Get<int>("ShapeType");
                set => this["ShapeType"] = value;
            }

            public int DestinationAttributeTypeId
            {
                get => Get<int>("DestinationAttributeTypeId");
                set => this["DestinationAttributeTypeId"] = value;
            }

            public bool IsDestinationAttributeTypeIdNull() => IsNull("DestinationAttributeTypeId");

            public int DestinationAttributeType2Id
            {
                get => Get<int>("DestinationAttributeType2Id");
                set => this["DestinationAttributeType2Id"] = value;
            }

            public bool IsDestinationAttributeType2IdNull() => IsNull("DestinationAttributeType2Id");

            public int DestinationAttributeType3Id
            {
                get => Get<int>("DestinationAttributeType3Id");
                set => this["DestinationAttributeType3Id"] = value;
            }

            public bool IsDestinationAttributeType3IdNull() => IsNull("DestinationAttributeType3Id");

            public int DestinationAttributeType4Id
            {
                get => Get<int>("DestinationAttributeType4Id");
                set => this["DestinationAttributeType4Id"] = value;
            }

            public bool IsDestinationAttributeType4IdNull() => IsNull("DestinationAttributeType4Id");

            public int DestinationAttributeType5Id
            {
                get => Get<int>("DestinationAttributeType5Id");
                set => this["DestinationAttributeType5Id"] = value;
            }

            public bool IsDestinationAttributeType5IdNull() => IsNull("DestinationAttributeType5Id");

            public string Format
            {
                get => Get<string>("Format");
                set => this["Format"] = value;
            }

            public bool IsFormatNull() => IsNull("Format");
        }

        public partial class GridSettingsDataTable : FeatureCatalog.TypedTable<GridSettingsRow>
        {
            /// <summary>
            /// Editor settings per grid column: filter text, search text and whether the filter is
            /// on, keyed by group type and column key.
            /// </summary>
            internal GridSettingsDataTable()
                : base("GridSettings")
            {
                // There is no auto-increment; a setting is identified by its two key columns,
                // which GetGridSetting fills in.
                Columns.Add("GroupType", typeof(int));
                Columns.Add("ColumnKey", typeof(string));
                Columns.Add("SettingFilterText", typeof(string));
                Columns.Add("SettingSearchText", typeof(string));
                // No default, so an unset flag reads false.
                Columns.Add("SettingUseFilter", typeof(bool));
                // The composite key in this order makes both columns non-null and unique as a
                // pair; FindByGroupTypeColumnKey passes its values in the same order.
                PrimaryKey = new[] { Columns["GroupType"], Columns["ColumnKey"] };
            }

            public DataColumn GroupTypeColumn => Columns["GroupType"];

            public DataColumn ColumnKeyColumn => Columns["ColumnKey"];

            public DataColumn SettingFilterTextColumn => Columns["SettingFilterText"];

            public DataColumn SettingSearchTextColumn => Columns["SettingSearchText"];

            public DataColumn SettingUseFilterColumn => Columns["SettingUseFilter"];

            public GridSettingsRow NewGridSettingsRow()
            {
                // The row comes back detached with both key columns null; they must be set before
                // AddGridSettingsRow, as GetGridSetting does.
                return (GridSettingsRow)NewRow();
            }

            public void AddGridSettingsRow(GridSettingsRow row)
            {
                // Throws when another setting already has this group type and column key.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new GridSettingsRow(builder);
            }
        }

        public partial class GridSettingsRow : ConversionRow
        {
            internal GridSettingsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int GroupType
            {
                get => Get<int>("GroupType");
                // Stored as int; GroupTypeEnum reads it as the enum.
                set => this["GroupType"] = value;
            }

            public bool IsGroupTypeNull() => IsNull("GroupType");

            public string ColumnKey
            {
                // Part of the key: changing it on an attached row to a pair another row holds
                // throws, and filter rows matched by the old value no longer belong to the
                // setting.
                get => Get<string>("ColumnKey");
                set => this["ColumnKey"] = value;
            }

            public bool IsColumnKeyNull() => IsNull("ColumnKey");

            public string SettingFilterText
            {
                get => Get<string>("SettingFilterText");
                set => this["SettingFilterText"] = value;
            }

            public bool IsSettingFilterTextNull() => IsNull("SettingFilterText");

            public string SettingSearchText
            {
                get => Get<string>("SettingSearchText");
                set => this["SettingSearchText"] = value;
            }

            public bool IsSettingSearchTextNull() => IsNull("SettingSearchText");

            public bool SettingUseFilter
            {
                get => Get<bool>("SettingUseFilter");
                set => this["SettingUseFilter"] = value;
            }

            public bool IsSettingUseFilterNull() => IsNull("SettingUseFilter");
        }

        public partial class FilterTypePidsDataTable : FeatureCatalog.TypedTable<FilterTypePidsRow>
        {
            /// <summary>
            /// Type filters of a grid column: one row per type pid, with the column key and group
            /// type of the setting it belongs to.
            /// </summary>
            internal FilterTypePidsDataTable()
                : base("FilterTypePids")
            {
                Columns.Add("TypePid", typeof(int));
                Columns.Add("ColumnKey", typeof(string));
                Columns.Add("GroupType", typeof(int));
                // All three columns form the key, so a type pid appears at most once per column
                // and group, and adding it again throws.
                PrimaryKey = new[] { Columns["TypePid"], Columns["ColumnKey"], Columns["GroupType"] };
            }

            public DataColumn TypePidColumn => Columns["TypePid"];

            public DataColumn ColumnKeyColumn => Columns["ColumnKey"];

            public DataColumn GroupTypeColumn => Columns["GroupType"];

            public FilterTypePidsRow NewFilterTypePidsRow()
            {
                return (FilterTypePidsRow)NewRow();
            }

            public void AddFilterTypePidsRow(FilterTypePidsRow row)
            {
                // Accepts a row whose group type and column key match no setting, since the grid
                // relations create no constraints.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // This override is what makes the cast in NewFilterTypePidsRow valid.
                return new FilterTypePidsRow(builder);
            }
        }

        public partial class FilterTypePidsRow : ConversionRow
        {
            internal FilterTypePidsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int TypePid
            {
                get => Get<int>("TypePid");
                set => this["TypePid"] = value;
            }

            public bool IsTypePidNull() => IsNull("TypePid");

            public string ColumnKey
            {
                get => Get<string>("ColumnKey");
                set => this["ColumnKey"] = value;
            }

            public bool IsColumnKeyNull() => IsNull("ColumnKey");

            public int GroupType
            {
                get => Get<int>("GroupType");
                set => this["GroupType"] = value;
            }

            public bool IsGroupTypeNull() => IsNull("GroupType");
        }

        public partial class FilterTypeGroupPidsDataTable : FeatureCatalog.TypedTable<FilterTypeGroupPidsRow>
        {
            /// <summary>
            /// Same layout as FilterTypePids, but holds type group pids instead of type pids.
            /// </summary>
            internal FilterTypeGroupPidsDataTable()
                : base("FilterTypeGroupPids")
            {
                Columns.Add("TypeGroupPid", typeof(int));
                Columns.Add("ColumnKey", typeof(string));
                Columns.Add("GroupType", typeof(int));
                // The same three-part key: a type group pid appears at most once per column and
                // group.
                PrimaryKey = new[] { Columns["TypeGroupPid"], Columns["ColumnKey"], Columns["GroupType"] };
            }

            public DataColumn TypeGroupPidColumn => Columns["TypeGroupPid"];

            public DataColumn ColumnKeyColumn => Columns["ColumnKey"];

            public DataColumn GroupTypeColumn => Columns["GroupType"];

            public FilterTypeGroupPidsRow NewFilterTypeGroupPidsRow()
            {
                return (FilterTypeGroupPidsRow)NewRow();
            }

            public void AddFilterTypeGroupPidsRow(FilterTypeGroupPidsRow row)
            {
                // As with FilterTypePids, a row that matches no setting is still accepted.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FilterTypeGroupPidsRow(builder);
            }
        }

        public partial class FilterTypeGroupPidsRow : ConversionRow
        {
            internal FilterTypeGroupPidsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int TypeGroupPid
            {
                get => Get<int>("TypeGroupPid");
                set => this["TypeGroupPid"] = value;
            }

            public bool IsTypeGroupPidNull() => IsNull("TypeGroupPid");

            public string ColumnKey
            {
                get => Get<string>("ColumnKey");
                set => this["ColumnKey"] = value;
            }

            public bool IsColumnKeyNull() => IsNull("ColumnKey");

            public int GroupType
            {
                get => Get<int>("GroupType");
                set => this["GroupType"] = value;
            }

            public bool IsGroupTypeNull() => IsNull("GroupType");
        }

        /// <summary>
        /// The first of five tables with the same columns: F2FId and a two-level attribute type
        /// path, with no key of their own.
        /// </summary>
        public class RelativeStartDataTable : FeatureCatalog.TypedTable<RelativeStartRow>
        {
            internal RelativeStartDataTable()
                : base("RelativeStart")
            {
                // Links the row to its rule through the relation "F2F_RelativeStart"; no
                // constraint checks the value.
                Columns.Add("F2FId", typeof(int));
                Columns.Add("AttributeTypeId", typeof(int));
                // There are only two levels, so AttributeTypePath, which walks five columns, does
                // not fit this table.
                Columns.Add("AttributeType2Id", typeof(int));
            }

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn AttributeTypeIdColumn => Columns["AttributeTypeId"];

            public DataColumn AttributeType2IdColumn => Columns["AttributeType2Id"];

            public RelativeStartRow NewRelativeStartRow()
            {
                return (RelativeStartRow)NewRow();
            }

            public void AddRelativeStartRow(RelativeStartRow row)
            {
                // With no primary key, adding the same pair of ids twice for one rule is accepted.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // This override is what makes the cast in NewRelativeStartRow valid.
                return new RelativeStartRow(builder);
            }
        }

        public partial class RelativeStartRow : ConversionRow
        {
            internal RelativeStartRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FId
            {
                // Null reads as 0, and 0 is also a possible rule id.
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int AttributeTypeId
            {
                get => Get<int>("AttributeTypeId");
                set => this["AttributeTypeId"] = value;
            }

            public bool IsAttributeTypeIdNull() => IsNull("AttributeTypeId");

            public int AttributeType2Id
            {
                get => Get<int>("AttributeType2Id");
                set => this["AttributeType2Id"] = value;
            }

            public bool IsAttributeType2IdNull() => IsNull("AttributeType2Id");
        }

        /// <summary>
        /// Same layout as RelativeStart; its rows belong to rules through "F2F_RelativeEnd".
        /// </summary>
        public class RelativeEndDataTable : FeatureCatalog.TypedTable<RelativeEndRow>
        {
            internal RelativeEndDataTable()
                : base("RelativeEnd")
            {
                Columns.Add("F2FId", typeof(int));
                Columns.Add("AttributeTypeId", typeof(int));
                // A row with AttributeType2Id null holds a one-level path.
                Columns.Add("AttributeType2Id", typeof(int));
            }

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn AttributeTypeIdColumn => Columns["AttributeTypeId"];

            public DataColumn AttributeType2IdColumn => Columns["AttributeType2Id"];

            public RelativeEndRow NewRelativeEndRow()
            {
                return (RelativeEndRow)NewRow();
            }

            public void AddRelativeEndRow(RelativeEndRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RelativeEndRow(builder);
            }
        }

        public partial class RelativeEndRow : ConversionRow
        {
            internal RelativeEndRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FId
            {
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int AttributeTypeId
            {
                get => Get<int>("AttributeTypeId");
                set => this["AttributeTypeId"] = value;
            }

            public bool IsAttributeTypeIdNull() => IsNull("AttributeTypeId");

            public int AttributeType2Id
            {
                get => Get<int>("AttributeType2Id");
                set => this["AttributeType2Id"] = value;
            }

            public bool IsAttributeType2IdNull() => IsNull("AttributeType2Id");
        }

        /// <summary>
        /// Same layout as RelativeStart; the relation that ties these rows to rules is named
        /// "F2F_RelativeAssociations", after the table name.
        /// </summary>
        public class RelativeAssociationsDataTable : FeatureCatalog.TypedTable<RelativeAssociationsRow>
        {
            internal RelativeAssociationsDataTable()
                : base("RelativeAssociations")
            {
                Columns.Add("F2FId", typeof(int));
                Columns.Add("AttributeTypeId", typeof(int));
                Columns.Add("AttributeType2Id", typeof(int));
            }

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn AttributeTypeIdColumn => Columns["AttributeTypeId"];

            public DataColumn AttributeType2IdColumn => Columns["AttributeType2Id"];

            public RelativeAssociationsRow NewRelativeAssociationsRow()
            {
                return (RelativeAssociationsRow)NewRow();
            }

            public void AddRelativeAssociationsRow(RelativeAssociationsRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Rows are created as RelativeAssociationsRow here, so GetRelativeAssociationsRows
                // on F2FRow can cast them.
                return new RelativeAssociationsRow(builder);
            }
        }

        public partial class RelativeAssociationsRow : ConversionRow
        {
            internal RelativeAssociationsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FId
            {
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int AttributeTypeId
            {
                get => Get<int>("AttributeTypeId");
                set => this["AttributeTypeId"] = value;
            }

            public bool IsAttributeTypeIdNull() => IsNull("AttributeTypeId");

            public int AttributeType2Id
            {
                get => Get<int>("AttributeType2Id");
                set => this["AttributeType2Id"] = value;
            }

            public bool IsAttributeType2IdNull() => IsNull("AttributeType2Id");
        }

        /// <summary>
        /// Same layout as RelativeStart; the relation is "F2F_AbsoluteStart".
        /// </summary>
        public class AbsoluteStartDataTable : FeatureCatalog.TypedTable<AbsoluteStartRow>
        {
            internal AbsoluteStartDataTable()
                : base("AbsoluteStart")
            {
                Columns.Add("F2FId", typeof(int));
                Columns.Add("AttributeTypeId", typeof(int));
                Columns.Add("AttributeType2Id", typeof(int));
            }

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn AttributeTypeIdColumn => Columns["AttributeTypeId"];

            public DataColumn AttributeType2IdColumn => Columns["AttributeType2Id"];

            public AbsoluteStartRow NewAbsoluteStartRow()
            {
                return (AbsoluteStartRow)NewRow();
            }

            public void AddAbsoluteStartRow(AbsoluteStartRow row)
            {
                // No key and no foreign key, so this accepts any row, whatever its F2FId.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AbsoluteStartRow(builder);
            }
        }

        public partial class AbsoluteStartRow : ConversionRow
        {
            internal AbsoluteStartRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FId
            {
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int AttributeTypeId
            {
                get => Get<int>("AttributeTypeId");
                set => this["AttributeTypeId"] = value;
            }

            public bool IsAttributeTypeIdNull() => IsNull("AttributeTypeId");

            public int AttributeType2Id
            {
                get => Get<int>("AttributeType2Id");
                set => this["AttributeType2Id"] = value;
            }

            public bool IsAttributeType2IdNull() => IsNull("AttributeType2Id");
        }

        /// <summary>
        /// The last of the five locational tables; its relation is "F2F_AbsoluteEnd".
        /// </summary>
        public class AbsoluteEndDataTable : FeatureCatalog.TypedTable<AbsoluteEndRow>
        {
            internal AbsoluteEndDataTable()
                : base("AbsoluteEnd")
            {
                Columns.Add("F2FId", typeof(int));
                Columns.Add("AttributeTypeId", typeof(int));
                Columns.Add("AttributeType2Id", typeof(int));
            }

            public DataColumn F2FIdColumn => Columns["F2FId"];

            public DataColumn AttributeTypeIdColumn => Columns["AttributeTypeId"];

            public DataColumn AttributeType2IdColumn => Columns["AttributeType2Id"];

            public AbsoluteEndRow NewAbsoluteEndRow()
            {
                return (AbsoluteEndRow)NewRow();
            }

            public void AddAbsoluteEndRow(AbsoluteEndRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // As in every table here, this override is what makes the cast in
                // NewAbsoluteEndRow valid.
                return new AbsoluteEndRow(builder);
            }
        }

        public partial class AbsoluteEndRow : ConversionRow
        {
            internal AbsoluteEndRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int F2FId
            {
                // Null reads as 0; IsF2FIdNull tells an unlinked row from one under rule 0.
                get => Get<int>("F2FId");
                set => this["F2FId"] = value;
            }

            public bool IsF2FIdNull() => IsNull("F2FId");

            public int AttributeTypeId
            {
                get => Get<int>("AttributeTypeId");
                set => this["AttributeTypeId"] = value;
            }

            public bool IsAttributeTypeIdNull() => IsNull("AttributeTypeId");

            public int AttributeType2Id
            {
                get => Get<int>("AttributeType2Id");
                set => this["AttributeType2Id"] = value;
            }

            /// <summary>
            /// Tells an unset second level from id 0, which Get&lt;int&gt; reads the same way.
            /// </summary>
            public bool IsAttributeType2IdNull() => IsNull("AttributeType2Id");
        }
    }
}
