/*
 * Feeds a DevExpress banded grid that edits feature attributes. It creates bands and columns from
 * a template or from the feature types in a set. It then wraps each feature, and each
 * external-property feature the indexer returns for it, in a row object held in one row collection
 * that becomes the grid's data source. LoadFSet drives a load through MakeDataSource, which clears
 * the caches, rebuilds the external-property index, adds missing columns and then fills the rows.
 * The public callbacks (visibility, merging, sorting, editability, validation, value get/set) look
 * up the row object and the ColumnInfo stored in each column's Tag.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Cyvovo.Core.Math;
using Cyvovo.Beldalio.Core;

using Cyvovo.Novapoint.Core.Network;
using System.Drawing;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using DevExpress.XtraEditors.Controls;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    public class DataPopulator
    {
        public static readonly Color ExternalPropertiColor = Color.Aqua;

        /// <summary>
        /// Shared instance created when the type loads; its constructor prepares the predefined
        /// column definitions.
        /// </summary>
        public static DataPopulator Ins = new DataPopulator();
        /// <summary>
        /// Optional source of external-property features; while it is null, no external rows are
        /// produced and the index is never rebuilt.
        /// </summary>
        protected IExternalPropertiesIndexer m_externalPropIndexer = null;

        public virtual IExternalPropertiesIndexer ExternalPropIndexer { get { return m_externalPropIndexer; } 
            set { m_externalPropIndexer = value; } }

        /// <summary>
        /// MakeDataSource sets this before each load so that UpdateExternalPropertyIndexer rebuilds
        /// once; it is cleared only after a build finishes.
        /// </summary>
        protected bool m_rebuildExternalPropIndexer = false;
        /// <summary>
        /// InitColumn turns this on; while it is true, MakeDataSource looks up each feature's line
        /// extent and alignment.
        /// </summary>
        protected bool m_showSLRS = false;
        protected int m_beginAttrCol = -1;

        public DataPopulator()
        {
            // Prepares the predefined column infos that InitColumn and LoadAllColumnFromSet later
            // read through FindPredefined and PredefinedColInfo.
            ColumnInfo.InitPredefinedCols();
        }

        /// <summary>
        /// Drops the rows and the per-feature-type attribute cache; bands and columns already in
        /// the grid stay.
        /// </summary>
        public virtual void Clear()
        {
            m_rows.Clear();
            m_fType2aTypeId.Clear();
        }

        /// <summary>
        /// Rebuilds the external-property index from the whole set: every feature goes into a fresh
        /// data provider and is grouped by feature type id, then SetFeatureTypeIds and Build are
        /// called in that order. Does nothing unless an indexer exists and a rebuild was requested.
        /// </summary>
        protected virtual void UpdateExternalPropertyIndexer(QuadriFeatureSet fSet)
        {
            if (m_externalPropIndexer == null || !m_rebuildExternalPropIndexer) return;

            IExternalPropertiesIndexerDataProvider d = m_externalPropIndexer.CreateDataProvider();

            var idsOfFType = new Dictionary<int, List<int>>();
            // Walks the set backwards, so each id list ends up in reverse set order; e.g. A(type
            // 5), B(type 7), C(type 5) give {5: [C, A], 7: [B]}.
            for (int i = fSet.Count - 1; i >= 0; i--)
            {
                QuadriFeatureItem f = fSet.GetItem(i);
                d.AddFeature(f);
                List<int> ids;
                if (!idsOfFType.TryGetValue(f.FeatureTypeId, out ids))
                {
                    ids = new List<int>();
                    idsOfFType.Add(f.FeatureTypeId, ids);
                }
                ids.Add(f.FeatureId);
            }
            m_externalPropIndexer.SetFeatureTypeIds(idsOfFType);
            m_externalPropIndexer.Build(d);
            // Cleared only after Build returns, so an exception from Build leaves the rebuild
            // request in place.
            m_rebuildExternalPropIndexer = false;
        }

        /// <summary>
        /// External features indexed for f as of the last build, or null when no indexer is set.
        /// </summary>
        protected QuadriFeatureSet GetExternalProperties(QuadriFeatureItem f)
        {
            return m_externalPropIndexer == null ? null : m_externalPropIndexer.GetExternalFeatureProp(f);
        }

        /// <summary>
        /// Hook for subclasses to suppress column kinds; every caller in this class skips a kind
        /// that is refused here.
        /// </summary>
        protected virtual bool CanCreateColumn(ColumnInfo.TypeEnum info)
        {
            return true;
        }

        /// <summary>
        /// Creates one column bound by field name, keeps the ColumnInfo in Tag for the later
        /// callbacks, applies the cached width, numeric format and editor, and adds it to both the
        /// band and the view. Returns null and adds nothing when CanCreateColumn refuses the type.
        /// </summary>
        protected virtual BandedGridColumn CreateColumn(FeatureEditorControl featureCtrl, GridControl grid, BandedGridView view, GridBand band, ColumnInfo colInfor, bool visable = true, ColumnWidthCacheForPropertyEditFeatureControl widths = null)
        {
            if (!CanCreateColumn(colInfor.Type)) return null;

            var col = new BandedGridColumn
            {
                UnboundType = DevExpress.Data.UnboundColumnType.Bound,
                Tag = colInfor,
                FieldName = colInfor.FieldName,
                Visible = visable,
                Caption = colInfor.Caption
            };

            //make sure that pick the FeatureName 
            if (colInfor.FieldName == ColumnInfo.FeatureName.FieldName)
                col.SortMode = ColumnSortMode.Custom;

            // Every column is sortable; the feature-name column's custom order comes from
            // CustomColumnGroup.
            col.OptionsColumn.AllowSort = DefaultBoolean.True;
            col.OptionsColumn.ReadOnly = colInfor.ReadOnly;
            // The cached width is applied before the column is added; a null cache keeps the
            // default width.
            if (widths != null) widths.RestoreWidth(col);
            var valueT = colInfor.ValueType;
            switch (valueT)
            {
                // Decimal values are right-aligned with three decimals, e.g. 12.5 shows as 12.500,
                // with separators following the current culture.
                case DevExpress.Data.UnboundColumnType.Decimal:
                    {
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.DisplayFormat.FormatString = "N3";
                        col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        col.AppearanceCell.Options.UseTextOptions = true;
                    }
                    break;
            }

            // The editor is registered in the grid repository before assignment, and hyperlink
            // editors are wired to the control's link handler; a null editor leaves the grid's
            // default.
            var editor = colInfor.CreateEditor();
            if (editor != null)
            {
                grid.RepositoryItems.Add(editor);
                if(editor is RepositoryItemHyperLinkEdit hyperEdit)
                    hyperEdit.OpenLink += featureCtrl.HyperLinkItem_OpenLink;
            }
            col.ColumnEdit = editor;
            // The column goes into the view's column list as well as the band;
            // LoadAllColumnFromSet and m_rows.SetColumns read that view list.
            band.Columns.Add(col);
            view.Columns.Add(col);
            return col;
        }

        /// <summary>
        /// Builds columns from the selected template. Attribute-type entries get one band per
        /// attribute group, and other entries use their predefined column and its predefined band
        /// name. It returns early on an empty template, but only after enabling the alignment
        /// lookup.
        /// </summary>
        public virtual void InitColumn(FeatureEditorControl featureCtrl, GridControl table, QuadriModel model, ColumnWidthCacheForPropertyEditFeatureControl widths)
        {
            m_showSLRS = true;
            var template = featureCtrl.SelectedTemplate;
            if (template.Columns == null || template.Columns.Count == 0) return;

            var groups = model.Project.AttributeTypeGroups;

            // Maps attribute type id to the type and its group over all project groups; Add throws
            // if the same id is resolved in two groups.
            var aType2GroupType = new Dictionary<int, KeyValuePair<QuadriAttributeType, QuadriAttributeTypeGroup>>();
            foreach (var g in groups)
            {
                var att = g.AttributeTypes;
                // Ids the group cannot resolve are skipped.
                for (int i = att.Count - 1; i >= 0; i--)
                {
                    QuadriAttributeType a;
                    if (!g.TryGetAttributeType(att[i], out a))
                        continue;
                    aType2GroupType.Add(a.Id, new KeyValuePair<QuadriAttributeType, QuadriAttributeTypeGroup>(a, g));
                }
            }

            var baseView = table.MainView as BandedGridView;
            // These band maps live only for this call, so bands added by an earlier call are not
            // reused.
            var id2Band = new Dictionary<int, GridBand>();
            var name2Band = new Dictionary<string, GridBand>();
            foreach (var info in template.Columns)
            {
                if (!CanCreateColumn(info.Type)) continue;
                if (info.Type == ColumnInfo.TypeEnum.AttributeType)
                {
                    KeyValuePair<QuadriAttributeType, QuadriAttributeTypeGroup> attAndBand;
                    if (aType2GroupType.TryGetValue(info.Id, out attAndBand))
                    {
                        // Pset-sourced entries appear only when the template's property set holds
                        // that attribute type.
                        if (!info.FromPset || template.PsetHasAttributeType(model, info.Id))
                        {
                            if (!id2Band.TryGetValue(attAndBand.Value.ID, out GridBand band))
                            {
                                band = new GridBand
                                {
                                    Caption = attAndBand.Value.Name,
                                    ToolTip = attAndBand.Value.Description,
                                    Tag = attAndBand.Value
                                };

                                id2Band.Add(attAndBand.Value.ID, band);
                                baseView.Bands.Add(band);
                            }
                            // A fresh column info is built from the resolved attribute type rather
                            // than reusing the template entry.
                            var column = new AttributeTypeColumnInfo(attAndBand.Key, info.FromPset);
                            CreateColumn(featureCtrl, table, baseView, band, column, true, widths);
                        }
                    }
                }
                else
                {
                    // Other entries map to a shared predefined info; kinds with no predefined info
                    // or no band name are dropped.
                    var info2 = ColumnInfo.FindPredefined(info.Type);
                    if (info2 != null)
                    {
                        string bandName = ColumnInfo.FindBandNameOfPredefined(info2);
                        if (bandName != null)
                        {
                            if (!name2Band.TryGetValue(bandName, out GridBand band))
                            {
                                band = new GridBand { Caption = bandName };
                                name2Band.Add(bandName, band);
                                baseView.Bands.Add(band);
                            }
                            CreateColumn(featureCtrl, table, baseView, band, info2, true, widths);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feature type id to the attribute ids rows of that type may show;
        /// UpdateAttributeTypeCache fills it lazily and every load empties it.
        /// </summary>
        protected Dictionary<int, HashSet<int>> m_fType2aTypeId = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// Returns the cached id set for the feature's type, building it on first use. The filter
        /// only counts when the set is first built, so a later call for the same type with another
        /// filter gets the first result. A null or empty filter keeps every id; e.g. ids {1,2,3}
        /// with filter {2,9} give {2}.
        /// </summary>
        protected HashSet<int> UpdateAttributeTypeCache(QuadriFeatureItem feature, HashSet<int> onlyAttrInThisSet = null)
        {
            HashSet<int> attribues;
            int fTypeId = feature.FeatureTypeId;
            if (!m_fType2aTypeId.TryGetValue(fTypeId, out attribues))
            {
                attribues = new HashSet<int>();
                var aTypes = feature.FeatureType.AttributeTypes;
                for (int i = 0; i < aTypes.Count; i++)
                {
                    int aId = aTypes[i].Id;
                    if (onlyAttrInThisSet != null && onlyAttrInThisSet.Count != 0 && !onlyAttrInThisSet.Contains(aId)) continue;
                    attribues.Add(aId);
                }
                m_fType2aTypeId.Add(fTypeId, attribues);
            }
            return attribues;
        }

        /// <summary>
        /// Row list that LoadFSet binds as the grid data source; RowIsVisible indexes into it by
        /// position.
        /// </summary>
        protected RowInfoCollection m_rows = new RowInfoCollection();

        /// <summary>
        /// Rebuilds everything behind the grid in a fixed order: clear the caches, rebuild the
        /// external index, add missing columns, bind the rows to the view's columns, then create
        /// rows. A null set returns false and leaves the rows and cache empty.
        /// </summary>
        protected virtual bool MakeDataSource(FeatureEditorControl featureCtrl, GridControl table, QuadriFeatureSet fSet, ColumnWidthCacheForPropertyEditFeatureControl widths)
        {
            m_rows.Clear();
            m_fType2aTypeId.Clear();

            if (fSet == null) return false;

            // Forces the external index to be rebuilt for this set.
            m_rebuildExternalPropIndexer = true;

            //在加载数据之前，初始化 外部属性索引
            UpdateExternalPropertyIndexer(fSet);

            // Columns must exist before SetColumns reads the view's column list.
            LoadAllColumnFromSet(featureCtrl, fSet, table, widths);

            var baseView = table.MainView as BandedGridView;
            m_rows.SetColumns(baseView.Columns, featureCtrl);
            // One cache object is passed to every alignment lookup during this load.
            var cache = new AlignmentCache();

            var template = featureCtrl.SelectedTemplate;
            for (int i = 0; i < fSet.Count; i++)
            {
                AlignmentWraper al = null;
                QuadriLineExtentAttribute extent = null;
                var f = fSet.GetItemFromIndex(i);
                // While this is off, rows get neither an extent nor an alignment.
                if (m_showSLRS)
                {
                    extent = f.FindLineExtent();
                    if (extent != null)
                    {
                        var refLink = extent.RefLink;
                        al = AlignmentCache.GetAlignment(refLink, cache);
                    }
                }

                // The main row has no owner and is added before its external rows, so they follow
                // it in the list.
                var row = new RowInfor(f, null, UpdateAttributeTypeCache(f), al, extent);
                m_rows.Add(row);

                QuadriFeatureSet exFSet = GetExternalProperties(f);
                if (exFSet != null)
                {
                    for (int j = 0; j < exFSet.Count; j++)
                    {
                        QuadriFeatureItem item = exFSet.GetItemFromIndex(j);
                        var aIds = template.ExtendedPropertyFTypes[item.FeatureTypeId];
                        // The external feature's extent is looked up on the main row's reference
                        // link, or with null when no alignment was found.
                        extent = item.FindLineExtent(al?.RefLink);
                        // External rows point to their main row and share its alignment; their
                        // attribute ids are limited by the template's set for their feature type.
                        var externFRow = new RowInfor(item, row, UpdateAttributeTypeCache(item, aIds), al, extent);
                        m_rows.Add(externFRow);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the data and, on success, binds the rows and restores the sort through widths;
        /// for a null set the grid keeps its previous data source.
        /// </summary>
        public void LoadFSet(FeatureEditorControl featureCtrl, GridControl table, QuadriFeatureSet fSet, ColumnWidthCacheForPropertyEditFeatureControl widths)
        {
            if (MakeDataSource(featureCtrl, table, fSet, widths))
            {
                table.DataSource = m_rows;
                widths.RestoreSort(table);
            }
        }

        /// <summary>
        /// Row-visibility callback: external rows are always hidden and marked handled, while main
        /// rows defer to the filter if one is set and otherwise stay visible. An index past the
        /// list returns false with handled left false.
        /// </summary>
        public bool RowIsVisible(GridView view, int rowIndex, out bool handled)
        {
            handled = false;
            if (rowIndex >= m_rows.Count) return false;
            RowInfor row = m_rows[rowIndex];
            bool isInternal = row.ExternalData == null;

            if (!isInternal)
            {
                handled = true;
                return false;
            }
            if (m_filter != null) return m_filter.RowIsVisiable(view, rowIndex, ref handled);
            return true;
        }

        /// <summary>
        /// Checks whether two rows belong to the same main feature, swapping by reference so that
        /// f2 ends as the external row and f1 as the main row. Two main rows give false. With two
        /// external rows, f1 is replaced by its owner and the original comes back in f3. A main row
        /// and its own external row give true in either order, as do two external rows of one
        /// owner.
        /// </summary>
        protected bool IsReferToSameFeature(ref RowInfor f1, ref RowInfor f2, out RowInfor f3)
        {
            f3 = null;
            if (f2.ExternalOf == null)
            {
                if (f1.ExternalOf == null) return false;
                var temp = f1;
                f1 = f2;
                f2 = temp;
            }
            else if (f1.ExternalOf != null)
            {
                f3 = f1;
                f1 = f1.ExternalOf;
            }

            return f1.Feature.Equals(f2.ExternalOf.Feature);
        }


        /// <summary>
        /// Cell-merge callback. Feature-type cells merge when both rows' main features share a
        /// type. Otherwise cells merge only for rows of the same main feature, and then only in
        /// feature-name and non-Pset attribute columns.
        /// </summary>
        public bool CellMerge(object row1, object row2, GridColumn col)
        {
            RowInfor f1 = (RowInfor)row1;
            RowInfor f2 = (RowInfor)row2;
            ColumnInfo info = col.Tag as ColumnInfo;

            if (info.Type == ColumnInfo.TypeEnum.FeatureTypeName)
            {
                // An external row is judged by its owner's type, so it merges with its main row.
                int f1_f1Type = f1.ExternalOf != null ? f1.ExternalOf.Feature.FeatureTypeId : f1.Feature.FeatureTypeId;
                int f2_f1Type = f2.ExternalOf != null ? f2.ExternalOf.Feature.FeatureTypeId : f2.Feature.FeatureTypeId;
                return f1_f1Type == f2_f1Type;
            }

            if (IsReferToSameFeature(ref f1, ref f2, out RowInfor f3))
            {
                if (info == null) return false;
                switch (info.Type)
                {
                    case ColumnInfo.TypeEnum.AttributeType:
                        return !((AttributeTypeColumnInfo)info).IsFromPSet;
                    case ColumnInfo.TypeEnum.FeatureName:
                        return true;
                }
            }
            return false;
        }
        public bool IsHistoricalFeature(object row)
        {
            RowInfor feature = (RowInfor)row;
            // The object must be a row object, or the cast throws.
            return feature.IsHistorical;
        }


        /// <summary>
        /// Classifies who owns a cell. If the row's own feature owns the column, attribute columns
        /// report Pset or plain ownership and other columns report external or plain ownership by
        /// row kind. If only an external row's owner owns it, the cell counts as the main
        /// feature's; otherwise it belongs to no feature.
        /// </summary>
        public OnwerCellType GetOnwerCellType(object row, GridColumn col)
        {
            ColumnInfo info = col.Tag as ColumnInfo;
            RowInfor rowInfo = (RowInfor)row;

            if (rowInfo.IsColBelongToThis(info))//非RefLink列
            {
                var atCol = info as AttributeTypeColumnInfo;
                if (atCol != null)
                    return atCol.IsFromPSet ? OnwerCellType.CellBelongToFeatureUsingPset : OnwerCellType.CellBelongToFeatue;
                else if (rowInfo.ExternalOf != null)//外部属性
                    return OnwerCellType.CellBelongToExternalFeature;
                return OnwerCellType.CellBelongToFeatue;
            }
            else if (rowInfo.ExternalOf != null && rowInfo.ExternalOf.IsColBelongToThis(info))
                return OnwerCellType.CellBelongToFeatue;
            return OnwerCellType.CellBelongToNoFeature;
        }

        public bool CanEditColumn(GridColumn col)
        {
            // Column-level check from the ColumnInfo's ReadOnly flag only; per-cell rules are in
            // CanEditCell.
            ColumnInfo info = col.Tag as ColumnInfo;
            return !info.ReadOnly;
        }

        //计算一个cell编辑属性的时候，还需要根据Template中的Extent属性进行进一步的判定
        public bool CanEditCell(object row, GridColumn col, Template template)
        {
            // Editable when the row or its owner can set the column; a main row may also edit a
            // Pset column defined by one of the template's extended-property feature types, which
            // the nonzero type id signals.
            RowInfor rowInfo = (RowInfor)row;
            ColumnInfo info = col.Tag as ColumnInfo;
            if (rowInfo.CanSetValue(info) || (rowInfo.ExternalOf != null && rowInfo.ExternalOf.CanSetValue(info)))
                return true;
            else if (rowInfo.ExternalOf == null)
            {
                int fTypeId = FindExtentedFeatureTypeForColumn(col, template, rowInfo.Feature.Model);
                return fTypeId != 0;
            }
            return false;
        }

        public void InitEditor(object row, GridColumn col, BaseEdit activeEditor, FeatureEditorControl featureEditor)
        {
            RowInfor rowInfo = (RowInfor)row;
            ColumnInfo info = col.Tag as ColumnInfo;
            // Editor setup is delegated to the column's ColumnInfo, together with this populator
            // and the selected template.
            info.InitEditor(rowInfo, activeEditor, this, col, featureEditor.SelectedTemplate);
        }

        /// <summary>
        /// Adds the columns a set needs without duplicating existing ones. It first indexes current
        /// bands by group id or caption and current columns by indexing id or by type. It then adds
        /// missing predefined columns, then Pset columns for the template's extended-property
        /// types, then attribute columns for each feature type in the set.
        /// </summary>
        public void LoadAllColumnFromSet(FeatureEditorControl featureCtrl, QuadriFeatureSet fSet, GridControl table, ColumnWidthCacheForPropertyEditFeatureControl widths)
        {
            var id2Band = new Dictionary<int, GridBand>();
            var name2Band = new Dictionary<string, GridBand>();
            var indexedCols = new Dictionary<string, BandedGridColumn>();
            var mandatoryCols = new Dictionary<ColumnInfo.TypeEnum, BandedGridColumn>();
            var baseView = table.MainView as BandedGridView;
            foreach (GridBand band in baseView.Bands)
            {
                var attributeGroup = band.Tag as QuadriAttributeTypeGroup;
                // Group-tagged bands are indexed by group id, and Add throws if two carry the same
                // id; caption-indexed bands simply overwrite.
                if (attributeGroup != null)
                    id2Band.Add(attributeGroup.ID, band);
                else
                    name2Band[band.Caption] = band;
            }

            foreach (BandedGridColumn col in baseView.Columns)
            {
                var info = col.Tag as ColumnInfo;
                if (info.Type == ColumnInfo.TypeEnum.AttributeType)
                    indexedCols.Add(((AttributeTypeColumnInfo)info).IndexingId, col);
                else
                    mandatoryCols.Add(info.Type, col);
            }

            // New bands and columns are visible only when the view had no columns yet; on later
            // loads they are added hidden.
            bool visible = baseView.Columns.Count == 0;//如果是第一次添加Column,必须显示
            foreach (var pair in ColumnInfo.PredefinedColInfo)
            {
                GridBand band;
                bool addBand = false;
                // A missing predefined band is created but added to the view only if at least one
                // of its columns was created.
                if (!name2Band.TryGetValue(pair.Key, out band))
                {
                    band = new GridBand() { Caption = pair.Key, Visible = visible };
                    addBand = true;
                }

                foreach (var info in pair.Value)
                {
                    if (!mandatoryCols.ContainsKey(info.Type) && CanCreateColumn(info.Type))
                    {
                        CreateColumn(featureCtrl, table, baseView, band, info, visible, widths);
                    }
                }
                if (addBand && band.Columns.Count > 0)
                    baseView.Bands.Add(band);
            }

            var extendFTypeIds = featureCtrl.SelectedTemplate.ExtendedPropertyFTypes;
            var projFTypes = fSet.Project.FeatureTypes;
            // Extended-property types missing from the project are skipped; their columns are
            // marked Pset and limited to the template's attribute id set.
            foreach (var pair in extendFTypeIds)
            {
                if (projFTypes.TryGetValue(pair.Key, out QuadriFeatureTypeItem fType))
                    LoadAttributeTypes(fType.AttributeTypes, visible, indexedCols, id2Band, featureCtrl, table, widths, pair.Value, true);
            }

            // Seeded with the extended types so those types get no plain columns here, and each
            // other type loads once; e.g. extended {4} and set types 4, 6, 6 load only type 6.
            var features = new HashSet<int>(extendFTypeIds.Keys);
            for (int i = fSet.Count - 1; i >= 0; i--)
            {
                QuadriFeatureItem f = fSet.GetItemFromIndex(i);
                if (!features.Add(f.FeatureTypeId)) continue;
                QuadriFeatureTypeItem fType = f.FeatureType;
                QuadriAttributeTypeSet aTypes = fType.AttributeTypes;
                LoadAttributeTypes(aTypes, visible, indexedCols, id2Band, featureCtrl, table, widths);
            }
        }

        /// <summary>
        /// Creates a column per eligible attribute type unless its indexing id (attribute id plus
        /// Pset flag) already has one, so one attribute can appear as both a plain and a Pset
        /// column. Group bands are created on demand and registered in the caller's band map.
        /// </summary>
        private void LoadAttributeTypes(QuadriAttributeTypeSet atSet, bool visible, Dictionary<string, BandedGridColumn> indexedCols, Dictionary<int, GridBand> indexedBands, FeatureEditorControl featureCtrl, GridControl table, ColumnWidthCacheForPropertyEditFeatureControl widths, HashSet<int> loadOnlyAttrInThisSet = null, bool fromPset = false)
        {
            var template = featureCtrl.SelectedTemplate;

            BandedGridView baseView = table.MainView as BandedGridView;
            //在属性对象里面都是Attribute
            for (int i = atSet.Count - 1; i >= 0; i--)
            {
                QuadriAttributeType at = atSet[i];
                if (!FeatureEditorSettings.IsAtypeIncludedByValueType(at) || string.IsNullOrEmpty(at.Name)|| at.Name[0] == '-') continue;//忽略无名和不被支持的其他type的属性
                if (loadOnlyAttrInThisSet != null && loadOnlyAttrInThisSet.Count > 0 && !loadOnlyAttrInThisSet.Contains(at.Id)) continue;//忽略其他特性无关的非继承属性

                BandedGridColumn column;
                string indexedId = AttributeTypeColumnInfo.GenerateIndexingId(at.Id, fromPset);

                if (!indexedCols.TryGetValue(indexedId, out column))
                {
                    QuadriAttributeTypeGroup atGroup = at.AttributeTypeGroup;
                    GridBand band;
                    if (!indexedBands.TryGetValue(atGroup.ID, out band))
                    {
                        band = new GridBand() { Caption = atGroup.Name, Tag = atGroup, Visible = visible };
                        indexedBands.Add(atGroup.ID, band);
                        baseView.Bands.Add(band);
                    }
                    var info = new AttributeTypeColumnInfo(at, fromPset);
                    column = CreateColumn(featureCtrl, table, baseView, band, info, visible, widths);
                    if (column != null)
                    {
                        column.ToolTip = at.Description;
                    }
                    // Registered even when CreateColumn returned null, so a refused attribute is
                    // not tried again in this pass.
                    indexedCols.Add(indexedId, column);
                }
            }
        }

        public string Validate(object row, GridColumn col, object value)
        {
            RowInfor rowInfo = (RowInfor)row;
            ColumnInfo info = col.Tag as ColumnInfo;
            // The ColumnInfo's validation result is passed back to the grid unchanged.
            return info.Validate(rowInfo, value);
        }

        /// <summary>
        /// Collects the main features of the selected rows, mapping external rows to their owner
        /// and adding members of each row's RowInGroup, deduplicated by feature id. With nothing
        /// collected it returns null, not an empty list.
        /// </summary>
        public List<QuadriFeatureItem> GetSelectedFeatures(GridView view)
        {
            int[] selectedRowHandles = view.GetSelectedRows();
            List<QuadriFeatureItem> selectedFeatureIds = null;
            var nameContainter = new HashSet<int>();
            foreach (var rowH in selectedRowHandles)
            {
                var row = view.GetRow(rowH) as RowInfor;
                if (row.ExternalOf != null)//只有在项目中创建的才有可能可以修改属性
                    row = row.ExternalOf;

                if (nameContainter.Add(row.Feature.FeatureId))
                {
                    if (selectedFeatureIds == null) selectedFeatureIds = new List<QuadriFeatureItem>();
                    selectedFeatureIds.Add(row.Feature);
                    if (row.RowInGroup != null)
                    {
                        foreach (var subRow in row.RowInGroup)
                        {
                            var rowT = subRow.ExternalOf != null ? subRow.ExternalOf : subRow;
                            //只有在项目中创建的才有可能可以修改属性
                            if (nameContainter.Add(subRow.Feature.FeatureId))
                                selectedFeatureIds.Add(rowT.Feature);
                        }
                    }
                }
            }
            return selectedFeatureIds;
        }

        public QuadriFeatureItem GetConcreteFeature(object row)
        {
            // Maps a row to its main feature; a null row gives null.
            if (row == null) return null;
            RowInfor r = row as RowInfor;
            if (r.ExternalOf != null)
                r = r.ExternalOf;
            return r.Feature;
        }

        public QuadriFeatureItem GetExtendedPropertyFeature(object row)
        {
            // Only external rows yield their own feature; main rows give null.
            RowInfor f = row as RowInfor;
            return f.ExternalOf != null ? f.Feature : null;
        }

        /// <summary>
        /// Like GetSelectedFeatures, but keeps only external rows and the external members of their
        /// groups, deduplicated by feature id; returns null when none qualify.
        /// </summary>
        public List<QuadriFeatureItem> GetExtendedPropertyFeatures(GridView view)
        {
            int[] selectedRowHandles = view.GetSelectedRows();
            List<QuadriFeatureItem> selectedFeatureIds = null;
            var nameContainter = new HashSet<int>();
            foreach (var rowH in selectedRowHandles)
            {
                var row = view.GetRow(rowH) as RowInfor;
                if (row.ExternalOf == null)
                {
                    continue;
                }
                //只有在项目中创建的才有可能可以修改属性

                if (nameContainter.Add(row.Feature.FeatureId))
                {
                    if (selectedFeatureIds == null) selectedFeatureIds = new List<QuadriFeatureItem>();
                    selectedFeatureIds.Add(row.Feature);
                    if (row.RowInGroup != null)
                    {
                        foreach (var subRow in row.RowInGroup)
                        {
                            //只有在项目中创建的才有可能可以修改属性
                            if (subRow.ExternalOf != null && nameContainter.Add(subRow.Feature.FeatureId))
                                selectedFeatureIds.Add(subRow.Feature);
                        }
                    }
                }
            }
            return selectedFeatureIds;
        }

        public AlignmentWraper GetAlignment(object row)
        {
            RowInfor feature = row as RowInfor;
            // Alignment resolved when the row was created; it is null when the lookup was off or
            // no extent was found.
            return feature.Alignment;
        }


        public bool IsStationPositionColumn(GridColumn col)
        {
            // True only for the start and end station columns; a null column or a Tag that is not
            // a ColumnInfo gives false.
            ColumnInfo info = col?.Tag as ColumnInfo;
            return info != null &&
                   (info.Type == ColumnInfo.TypeEnum.SLRS_StartStation ||
                    info.Type == ColumnInfo.TypeEnum.SLRS_EndStation);
        }

        public virtual void RefreshData(FeatureEditorControl featureCtrl, GridControl table)
        {
            // Row values are refreshed before the view is asked to redraw.
            m_rows.RefreshData();
            table.MainView.RefreshData();
        }

        /// <summary>
        /// Filter that RowIsVisible consults for main rows, built from grid criteria by
        /// SectionFilter.Create.
        /// </summary>
        protected IRowFilter m_filter = null;
        public void SetFilter(CriteriaOperator criteria)
        {
            if (criteria == null)
                m_filter = null;
            m_filter = SectionFilter.Create(criteria);
        }

        public int FindExtentedFeatureTypeForColumn(GridColumn col, Template template, object row)
        {
            // Takes the model from the row's feature and defers to the model-based overload.
            return FindExtentedFeatureTypeForColumn(col, template, ((RowInfor)row).Feature.Model);
        }

        /// <summary>
        /// Inserts a row at runtime, optionally as an external row of an existing row, taking over
        /// that row's alignment and resolving the extent on its reference link. Attribute ids come
        /// straight from the feature type, bypassing the per-type cache.
        /// </summary>
        public RowInfor AddRow(QuadriFeatureItem feature, object externalOfRow)
        {
            RowInfor row = externalOfRow as RowInfor;
            var atSet = feature.Attributes;
            var rinfo = new RowInfor(feature, row, feature.FeatureType.AttributeTypes.ToIdList(), row?.Alignment, feature.FindLineExtent(row?.Alignment?.RefLink));
            m_rows.InsertRow(rinfo);
            return rinfo;
        }


        /// <summary>
        /// Returns the first extended-property feature type, in the template map's enumeration
        /// order, whose attribute types include the column's Pset attribute. Returns 0 when none
        /// matches, for non-Pset columns, for null arguments and for an empty map.
        /// </summary>
        public virtual int FindExtentedFeatureTypeForColumn(GridColumn col, Template template, QuadriModel model)
        {
            if (model != null && col != null && template != null && template.ExtendedPropertyFTypes.Count > 0)
            {
                var info = col.Tag as AttributeTypeColumnInfo;
                if (info != null && info.IsFromPSet)
                {

                    var modelFTypes = model.Project.FeatureTypes;
                    var modelAType = info.AttrType;

                    foreach (var pair in template.ExtendedPropertyFTypes)
                    {
                        if (modelFTypes.TryGetValue(pair.Key, out QuadriFeatureTypeItem fType))
                        {
                            var ats = fType.AttributeTypes;
                            if (ats.Find(modelAType.Id) != null)
                                return pair.Key;
                        }
                    }
                }

            }
            return 0;
        }

        /// <summary>
        /// Custom sort for the feature-name column. Rows with the same ConcreteFeature object
        /// compare equal, so they stay together. Other rows compare by displayed value with the
        /// feature id appended, using the default string comparer; e.g. "Pipe" with ids 12 and 3
        /// gives "Pipe12" before "Pipe3".
        /// </summary>
        public void CustomColumnGroup(FeatureEditorControl featureControl, CustomColumnSortEventArgs e)
        {
            if (e.Column.FieldName == ColumnInfo.FeatureName.FieldName)
            {
                var r1 = (RowInfor)e.RowObject1;
                var r2 = (RowInfor)e.RowObject2;

                QuadriFeatureItem f1 = r1.ConcreteFeature;
                QuadriFeatureItem f2 = r2.ConcreteFeature;

                if (f1 == f2)
                    e.Result = 0;
                else
                {
                    var v1 = e.Value1.ToString() + f1.FeatureId.ToString();
                    var v2 = e.Value2.ToString() + f2.FeatureId.ToString();
                    e.Result = Comparer<string>.Default.Compare(v1, v2);
                }
                // Marking the event handled makes the grid use this result instead of its own
                // comparison.
                e.Handled = true;
            }
        }

        public bool SetAttribute(object row, GridColumn valCol, object value)
        {
            // Writes through the row object; other objects are refused with false.
            if (row is RowInfor rInfor)
                return rInfor.TrySetMember(valCol, value);
            return false;
        }

        public object GetAttribute(object row, GridColumn valCol)
        {
            // Null is returned both for a missing member and for an object that is not a row.
            if (row is RowInfor rInfor && rInfor.TryGetMember(valCol, out var xValue))
                return xValue;
            return null;
        }

        public QuadriAttributeType GetAttributeType(GridColumn col)
        {
            var info = col?.Tag as AttributeTypeColumnInfo;
            return info == null ? null : info.AttrType;
        }

        /// <summary>
        /// Read-only features are never editable; server features are editable only when the
        /// project lists their id as open for correction; all others are editable.
        /// </summary>
        public bool CanEdit(object row)
        {
            RowInfor r = row as RowInfor;
            if (r.Feature.ReadOnly)//只读的对象总是不能改
                return false;

            if (r.FromServer)
                return r.Feature.Project.FeatureIDsOpenForCorrection != null && r.Feature.Project.FeatureIDsOpenForCorrection.Contains(r.Feature.FeatureId);

            return true;
        }

        public int GetNumberOfModifiableRow(GridView view, bool fromSelection)
        {
            int count = 0;
            // Counts visited rows that pass the same rule as CanEdit; objects that are not rows,
            // and read-only features, are skipped.
            DevExUtil.TraverseRow(view, (row, rowHandle) =>
            {
                if (!(row is RowInfor r && !r.Feature.ReadOnly))
                    return true;

                if (r.FromServer && (r.Feature.Project.FeatureIDsOpenForCorrection == null || !r.Feature.Project.FeatureIDsOpenForCorrection.Contains(r.Feature.FeatureId)))
                    return true;

                count += 1;
                return true;
            }, fromSelection);
            return count;
        }
    }
}
