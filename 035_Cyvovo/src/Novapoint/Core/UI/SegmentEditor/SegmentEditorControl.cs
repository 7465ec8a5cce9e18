/*
 * A Windows Forms control that lists network reference links and the features located on them in a
 * grid, one row per segment, below two header rows. It can load from the current selection or a
 * given object list, from a route result, from a net element set assigned to NetElements, or from
 * a "mother" feature whose list-of-association attribute holds child features. Most load paths
 * reset mother-mode state and clear the grid first. They then compute segment information plus the
 * feature types involved and pass both to UpdateGrid, which sorts the types and rebuilds the
 * columns. Column index fields start at -1 and are filled when columns are built. Several methods
 * force the settings' DefaultFeatureInclude to true and restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Error;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using IGUI = Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.Network;
    using Cyvovo.Novapoint.Core.UI.Grid;
    using QElement = Cyvovo.Novapoint.Core.QuadriBaseObjectSet;


    public partial class SegmentEditorControl : UserControl
    {
        public event FeatureCreatedHandler FeatureCreated;
        public event NeedUpdateStatusHandler NeedUpdateStatus;
        /// <summary>
        /// Rows before this index are header rows and data rows start here. Features starts its
        /// scan at this index, and AppendRouteInMotherMode uses rows 0 and 1 as templates and
        /// subtracts 2 to get a data row index.
        /// </summary>
        public const int NumHeaderRow = 2;
        /// <summary>
        /// Standard .NET numeric format with three decimals: 1234.5 is shown as "1,234.500" under
        /// an English culture.
        /// </summary>
        public const string LengthFormat = "N3";
        protected Font m_historicalFont = null;
        /// <summary>
        /// Background colour handed to MergeCell whenever a run of cells in one column is merged.
        /// </summary>
        protected readonly Color m_mergedColor = Color.LightGreen;
        private DataGridViewEx m_grid;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip m_toolBar;
        private ToolStripButton m_btnToolAutoNumber;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton m_btnApply;
        private ContextMenuStrip m_mnuCellDrag;
        private ToolStripMenuItem m_mniAddOneFeaturePerLinkSequence;
        private ToolStripMenuItem m_mniAddOneFeaturePerLink;
        private ToolStripMenuItem m_mniMakeOnlyOneFeatureForAllRows;
        private ContextMenuStrip m_mnuGridContext;
        private ToolStripMenuItem mergeSelectedFeaturesToolStripMenuItem;
        private ToolStripMenuItem linksLengthSummaryToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem m_mnuCopyLocationalAttr;
        private ToolStripMenuItem m_mnuPaste;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem m_mniCopyValue;
        private ToolStripMenuItem overrideExitingsValuesToolStripMenuItem;
        private ToolStripMenuItem ingnoreCellWithValueToolStripMenuItem;
        private ToolStripMenuItem hideToolStripMenuItem;
        private ToolStripMenuItem unhideToolStripMenuItem;
        private ToolStripMenuItem m_mntPointExtent;
        private ToolStripMenuItem jumpToStartOfLinkToolStripMenuItem;
        private ToolStripMenuItem jumpToEndOfLinkToolStripMenuItem;
        private ToolStripMenuItem m_mniResetLinksLengthByItsGeometrysLeng;
        private ToolStripMenuItem m_mniGoToLocation;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem removeAllToolStripMenuItem;
        private ToolStripMenuItem mergeToolStripMenuItem;
        private ToolStripMenuItem overrideToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem m_mniRemoveAllFeaturesLocationalAttrs;
        private ToolStripMenuItem m_mniRemoveSelectedLocationalAttrs;
        private ToolStripMenuItem removeNotSelectedRowsToolStripMenuItem;
        private ToolStripMenuItem m_mniturnLocationalDirection;
        private ToolStripMenuItem m_mniSplitRow;
        
        /// <summary>
        /// Net elements currently shown in the grid. Clear sets this to null, and
        /// AppendRouteInMotherMode creates it on demand before adding each appended link.
        /// </summary>
        protected QuadriNetElementSet m_objects = null;
        protected QuadriNetElementSet m_saveObjs = null;
        protected SegmentationMode m_mode = SegmentationMode.LocationalAttributeAndLink;
        /// <summary>
        /// Cleared both by ResetMotherMode and by Clear, so its entries never outlive the grid
        /// content they were made for.
        /// </summary>
        protected Dictionary<ulong, CellController> m_featureAttr2Controller = new Dictionary<ulong, CellController>();
        /// <summary>
        /// This set and the list below are emptied at the start of every LoadFromSelection call,
        /// even when that call returns early.
        /// </summary>
        protected HashSet<int> m_featureOpenForEdit = new HashSet<int>();
        protected List<Tuple<int, int>> m_linkOpenForEdit = new List<Tuple<int, int>>();
        protected AlignmentCache m_alignCache = new AlignmentCache();
        /// <summary>
        /// Each of these column indexes is -1 while the column is absent. Merge code checks for
        /// &gt;= 0 before touching a column, and Reset puts every index back to -1.
        /// </summary>
        protected int m_linkSeqColIndex = -1;
        protected int m_linkColIndex = -1;
        protected int m_linkFromColIndex = -1;
        protected int m_linkToColIndex = -1;
        protected int m_linkLColIndex = -1;
        protected int m_linkLaneColIndex = -1;
        protected int m_linkMeasureMethodColIndex = -1;
        protected int m_linkMeasureDateColIndex = -1;
        protected int m_linkStartDateColIndex = -1;
        protected int m_linkEndDateColIndex = -1;
        /// <summary>
        /// Null when there are no reference link part attribute columns. Otherwise every index in
        /// it is merged over the rows of one link part.
        /// </summary>
        protected int[] m_refLinkPartAttrIndexies = null;
        protected int m_slrsColIndex = -1;
        /// <summary>
        /// Clear saves the widths of columns up to m_maxLinkCol + 1 before removing them, so this
        /// value must still describe the old layout when Clear runs.
        /// </summary>
        protected int m_maxLinkCol = 0;
        protected EditorSettings m_settings = new EditorSettings();
        protected bool m_objectSelectedByThisControl = false;
        /// <summary>
        /// Raised for the duration of Clear and lowered in its finally block, so it is restored
        /// even if clearing throws.
        /// </summary>
        protected bool m_disbaleSelectedEventHandler = false;
        protected bool m_applyAfterEdit = true;
        /// <summary>
        /// While this is true, LoadFromSelection returns without loading anything.
        /// </summary>
        protected bool m_objModifiedByThisControl = false;
        bool m_userApplyEdit = false;
        /// <summary>
        /// Mother-mode state: the mother feature, its list attribute and that attribute's type.
        /// ResetMotherMode sets all of them, together with m_route, back to null.
        /// </summary>
        protected QuadriFeatureItem m_motherFeature = null;
        protected QuadriListAttribute m_motherAssocList = null;
        protected QuadriAttributeType m_motherAssocListType = null;
        protected CreateRouteOnNetworkInteractionResult m_route = null;
        protected Dictionary<Color, Object> m_usedColor = new Dictionary<Color, object>();
        protected Dictionary<int, Color> m_featureColor = new Dictionary<int, Color>();
        ColumnWidthCache m_widthCache = new ColumnWidthCache();
        bool m_isFeatureCorrectionMode = false;
        bool m_isLockMode = false;
        /// <summary>
        /// Re-entrance guard for CancelEdit and CommitEdit, which feed a key to the grid whose
        /// handling could call back into them.
        /// </summary>
        bool m_isInEndingEditProcess = false;
        bool m_doesNotMergeCellOverLinkSeq = true;
        HashSet<int> m_doesnotMergeRowIndexs = new HashSet<int>(); // row index is in current grid which include the header
        bool m_showObjectStateIcon = true;
        KeyValuePair<int, int> m_laneCellEditing;
        private int m_ReferenceFeatureTypeId = 532;
        private System.ComponentModel.IContainer components = null;

        public SegmentEditorControl()
        {
            InitializeComponent();

            // InitializeComponent must run first because it creates the menu item; the icon is
            // looked up by action name at 14-pixel size.
            m_mniGoToLocation.Image = UtilFunc.GetActionIcon("Cyvovo.Core.UI.Navigation.ZoomToSelection:ExplorerContextMenu", IconSize.IconSize14pix);
        }

        public void HideToolBar()
        {
            m_toolBar.Visible = false;
        }        

        public void LoadFromSelection(bool append, IEnumerable<IObjectBase> objs = null, bool includeRefLinkFromFeature = false)
        {
            // The edit-tracking collections are emptied before the early-return check below, so a
            // blocked reload still forgets what was open for edit.
            m_featureOpenForEdit.Clear();
            m_linkOpenForEdit.Clear();

            if (m_objModifiedByThisControl) return;
            // With no explicit objects, the control loads whatever the global selection currently
            // holds.
            if (objs == null)
            {
                var sel = SelectManager.Instance.CurrentSelection;
                objs = sel.AllObjectItems;
            }
            QuadriNetElementSet newElems = null;
            // Net element ids already collected. They stop a link reached several ways from being
            // added twice, and in append mode they also feed the instance query.
            HashSet<int> AddedNeIds = new HashSet<int>();

            foreach (var o in objs)
            {
                // A reference link part is resolved to its parent link. Selecting link 7 together
                // with a part of link 7 therefore yields a single element with id 7.
                var refLink = o as QuadriRefLink;
                if (refLink == null)
                {
                    var refLinkPart = o as QuadriRefLinkPart;
                    refLink = refLinkPart?.RefLink;
                }
                if (refLink != null)
                {
                    if (newElems == null) newElems = refLink.Project.GetEmptyNetElementSet();
                    if (!AddedNeIds.Contains(refLink.NetElementId))
                    {
                        newElems.AddItem(refLink);
                        AddedNeIds.Add(refLink.NetElementId);
                    }
                }
                else if(includeRefLinkFromFeature)
                {
                    // Only in this mode does a selected feature contribute its connected net
                    // elements, and of those only the reference links are kept.
                    var f = o as QuadriFeatureItem;
                    if(f != null)
                    {
                        var links = f.GetConnectedNetElements();
                        for(int i = 0; i < links.Count; i++)
                        {
                            refLink = links.GetItem(i) as QuadriRefLink;
                            if (refLink != null)
                            {
                                if (newElems == null) newElems = refLink.Project.GetEmptyNetElementSet();
                                if (!AddedNeIds.Contains(refLink.NetElementId))
                                {
                                    newElems.AddItem(refLink);
                                    AddedNeIds.Add(refLink.NetElementId);
                                }
                            }
                        }
                    }                    
                }
            }
            // When appending, the collected ids become an instance query wrapped in a route, and
            // LoadFromRoute then extends the existing route. Otherwise assigning NetElements
            // replaces the grid, and a null set just leaves it cleared.
            if (append && newElems != null && newElems.Count > 0)
            {
               var q = QuadriNetElementQuery.CreateInstanceQuery(newElems.Model.ModelId, AddedNeIds);
               var route = new CreateRouteOnNetworkInteractionResult(q);
               LoadFromRoute(newElems.Model, route, true);
            }
            else
            {
                NetElements = newElems;
            }

            // Rows are highlighted for the selected objects only when features were allowed to
            // contribute links.
            if(includeRefLinkFromFeature) MarkSelectedObjectInGrid(true);
        }

        public void Reset()
        {
            // Clear runs before the column indexes are reset, so the column width cache is saved
            // against the old layout.
            Clear();
            ResetMotherMode();
            m_usedColor.Clear();
            m_featureColor.Clear();
            m_linkSeqColIndex = -1;
            m_linkColIndex = -1;
            m_linkFromColIndex = -1;
            m_linkToColIndex = -1;
            m_linkLColIndex = -1;
            m_linkLaneColIndex = -1;
            m_linkMeasureMethodColIndex = -1;
            m_linkMeasureDateColIndex = -1;
            m_linkEndDateColIndex = -1;
            m_linkStartDateColIndex = -1;
            m_refLinkPartAttrIndexies = null;
            m_slrsColIndex = -1;
            m_maxLinkCol = 0;
        }

        private void ResetMotherMode()
        {
            m_featureAttr2Controller.Clear();
            m_motherFeature = null;
            m_motherAssocList = null;
            m_motherAssocListType = null;
            m_route = null;
            // Passing null also resets the selection-related state kept by the control.
            ResetWhenSelectionChanged(null);
        }

        /// <summary>
        /// determine if a type could be the mother feature.
        /// To be only mother attribute type, this attribute type must statisfy:
        /// + be a list type
        /// + the first sub atype is an association (reference) type.
        /// + the associated feature type has a linear locational attribute type
        /// + the associated feature type is not abstract and is included in the settings
        /// + if childFeatureTypeId is given, the associated feature type has that id
        /// </summary>
        public bool IsMotherAssocType(QuadriAttributeType aType, int childFeatureTypeId = 0)
        {
            if (aType.ValueType != QuadriAttributeValueType.List) return false;

            // Only the first sub attribute type of the list is examined; it must be a reference to
            // a feature type.
            QuadriAttributeType subAtype = aType.SubAttributeTypes[0];
            if (subAtype.ValueType != QuadriAttributeValueType.Reference) return false;

            QuadriFeatureTypeItem fType = subAtype.AssociatedFeatureType;
            // A childFeatureTypeId of 0 accepts any associated feature type; a non-zero id must
            // match exactly.
            if (!fType.IsAbstract && m_settings.IsIncluded(fType) && (childFeatureTypeId == 0 || childFeatureTypeId == fType.FeatureTypeId))
            {
                int numLoca = fType.LocationalAttributeTypes.Count;
                if (numLoca == 0) return false;
                bool linearLoca = false;
                // The loop stops at the first linear locational type. With a point type followed
                // by a segment type, it ends on the second pass with true.
                for (int i = 0; i < numLoca && !linearLoca; i++)
                {
                    QuadriLocationalAttributeType loca = fType.LocationalAttributeTypes[i];
                    // For a Multiple extent, the kind is judged from its first sub locational
                    // type.
                    if (loca.ExtentType == QuadriExtentType.Multiple) loca = loca.SubLocationalAttributeTypes[0];
                    linearLoca = loca.ExtentType == QuadriExtentType.Line || loca.ExtentType == QuadriExtentType.Segment;
                }
                return linearLoca;
            }
            else return false;
        }

        public List<QuadriAttributeType> GetAllMotherAssocListType()
        {
            // Returns null, not an empty list, when no mother feature is loaded.
            if (m_motherFeature == null) return null;
            return GetAllMotherAssocListType(m_motherFeature);
        }

        public List<QuadriAttributeType> GetAllMotherAssocListType(QuadriFeatureItem motherFeature)
        {
            // DefaultFeatureInclude is forced to true while the types are tested and restored in
            // finally, even if a test throws.
            bool saveIncludeRes = m_settings.DefaultFeatureInclude;
            m_settings.DefaultFeatureInclude = true;
            try
            {
                QuadriFeatureTypeItem fType = motherFeature.FeatureType;
                QuadriAttributeTypeSet atypes = fType.AttributeTypes;
                int numAtypes = atypes.Count;
                List<QuadriAttributeType> motherATypes = new List<QuadriAttributeType>();
                for (int i = 0; i < numAtypes; i++)
                {
                    QuadriAttributeType aType = atypes[i];
                    if (IsMotherAssocType(aType)) motherATypes.Add(aType);
                }
                return motherATypes;
            }
            finally { m_settings.DefaultFeatureInclude = saveIncludeRes; }
        }

        /// <summary>
        /// Uses the same test as GetAllMotherAssocListType but stops at the first qualifying
        /// attribute type.
        /// </summary>
        public bool CanBeMotherFeature(QuadriFeatureItem motherFeature)
        {
            bool saveIncludeRes = m_settings.DefaultFeatureInclude;
            m_settings.DefaultFeatureInclude = true;
            try
            {
                QuadriFeatureTypeItem fType = motherFeature.FeatureType;
                QuadriAttributeTypeSet atypes = fType.AttributeTypes;
                int numAtypes = atypes.Count;
                for (int i = 0; i < numAtypes; i++)
                {
                    QuadriAttributeType aType = atypes[i];
                    if (IsMotherAssocType(aType)) return true;
                }
                return false;
            }
            finally { m_settings.DefaultFeatureInclude = saveIncludeRes; }
        }

        public bool LoadFromMotherFeature(QuadriFeatureItem feature, QuadriAttributeType listOfAssocAttrType)
        {
            // Mother state and grid are cleared before the search, so the control is left empty if
            // no branch below loads anything.
            ResetMotherMode();
            Clear();

            bool saveIncludeRes = m_settings.DefaultFeatureInclude;
            m_settings.DefaultFeatureInclude = true;
            try
            {
                QuadriAttributeSet motherAttrs = feature.Attributes;
                int numAttrs = motherAttrs.Count;

                // First pass: list attributes that actually exist on the feature. The first one
                // that qualifies and, if listOfAssocAttrType is given, has the same type id,
                // becomes the mother list.
                for (int idx = 0; idx < numAttrs; ++idx)
                {
                    QuadriListAttribute atr = motherAttrs.GetAttributeAt(idx) as QuadriListAttribute;
                    if (atr == null) continue;
                    QuadriAttributeType atype = atr.AttributeType;
                    if (listOfAssocAttrType != null)
                    {
                        if (listOfAssocAttrType.Id != atype.Id) continue;
                    }
                    if (!IsMotherAssocType(atype)) continue;

                    // list of assoc with multiple childs, only need the atype(in this case, its value could be NULL, we need grob assocattr type from atype)
                    m_motherAssocList = atr;
                    m_motherAssocListType = atype;

                    m_motherFeature = feature;

                    var fTypes = new List<QuadriFeatureTypeItem>();
                    List<SegmentInfor> segments = ComputeSegments(m_motherFeature, atr, fTypes); // atr.SubAttributes could regenerated
                    // No feature types came out of the segments, so the list holds no value. The
                    // grid is then built for the associated feature type alone, with no segment
                    // rows.
                    if(fTypes.Count == 0)
                    {
                        // the atr value is null => we must create new row with assoc = new feauture type
                        fTypes.Add(atype.SubAttributeTypes[0].AssociatedFeatureType);
                        UpdateGrid(null, fTypes);
                    }
                    else UpdateGrid(segments, fTypes);

                    return true;
                }

                // Second pass, used when no list attribute qualified: the feature type's attribute
                // types are searched instead, unless the settings exclude this feature type from
                // association mode.
                QuadriFeatureTypeItem fType = feature.FeatureType;
                QuadriAttributeTypeSet atypes = fType.AttributeTypes;
                numAttrs = atypes.Count;

                if (!m_settings.FeatureNotInAssociationMode.Contains(fType.FeatureTypeId))
                {
                    for (int i = 0; i < numAttrs; i++)
                    {
                        QuadriAttributeType atype = atypes[i];
                        if (listOfAssocAttrType != null)
                        {
                            if (listOfAssocAttrType.Id != atype.Id) continue;
                        }
                        if (!IsMotherAssocType(atype)) continue;

                        QuadriFeatureTypeItem assocFType = atype.SubAttributeTypes[0].AssociatedFeatureType;
                        m_motherFeature = feature;
                        m_motherAssocListType = atype;

                        var fTypes = new List<QuadriFeatureTypeItem>();
                        fTypes.Add(assocFType);
                        UpdateGrid(null, fTypes);
                        // No segments exist in this case, so no net elements are kept.
                        m_objects = null;
                        return true;
                    }
                }

                // When neither pass finds a mother list, the feature is treated as a child of a
                // mother feature.
                return LoadFromChildFeature(feature);
            }
            finally { m_settings.DefaultFeatureInclude = saveIncludeRes; }
        }

        private bool LoadFromChildFeature(QuadriFeatureItem feature)
        {
            QuadriFeatureSet motherFeatures = feature.GetAssociationParents(QuadriAffiliationType.Datasource);
            // Works only when the feature has exactly one Datasource association parent. Zero or
            // several parents make this return false.
            if (motherFeatures != null && 1 == motherFeatures.Count)
            {
                QuadriAttributeType assocType = null;
                QuadriFeatureItem motherFeature = motherFeatures.GetItem(0);
                QuadriAttributeSet fattrs = motherFeature.Attributes;
                QuadriAttributeTypeSet fattrsType = motherFeature.FeatureType.AttributeTypes;

                // Picks the first attribute type of the parent that qualifies for this child's
                // feature type id. If none does, assocType stays null and the nested load accepts
                // any qualifying list.
                for (int i = 0; i < fattrsType.Count; i++)
                {
                    QuadriAttributeType aType = fattrsType[i];
                    if (IsMotherAssocType(aType, feature.FeatureTypeId))
                    {
                        assocType = aType;
                        break;
                    }
                }
                // Returns true once a single parent is found, whatever the nested load returns.
                LoadFromMotherFeature(motherFeature, assocType);
                MarkSelectedObjectInGrid(true);
                return true;
            }
            else return false;
        }
        
        private void UpdateGrid(List<SegmentInfor> segments, List<QuadriFeatureTypeItem> fTypes)
        {
            QuadriModel model = null;
            // A model is found only outside mother mode, from the shown elements or else the
            // active model. In mother mode Sort receives null.
            if (m_motherFeature == null)
            {
                if (m_objects != null) model = m_objects.Model;
                else model = Binder.Current?.ActiveModel;
            }
            m_settings.Sort(fTypes, model);
            
            // dictionary of fTypes and extra columns
            var columnInfor = GenerateColumnInfor(fTypes, segments);
            m_grid.SuspendLayout();
            InitGridColumn(segments, columnInfor);
            m_grid.ResumeLayout();
            Editor.View.UpdateTitle();
        }

        public void AppendRouteInMotherMode(QuadriModel model, CreateRouteOnNetworkInteractionResult routeResult)
        {
            // Outside mother mode the route is appended through LoadFromRoute, which rebuilds the
            // whole grid.
            if (m_motherFeature == null)
            {
                LoadFromRoute(model, routeResult, true);
                return;
            }

            QuadriRefLink prevLink = null;
            QuadriRefLinkPart prevPart = null;
            // Both merge start markers begin at the current row count, so merging starts at the
            // first appended row and never reaches rows that already existed.
            int prevMergedRowIdx = m_grid.RowCount;
            int prevSegMergedRow = m_grid.RowCount;
            int firstRowVisible = -1;
            m_grid.SuspendLayout();
            // The two header rows act as templates for formatting new rows, which assumes the grid
            // already has its headers.
            DataGridViewRow templateRow = m_grid.Rows[0];
            DataGridViewRow templateRow2 = m_grid.Rows[1];
            var query = routeResult.RefLinkSections;
            // All reference links of the route are fetched once. Each RefLinkSection shape is then
            // matched to its link by net element id, and shapes without a matching link are
            // skipped.
            var refLinks = model.Project.GetNetElements(query, true);
            var shapes = query.LocationShapes;
            SegmentationAlgorithm alg = GetSegmentaionAlg();

            foreach (QuadriLocationShapeBase lshape in shapes)
            {
                if (lshape.ShapeType != LocationShapeType.RefLinkSection) continue;

                QuadriLocationRefLinkSection refLinkSection = (QuadriLocationRefLinkSection)lshape;
                QuadriRefLink refLink = refLinks.GetItemFromID(refLinkSection.NetElementId) as QuadriRefLink;
                if (refLink == null) continue;

                if (m_settings.IncludeLink)
                {
                    // With links included, each section is split into segments by the segmentation
                    // algorithm and each segment gets its own row.
                    alg.SetRefLink(refLink, refLinkSection);
                    SegmentInfor[] segments = alg.GetResult();

                    // in normal situation the start/end will be in increasing order
                    // so the segments of a backward section are reversed
                    if (refLinkSection.Direction == QuadriDirection.Backward) Array.Reverse(segments);

                    foreach (SegmentInfor s in segments)
                    {
                        UpdateSegmentInfor(s);

                        int rowIndex = m_grid.Rows.Add();
                        DataGridViewRow newRow = m_grid.Rows[rowIndex];

                        // rowIndex - 2 is the row's position among data rows. For example, with 2
                        // header rows and 5 data rows the new row has grid index 7 and data index
                        // 5.
                        UpdateRow(newRow, templateRow, templateRow2, s, ref prevLink, null, null, rowIndex - 2, ref prevMergedRowIdx, ref prevPart, ref prevSegMergedRow);

                        if (firstRowVisible < 0 && newRow.Visible) firstRowVisible = rowIndex;
                    }
                    // After each section the link sequence column is merged from the last merge
                    // start down to the last row.
                    MergeCell(m_linkSeqColIndex, prevMergedRowIdx, m_linkSeqColIndex, m_grid.RowCount - 1, m_mergedColor);
                    // Columns that belong to a link part are merged only when a part was met in
                    // the rows just added.
                    if (prevPart != null)
                    {
                        if (m_linkStartDateColIndex >= 0) MergeCell(m_linkStartDateColIndex, prevSegMergedRow, m_linkStartDateColIndex, m_grid.RowCount - 1, m_mergedColor);
                        if (m_linkEndDateColIndex >= 0) MergeCell(m_linkEndDateColIndex, prevSegMergedRow, m_linkEndDateColIndex, m_grid.RowCount - 1, m_mergedColor);
                        if (m_linkLaneColIndex >= 0) MergeCell(m_linkLaneColIndex, prevSegMergedRow, m_linkLaneColIndex, m_grid.RowCount - 1, m_mergedColor);
                        if (m_linkMeasureMethodColIndex >= 0) MergeCell(m_linkMeasureMethodColIndex, prevSegMergedRow, m_linkMeasureMethodColIndex, m_grid.RowCount - 1, m_mergedColor);
                        if (m_linkMeasureDateColIndex >= 0) MergeCell(m_linkMeasureDateColIndex, prevSegMergedRow, m_linkMeasureDateColIndex, m_grid.RowCount - 1, m_mergedColor);
                        if (m_refLinkPartAttrIndexies != null)
                            foreach (int i in m_refLinkPartAttrIndexies) MergeCell(i, prevSegMergedRow, i, m_grid.RowCount - 1, m_mergedColor);
                    }
                }
                else
                {
                    // Without links, the whole section becomes one row from its start to its end
                    // position. firstRowVisible is overwritten each time, so it ends at the last
                    // row added.
                    SegmentInfor segment = CreateSegmentInfor(refLink, null, refLinkSection.StartPosition, refLinkSection.EndPosition);
                    int rowIndex = m_grid.Rows.Add();
                    DataGridViewRow newRow = m_grid.Rows[rowIndex];
                    UpdateRow(newRow, templateRow, templateRow2, segment, ref prevLink, null, null, rowIndex - 2, ref prevMergedRowIdx, ref prevPart, ref prevSegMergedRow);

                    firstRowVisible = rowIndex;
                }
                if (m_objects == null) m_objects = refLink.Project.GetEmptyNetElementSet();
                m_objects.AddItem(refLink);
            }// finish foreach
            // Cell setup runs once after all rows are added, and scrolling happens only when a row
            // was recorded.
            FinalSetupCell(firstRowVisible);
            if (firstRowVisible >= 0) m_grid.FirstDisplayedScrollingRowIndex = firstRowVisible;
            m_grid.ResumeLayout();
        }

        public void LoadFromRoute(QuadriModel model, CreateRouteOnNetworkInteractionResult routeResult, bool append = false)
        {
            // The previous route is read before ResetMotherMode sets m_route to null.
            CreateRouteOnNetworkInteractionResult previousRoute = m_route;

            if (previousRoute == null && append)
                previousRoute = MakeRouteFromSegments();

            ResetMotherMode();
            Clear();
            // A null result leaves the grid cleared and the route unset.
            if (routeResult == null)
                return;

            CreateRouteOnNetworkInteractionResult newRoute = previousRoute;
            if (append && newRoute != null)
            {
                // The previous route object is extended in place and kept as the current route.
                newRoute.Append(routeResult);
                m_route = newRoute;
            }
            else m_route = routeResult;

            var fTypes = new List<QuadriFeatureTypeItem>();
            // Errors found while computing segments are collected and then written to the user log
            // in one step, before the grid is built.
            ErrorManager errManager = new ErrorManager();
            List<SegmentInfor> segments = ComputeSegments(model, m_route, fTypes, append, errManager);
            errManager.Dump(UserLog);
            UpdateGrid(segments, fTypes);
        }

        public EditorSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        public QuadriFeatureItem MotherFeature { get { return m_motherFeature; } }

        /// <summary>
        /// rely QuadriListAttribute.SubAttribute
        /// </summary>
        public QuadriListAttribute MotherAssocList { get { return m_motherAssocList; } }
        public QuadriAttributeType MotherAssocListType { get { return m_motherAssocListType; } }
        public bool IsInEditMode { get { return m_grid.IsCurrentCellInEditMode; } }

        public void CancelEdit()
        {
            if (m_grid.IsCurrentCellInEditMode)
            {
                if (!m_isInEndingEditProcess)
                {
                    m_isInEndingEditProcess = true;
                    // The grid receives a simulated Escape with the current modifier keys, so the
                    // edit is cancelled through its normal key handling. The flag blocks nested
                    // calls meanwhile.
                    var E = new KeyEventArgs(Keys.Escape | ModifierKeys);
                    m_grid.ProcessKey(E);
                    m_isInEndingEditProcess = false;
                }
            }
        }

        public void CommitEdit()
        {
            if (m_grid.IsCurrentCellInEditMode)
            {
                if (!m_isInEndingEditProcess)
                {
                    m_isInEndingEditProcess = true;
                    // Same as CancelEdit, but a simulated Return commits the edit.
                    var E = new KeyEventArgs(Keys.Return | ModifierKeys);
                    m_grid.ProcessKey(E);
                    m_isInEndingEditProcess = false;
                }
            }
        }

        protected virtual bool UseThisAttributeType(QuadriFeatureTypeItem fType, QuadriAttributeType atype)
        {
            // Overridable hook; by default an attribute type is used when the settings include it
            // for that feature type.
            return m_settings.IsAtypeIncluded(fType, atype);
        }

        public QuadriNetElementSet NetElements
        {
            get { return m_objects; }
            set
            {
                // Assigning a set always discards mother state and the grid first. Clear sets
                // m_objects to null, so the value is stored only after it.
                ResetMotherMode();
                Clear();

                m_objects = value;
                // A null or empty set leaves the grid empty, with no columns.
                if (m_objects != null && m_objects.Count > 0)
                {
                    var fTypes = new List<QuadriFeatureTypeItem>();
                    ErrorManager errManager = new ErrorManager();
                    List<SegmentInfor> segments = ComputeSegments(fTypes, null, errManager);
                    errManager.Dump(UserLog);
                    UpdateGrid(segments, fTypes);
                }
            }
        }

        public CreateRouteOnNetworkInteractionResult Route => m_route;
        public QuadriFeatureSet Features
        {
            get
            {
                QuadriFeatureSet result = null;
                Dictionary<int, int> addedFeatureIds = new Dictionary<int, int>();
                // Data rows are scanned from the first row after the headers. Rows without a
                // SegmentInfor tag are skipped.
                for (int i = NumHeaderRow; i < m_grid.RowCount; i++)
                {
                    DataGridViewRow row = m_grid.Rows[i];
                    SegmentInfor segment = row.Tag as SegmentInfor;
                    if (segment == null) continue;

                    foreach (var item in segment.m_features)
                    {
                        foreach (QuadriFeatureItem f in item.Value)
                        {
                            // Features are kept unique by FeatureId, so feature 12 appearing on
                            // three rows is returned once. The result is null when no row holds a
                            // feature.
                            if (f == null || addedFeatureIds.ContainsKey(f.FeatureId)) continue;

                            if (result == null) result = f.Project.GetEmptyFeatureSet();
                            result.AddItem(f);
                            addedFeatureIds.Add(f.FeatureId, 0);
                        }
                    }
                }
                return result;
            }
        }

        public void Clear()
        {
            try
            {
                m_disbaleSelectedEventHandler = true;

                // Column widths are saved before the columns are removed, so they can be reused
                // when the grid is rebuilt.
                m_widthCache.Save(m_grid, m_maxLinkCol + 1, 1);

                m_grid.SuspendLayout();
                // A pending edit is cancelled before rows and columns are removed from under it.
                if (m_grid.IsCurrentCellInEditMode)
                {
                    m_grid.CancelEdit();
                }
                m_grid.Rows.Clear();
                m_grid.Columns.Clear();
                m_grid.ResumeLayout();

                m_objects = null;
                m_featureAttr2Controller.Clear();
                m_doesnotMergeRowIndexs.Clear();
                m_alignCache.Clear();

            }
            finally
            {
                m_disbaleSelectedEventHandler = false;
            }
        }
    }
}
