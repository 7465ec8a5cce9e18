/*
 * Shows the features of the current selection in a banded DevExpress grid, one column per
 * attribute type, and lets the user edit them in place. A selection change enters through
 * CurrentSelectionChanged, goes to LoadFromSet and then to the Features setter. The setter drops
 * features outside the filter query and features of the template's extended-property types, and
 * InstallFeatureSet has the active DataPopulator build the columns and rows. Cell writes and the
 * toolbar and context-menu commands (templates, filter, property sets, auto number, fill column,
 * copy and paste) run inside TransactionManager edits. The control raises
 * m_objModifiedByThisControl or m_objectSelectedByThisControl around its own changes so that the
 * selection events they cause do not rebuild the grid.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Logger = Cyvovo.Core.Log.UserLogManager;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
    using Properties = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

    [HelpTopic("PROPERTY_EDITOR.htm")]
    public partial class FeatureEditorControl : UserControl, IPropertyEditor, IDynamicQuerySupported
    {
        /// <summary>
        /// Its Checked state picks the populator in OnToggleGroupEqualFeatures: GroupDataPopulator
        /// when checked, the plain DataPopulator when not.
        /// </summary>
        private BarCheckItem m_btnToogleGroupEqualFeature;
        /// <summary>
        /// Static and writable, so assigning a new color affects every instance of the control.
        /// </summary>
        public static Color AttrNotInFeatureColor = Color.LightGray;

        /// <summary>
        /// Hosting view. UpdateUI and OnSelectTemplate write Title into its Text.
        /// </summary>
        private PropertyEditorView m_view;
        /// <summary>
        /// Feature set currently shown; null means an empty table. It is replaced through the
        /// Features setter, which filters it, or by Reload, which prunes dead and filtered-out
        /// features.
        /// </summary>
        private QuadriFeatureSet m_features;

        /// <summary>
        /// InitializeComponent must run before the following lines, since they use the designer
        /// fields. ConvertBarItem2DxMenu runs last because it copies the captions and images set up
        /// to that point.
        /// </summary>
        public FeatureEditorControl(PropertyEditorView view)
        {
            m_view = view;
            InitializeComponent();

            // OnSelectFeature casts DropDownControl back to FeatureQueryPopupControl, so this must
            // stay that type.
            m_btnSelFeatures.DropDownControl = new FeatureQueryPopupControl(this);
            // Starts the toggle button in the same state as the grid's merge option, so the first
            // click flips both together.
            m_btnToggleMergeCell.Checked = m_featureView.OptionsView.AllowCellMerge;

            // The goto image is set here, before ConvertBarItem2DxMenu copies it into the
            // context-menu item.
            m_btnGotoLocation.ImageOptions.Image = UtilFunc.GetActionIcon("Cyvovo.Core.UI.Navigation.ZoomToSelection:ExplorerContextMenu");
            // The drag helper is built on top of the border helper, so the border helper must
            // exist first. ActiveToolChanged later switches the drag helper's Enable.
            m_cellBorderHelper = new SelectedCellsBorderHelper(m_featureView);
            m_cellDragValuesHelper = new FeatureEditorDragCellsValuesHelper(m_cellBorderHelper, this);


            // With no current template the indexer keeps its default external type IDs.
            Template template = TemplateManager.Ins.CurrentTemplate;
            if (template != null)
                m_externalPropIndexer.SetExternalFTypeIds(template.ExtendedPropertyFTypes.Keys);
            // The DataPopulator property returns m_dataPopulator, which starts as
            // DataPopulator.Ins, so the indexer is set on that shared instance.
            DataPopulator.ExternalPropIndexer = m_externalPropIndexer;

            ConvertBarItem2DxMenu();
        }

        /// <summary>
        /// The grid's PopupMenuShowing adds DXMenuItem objects to e.Menu, so each bar button used
        /// in the row or column menu gets a DXMenuItem copy. Each copy's Tag holds the original
        /// button, and OnDxMenuItemClick forwards a click to that button's ItemClick handler.
        /// Captions and images are copied once, so later changes to a button are not mirrored.
        /// BeginGroup draws separators before new property set, auto number and copy.
        /// </summary>
        protected void ConvertBarItem2DxMenu()
        {
            m_mniNewPropertySet = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnNewPropertySet.Caption,
                                                                                       this.OnDxMenuItemClick,
                                                                                       this.m_btnNewPropertySet.ImageOptions.Image,
                                                                                       this.m_btnNewPropertySet.ImageOptions.LargeImage)
            {
                Tag = m_btnNewPropertySet,
                BeginGroup = true,
            };

            m_mniSelPropertySet = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnSelPropertySet.Caption,
                                                                                       this.OnDxMenuItemClick,
                                                                                       this.m_btnSelPropertySet.ImageOptions.Image,
                                                                                       this.m_btnSelPropertySet.ImageOptions.LargeImage)
            {
                Tag = m_btnSelPropertySet,
            };

            m_mniSplitPropertySet = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnSplitPropertySet.Caption,
                                                                                     this.OnDxMenuItemClick,
                                                                                     this.m_btnSplitPropertySet.ImageOptions.Image,
                                                                                     this.m_btnSplitPropertySet.ImageOptions.LargeImage)
            {
                Tag = m_btnSplitPropertySet,
            };

            m_mniDeletePropertySet = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnDeletePropertySet.Caption,
                                                                                      this.OnDxMenuItemClick,
                                                                                      this.m_btnDeletePropertySet.ImageOptions.Image,
                                                                                      this.m_btnDeletePropertySet.ImageOptions.LargeImage)
            {
                Tag = m_btnDeletePropertySet,
            };

            m_mniFillColumn = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnFillColumn.Caption,
                                                                                    this.OnDxMenuItemClick,
                                                                                    this.m_btnFillColumn.ImageOptions.Image,
                                                                                    this.m_btnFillColumn.ImageOptions.LargeImage)
            {
                Tag = m_btnFillColumn,
            };

            m_mniAutoNumber = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnAutoNumber.Caption,
                                                                                    this.OnDxMenuItemClick,
                                                                                    this.m_btnAutoNumber.ImageOptions.Image,
                                                                                    this.m_btnAutoNumber.ImageOptions.LargeImage)
            {
                Tag = m_btnAutoNumber,
                BeginGroup = true,
            };

            m_mniGotoLocation = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnGotoLocation.Caption,
                                                                                    this.OnDxMenuItemClick,
                                                                                    this.m_btnGotoLocation.ImageOptions.Image,
                                                                                    this.m_btnGotoLocation.ImageOptions.LargeImage)
            {
                Tag = m_btnGotoLocation,
            };

            m_mniPaste = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnPaste.Caption,
                                                                                    this.OnDxMenuItemClick,
                                                                                    this.m_btnPaste.ImageOptions.Image,
                                                                                    this.m_btnPaste.ImageOptions.LargeImage)
            {
                Tag = m_btnPaste,
            };

            m_mniCopy = new DevExpress.Utils.Menu.DXMenuItem(this.m_btnCopy.Caption,
                                                                                    this.OnDxMenuItemClick,
                                                                                    this.m_btnCopy.ImageOptions.Image,
                                                                                    this.m_btnCopy.ImageOptions.LargeImage)
            {
                Tag = m_btnCopy,
                BeginGroup = true,
            };
        }

        /// <summary>
        /// Editing is allowed only when a feature set is loaded and TransactionManager lets this
        /// control edit its model. The correct-version button is shown and enabled only then.
        /// Otherwise it is hidden, and the first auto-number link starts a group instead.
        /// </summary>
        public void UpdateUI()
        {
            bool canEdit = m_features != null && TransactionManager.Ins.CanEditFeature(this, m_features.Model);

            m_btnAutoNumber.Enabled = m_mniAutoNumber.Enabled = canEdit;
            if (canEdit)
            {
                m_btnCorrectVersion.Visibility = BarItemVisibility.Always;
                m_btnCorrectVersion.Enabled = true;

                // Guard: the button may have no links, and Links[0] would then throw.
                if (m_btnAutoNumber.Links.Count > 0)
                    m_btnAutoNumber.Links[0].BeginGroup = false;
            }
            else
            {
                m_btnCorrectVersion.Visibility = BarItemVisibility.Never;
                m_btnCorrectVersion.Enabled = false;

                if (m_btnAutoNumber.Links.Count > 0)
                    m_btnAutoNumber.Links[0].BeginGroup = true;
            }

            // Refreshes the panel caption, since the current template may have changed.
            View.Text = Title;

        }


        /// <summary>
        /// Resource label, ": " and the current template's name, for example "&lt;label&gt;:
        /// &lt;template name&gt;".
        /// </summary>
        public string Title
        {
            get
            {
                return Properties.Resources.PropertyEditorView +
                    ": " + SelectedTemplate.Name;
            }
        }

        /// <summary>
        /// A sender that is not a DXMenuItem, or a Tag that is not a BarItem, is ignored.
        /// </summary>
        private void OnDxMenuItemClick(object sender, EventArgs e)
        {
            var dxMenuItem = sender as DevExpress.Utils.Menu.DXMenuItem;
            var barItem = dxMenuItem?.Tag as BarItem;

            // PerformClick raises the bar item's ItemClick. The handler then sees e.Item as the
            // bar button, whose Tag OnContextMenuShowing has just set.
            if (barItem != null)
                barItem.PerformClick();

        }

        public PropertyEditorView View
        {
            get { return m_view; }
        }

        /// <summary>
        /// Flipped only by OnLockSelection.
        /// </summary>
        public bool IsLockSelection
        {
            get { return this.m_lockSelection; }
        }

        /// <summary>
        /// Returns whichever populator is active. OnToggleGroupEqualFeatures swaps it, so callers
        /// should not keep the result.
        /// </summary>
        public DataPopulator DataPopulator
        {
            get { return this.m_dataPopulator; }
        }

        /// <summary>
        /// Refreshes button state and title each time the panel becomes active.
        /// </summary>
        public void Activated()
        {
            UpdateUI();
        }

        /// <summary>
        /// Returns at once when the change came from this control, because one of the two flags is
        /// raised around its own model edits and SelectManager calls. Otherwise it resets the
        /// correction list, saves column widths and reloads from the full current selection. It
        /// returns true on every path.
        /// </summary>
        public bool CurrentSelectionChanged(object sender, Cyvovo.Core.Selection.SelectionChangedEventArgs e)
        {
            if (this.m_objModifiedByThisControl || this.m_objectSelectedByThisControl)
                return true;

            // The empty list (not null) means no server feature stays open for correction, so
            // OnRowCellStyle grays them again.
            if (m_features != null)
                m_features.Project.FeatureIDsOpenForCorrection = new List<int>();

            // Clear only saves column widths. It runs before the Features setter rebuilds the
            // table, so the widths carry over.
            Clear();
            var sels = SelectManager.Instance.CurrentSelection;
            return LoadFromSet(sels.AllObjectItems, true);
        }

        public void Deactivated()
        {

        }

        public Template SelectedTemplate
        {
            get
            {
                return TemplateManager.Ins.CurrentTemplate;
            }
        }

        /// <summary>
        /// Toggles the lock flag and swaps the lock icon to match.
        /// </summary>
        private void OnLockSelection(object sender, ItemClickEventArgs e)
        {
            m_lockSelection = !m_lockSelection;
            m_btnLock.ImageOptions.Image = m_lockSelection ? Properties.Resources.locked
                                                        : Properties.Resources.unlocked;
        }

        /// <summary>
        /// Collects the features among objs into a single set, created from the first contributing
        /// object's project. QuadriFeatureItem objects are added directly. When
        /// m_extractFeatureFromNetelement is on, a QuadriRefLink, or the RefLink of a
        /// QuadriRefLinkPart, adds every feature from GetAllFeatures. With no features the set
        /// stays null and the table is emptied. It always returns true.
        /// </summary>
        private bool LoadFromSet(IEnumerable<IObjectBase> objs, bool checkForPickedPoint)
        {
            QuadriFeatureSet fSet = null;

            bool foundOtherFeature = false;

            foreach (IObjectBase obj in objs)
            {
                if (obj is QuadriFeatureItem)
                {
                    QuadriFeatureItem f = (QuadriFeatureItem)obj;
                    // Created lazily, so an input without features leaves fSet null rather than an
                    // empty set.
                    if (fSet == null)
                        fSet = f.Project.GetEmptyFeatureSet();

                    fSet.AddItem(f);
                }
                else if (m_extractFeatureFromNetelement)
                {
                    QuadriRefLink refLink = obj as QuadriRefLink;

                    if (refLink == null)
                    {
                        // A ref link part is mapped to its parent link, so both kinds contribute
                        // the same features.
                        QuadriRefLinkPart refLinkPart = obj as QuadriRefLinkPart;
                        if (refLinkPart != null)
                            refLink = refLinkPart.RefLink;
                    }

                    if (refLink != null)
                    {
                        QuadriFeatureSet allFeatures = refLink.GetAllFeatures();
                        for (int i = 0; i < allFeatures.Count; ++i)
                        {
                            QuadriFeatureItem f = allFeatures.GetItem(i);
                            if (fSet == null)
                                fSet = refLink.Project.GetEmptyFeatureSet();

                            fSet.AddItem(f);
                        }
                    }
                }
                else if (!foundOtherFeature)
                    foundOtherFeature = obj is QuadriRefLink || obj is QuadriRefLinkPart;
            }

            // Assigned through the property so filtering and InstallFeatureSet run.
            Features = fSet;
            return true;
        }


        /// <summary>
        /// Column widths, saved by Clear before each rebuild and passed to InitColumn and LoadFSet
        /// so user-sized columns keep their width.
        /// </summary>
        private ColumnWidthCacheForPropertyEditFeatureControl m_widths = new ColumnWidthCacheForPropertyEditFeatureControl();

        /// <summary>
        /// Only saves widths; it does not touch rows or columns.
        /// </summary>
        private void Clear()
        {
            m_widths.Save(m_featureTable);
        }

        /// <summary>
        /// Clear runs before ClearFeatureTable because the widths must be read while the columns
        /// still exist.
        /// </summary>
        public void Reset()
        {
            Clear();
            ClearFeatureTable();
            m_features = null;
        }

        /// <summary>
        /// Fills commonAttrTypes with the IDs of included attribute types that every feature type
        /// in fTypeSet has, and allAttrTypes with their union in first-seen order. Two lists act as
        /// alternating buffers: index holds the intersection so far, and newIndex receives it
        /// filtered by the next type. Example: A{1,2,3}, B{2,3,4}, C{3,5} give [1,2,3], then [2,3],
        /// then [3], so common is {3} and the union is 1,2,3,4,5. fTypeSet must hold at least one
        /// entry.
        /// </summary>
        private void GetCommonAttributeTypes(List<QuadriFeatureTypeItem> fTypeSet,
                                                                 HashSet<int> commonAttrTypes,
                                                                List<QuadriAttributeType> allAttrTypes)
        {
            List<int>[] commonAttrIndices = { new List<int>(), new List<int>() };
            int index = 0;
            int newIndex = 1;
            HashSet<int> processed = new HashSet<int>();

            QuadriAttributeTypeSet attrTypeSet = fTypeSet[0].AttributeTypes;
            var setting = FeatureEditorSettingManager.Ins.CurrentSetting;
            for (int i = 0; i < attrTypeSet.Count; ++i)
            {
                QuadriAttributeType attrType = attrTypeSet[i];
                if (setting.IsInclude(attrType))
                {
                    commonAttrIndices[index].Add(attrType.Id);
                    processed.Add(attrType.Id);
                    allAttrTypes.Add(attrType);
                }
            }


            // The loop stops once the intersection is empty, so types after that point are not
            // added to allAttrTypes.
            for (int fi = 1; fi < fTypeSet.Count && commonAttrIndices[index].Count > 0; ++fi)
            {
                QuadriFeatureTypeItem fType = fTypeSet[fi];
                QuadriAttributeTypeSet aTypeSet = fType.AttributeTypes;
                HashSet<int> cms = new HashSet<int>();
                for (int i = 0; i < aTypeSet.Count; ++i)
                {
                    QuadriAttributeType attrType = aTypeSet[i];
                    if (setting.IsInclude(attrType))
                    {
                        cms.Add(attrType.Id);

                        if (!processed.Contains(attrType.Id))
                        {
                            processed.Add(attrType.Id);
                            allAttrTypes.Add(attrType);
                        }
                    }
                }

                // Reuses the other buffer instead of allocating a new list for each feature type.
                commonAttrIndices[newIndex].Clear();

                foreach (int aci in commonAttrIndices[index])
                {
                    if (cms.Contains(aci))
                        commonAttrIndices[newIndex].Add(aci);
                }
                index = newIndex;
                // Swaps the buffer roles: with index 0 and newIndex 1, index becomes 1 and
                // ++newIndex gives 2, and 2 % 2 gives 0.
                newIndex = (++newIndex) % 2;
            }

            foreach (int i in commonAttrIndices[index])
                commonAttrTypes.Add(i);

        }

        /// <summary>
        /// Same intersection and union as the list overload, but taken over the feature types of
        /// the features in fSet. Each type is scanned once, even if many features share it. fSet
        /// must not be empty, since item 0 is read first.
        /// </summary>
        private void GetCommonAttributeTypes(QuadriFeatureSet fSet,
                                                                 HashSet<int> commonAttrTypes,
                                                                  List<QuadriAttributeType> allAttrTypes)
        {
            List<int>[] commonAttrIndices = { new List<int>(), new List<int>() };
            int index = 0;
            int newIndex = 1;
            HashSet<int> processed = new HashSet<int>();
            HashSet<int> fTypeSet = new HashSet<int>();

            QuadriFeatureItem fi = fSet.GetItemFromIndex(0);
            QuadriAttributeTypeSet attrTypeSet = fi.FeatureType.AttributeTypes;
            var setting = FeatureEditorSettingManager.Ins.CurrentSetting;
            fTypeSet.Add(fi.FeatureTypeId);
            for (int i = 0; i < attrTypeSet.Count; ++i)
            {
                QuadriAttributeType attrType = attrTypeSet[i];
                if (setting.IsInclude(attrType))
                {
                    commonAttrIndices[index].Add(attrType.Id);
                    processed.Add(attrType.Id);
                    allAttrTypes.Add(attrType);
                }
            }


            for (int j = 1; j < fSet.Count && commonAttrIndices[index].Count > 0; ++j)
            {
                QuadriFeatureItem fItem = fSet.GetItemFromIndex(j);
                // A repeated type would leave the intersection unchanged, so it is skipped.
                if (fTypeSet.Contains(fItem.FeatureTypeId))
                    continue;

                fTypeSet.Add(fItem.FeatureTypeId);

                QuadriFeatureTypeItem fType = fItem.FeatureType;
                QuadriAttributeTypeSet attrSet = fType.AttributeTypes;
                HashSet<int> cms = new HashSet<int>();
                for (int i = 0; i < attrSet.Count; ++i)
                {
                    QuadriAttributeType attrType = attrSet[i];
                    if (setting.IsInclude(attrType))
                    {
                        cms.Add(attrType.Id);

                        if (!processed.Contains(attrType.Id))
                        {
                            processed.Add(attrType.Id);
                            allAttrTypes.Add(attrType);
                        }
                    }
                }

                commonAttrIndices[newIndex].Clear();

                foreach (int aci in commonAttrIndices[index])
                {
                    if (cms.Contains(aci))
                        commonAttrIndices[newIndex].Add(aci);
                }
                index = newIndex;
                newIndex = (++newIndex) % 2;
            }

            foreach (int i in commonAttrIndices[index])
                commonAttrTypes.Add(i);

        }

        /// <summary>
        /// Builds the grid column list for a feature set. In common-only mode with more than one
        /// feature, an empty intersection yields no columns at all. The settings supply the base
        /// columns. When the setting is empty and not the default, attribute columns are added: the
        /// common types in first-seen order, or else the included types of all distinct feature
        /// types. That added list is then sorted.
        /// </summary>
        private FeatureColumnCollection GenerateColumnInfo(QuadriFeatureSet fSet)
        {
            List<QuadriAttributeType> allAttrTypes = null;
            HashSet<int> commonAttrTypes = null;
            if (m_useCommonAttrTypeOnly && fSet.Count > 1)
            {
                commonAttrTypes = new HashSet<int>();
                allAttrTypes = new List<QuadriAttributeType>();
                GetCommonAttributeTypes(fSet, commonAttrTypes, allAttrTypes);

                if (commonAttrTypes.Count == 0)
                    return new FeatureColumnCollection();
            }

            var setting = FeatureEditorSettingManager.Ins.CurrentSetting;
            FeatureColumnCollection ret = setting.GetColumns(fSet.Model, commonAttrTypes);
            // Attribute columns are added only for an empty, non-default setting. Otherwise the
            // setting's own columns are returned unsorted.
            if (setting.IsEmpty && !setting.IsDefault)
            {
                if (allAttrTypes != null)
                {

                    foreach (QuadriAttributeType atype in allAttrTypes)
                        if (commonAttrTypes.Contains(atype.Id))
                            ret.AddAttribute(atype);
                }
                else
                {
                    // existedAttr stops a type shared by several feature types from getting two
                    // columns, and checkedFeatures skips feature types already scanned.
                    HashSet<int> existedAttr = new HashSet<int>();
                    HashSet<int> checkedFeatures = new HashSet<int>();
                    for (int i = 0; i < fSet.Count; ++i)
                    {
                        QuadriFeatureItem fi = fSet.GetItemFromIndex(i);
                        if (checkedFeatures.Contains(fi.FeatureTypeId))
                            continue;
                        checkedFeatures.Add(fi.FeatureTypeId);

                        QuadriFeatureTypeItem fType = fi.FeatureType;
                        QuadriAttributeTypeSet attrTypeSet = fType.AttributeTypes;
                        for (int k = 0; k < attrTypeSet.Count; ++k)
                        {
                            QuadriAttributeType attrType = attrTypeSet[k];
                            if (existedAttr.Contains(attrType.Id) || !setting.IsInclude(attrType))
                                continue;

                            existedAttr.Add(attrType.Id);
                            ret.AddAttribute(attrType);
                        }
                    }
                }

                ret.Sort();
            }

            return ret;
        }

        /// <summary>
        /// Column list for a list of feature types. In the union branch it uses
        /// FeatureEditorSettings.IsAtypeIncludedByValueType instead of the current setting's
        /// IsInclude, and unlike the set overload it always sorts the result.
        /// </summary>
        private FeatureColumnCollection GenerateColumnInfo(List<QuadriFeatureTypeItem> fTypeSet)
        {
            List<QuadriAttributeType> allAttrTypes = null;
            HashSet<int> commonAttrTypes = null;
            if (m_useCommonAttrTypeOnly && fTypeSet.Count > 1)
            {
                GetCommonAttributeTypes(fTypeSet, commonAttrTypes, allAttrTypes);

                if (commonAttrTypes.Count == 0)
                    return new FeatureColumnCollection();
            }


            // Starts from an empty collection, not from the setting's columns as the set overload
            // does.
            FeatureColumnCollection ret = new FeatureColumnCollection();

            if (allAttrTypes != null)
            {
                foreach (QuadriAttributeType atype in allAttrTypes)
                    if (commonAttrTypes.Contains(atype.Id))
                        ret.AddAttribute(atype);
            }
            else
            {
                // Union of the attribute types over all feature types in list order, each type
                // added once.
                HashSet<int> existedAttr = new HashSet<int>();
                for (int j = 0; j < fTypeSet.Count; ++j)
                {
                    QuadriFeatureTypeItem fType = fTypeSet[j];
                    QuadriAttributeTypeSet attrTypeSet = fType.AttributeTypes;
                    for (int k = 0; k < attrTypeSet.Count; ++k)
                    {
                        QuadriAttributeType attrType = attrTypeSet[k];
                        if (existedAttr.Contains(attrType.Id) || !FeatureEditorSettings.IsAtypeIncludedByValueType(attrType))
                            continue;

                        existedAttr.Add(attrType.Id);
                        ret.AddAttribute(attrType);
                    }
                }
            }

            ret.Sort();
            return ret;
        }

        /// <summary>
        /// Closes any active in-place editor before its data source and columns are removed, then
        /// empties the populator, the bindings, the repository items, the columns and bands, and
        /// the station marker.
        /// </summary>
        private void ClearFeatureTable()
        {
            if (m_featureView.ActiveEditor != null)
                m_featureView.HideEditor();
            DataPopulator.Clear();
            m_featureTable.DataSource = null;
            m_featureTable.RepositoryItems.Clear();
            // MainView is m_featureView, a banded view, so bands can be cleared along with the
            // columns.
            var featureView = m_featureTable.MainView as BandedGridView;
            featureView.Columns.Clear();
            featureView.Bands.Clear();
            ClearMarker();
        }

        /// <summary>
        /// Toggled by the lock button and exposed through IsLockSelection.
        /// </summary>
        private bool m_lockSelection = false;

        /// <summary>
        /// Raised while this control changes model objects, so CurrentSelectionChanged ignores the
        /// notifications those changes cause. Handlers reset it in finally blocks.
        /// ObjModifiedByThisEditor lets other code raise it too.
        /// </summary>
        private bool m_objModifiedByThisControl = false;

        /// <summary>
        /// Raised while this control pushes a selection to SelectManager, so the echoed event does
        /// not reload the grid.
        /// </summary>
        private bool m_objectSelectedByThisControl = false;

        /// <summary>
        /// When true, LoadFromSet also takes the features of ref links and ref link parts in the
        /// selection.
        /// </summary>
        private bool m_extractFeatureFromNetelement = false;

        /// <summary>
        /// When true and more than one feature is shown, GenerateColumnInfo keeps only attribute
        /// types common to all feature types.
        /// </summary>
        private bool m_useCommonAttrTypeOnly = false;

        /// <summary>
        /// Set at the start of InstallFeatureSet and cleared after the grid's EndInit. While it is
        /// set, OnSelectionChanged and OnFocusedRowObjectChanged ignore grid events.
        /// </summary>
        private bool m_inloadingSection = false;
        /// <summary>
        /// Swapped with GroupDataPopulator.Ins by the grouping toggle.
        /// </summary>
        private DataPopulator m_dataPopulator = DataPopulator.Ins;

        /// <summary>
        /// Receives the current template's extended-property feature type IDs in the constructor,
        /// OnSelectTemplate and OnTemplateChanged, and is handed to whichever populator is active.
        /// </summary>
        protected IExternalPropertiesIndexer m_externalPropIndexer = new LinkSeqExternalPropertiesIndexerByLanes();

        /// <summary>
        /// Context-menu copies of the bar buttons, built in ConvertBarItem2DxMenu and enabled per
        /// click in OnContextMenuShowing.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem m_mniNewPropertySet;
        private DevExpress.Utils.Menu.DXMenuItem m_mniSelPropertySet;
        private DevExpress.Utils.Menu.DXMenuItem m_mniDeletePropertySet;
        private DevExpress.Utils.Menu.DXMenuItem m_mniFillColumn;
        private DevExpress.Utils.Menu.DXMenuItem m_mniAutoNumber;
        private DevExpress.Utils.Menu.DXMenuItem m_mniGotoLocation;
        private DevExpress.Utils.Menu.DXMenuItem m_mniSplitPropertySet;
        private DevExpress.Utils.Menu.DXMenuItem m_mniPaste;
        private DevExpress.Utils.Menu.DXMenuItem m_mniCopy;


        /// <summary>
        /// Italic font for historical rows, created on first use and reused for every later cell
        /// instead of allocating one per paint.
        /// </summary>
        private Font m_historicalFont = null;

        /// <summary>
        /// Rebuilds the grid from m_features: it saves widths and clears the table, then, if there
        /// are features, builds columns from the model and loads the rows. The grid's
        /// BeginInit/EndInit pair brackets the load so the rebuild is done as one batch. UpdateUI
        /// runs afterwards so the buttons match the new set.
        /// </summary>
        private void InstallFeatureSet()
        {
            m_inloadingSection = true;
            Clear();
            if (m_features == null)
            {
                ClearFeatureTable();
                UpdateUI();
            }
            else
            {
                ClearFeatureTable();

                m_featureTable.BeginInit();
                // Columns come from the model and the saved widths, and the rows are then loaded
                // into them.
                DataPopulator.InitColumn(this, m_featureTable, m_features.Model, m_widths);
                DataPopulator.LoadFSet(this, m_featureTable, m_features, m_widths);
                m_featureTable.EndInit();
                m_inloadingSection = false;

                UpdateUI();
            }
        }

        /// <summary>
        /// Null means no filter. OnFilter creates and edits it, and OnClearFilter drops it. While
        /// it is set, the Features setter and Reload keep only matching features.
        /// </summary>
        private QuadriSelection m_filterQuery = null;

        /// <summary>
        /// With no filter every feature passes.
        /// </summary>
        protected bool IsInsideFilter(QuadriBaseObjectItem f)
        {
            return m_filterQuery == null || f.IsInsideQuery(m_filterQuery);
        }

        /// <summary>
        /// ObjectModified only refreshes the displayed values and keeps columns and rows. Any other
        /// reason rebuilds the grid. On ObjectRemoved, or while a filter is active, m_features is
        /// first replaced by a copy that keeps only live, undisposed features inside the filter.
        /// Example: 5 features with 2 deleted leaves 3 rows, and with all 5 deleted m_features
        /// becomes null and the table empties.
        /// </summary>
        public void Reload(ReloadReason reason)
        {
            if (reason == ReloadReason.ObjectModified)
            {
                DataPopulator.RefreshData(this, m_featureTable);
            }
            else
            {
                bool objRemoved = reason == ReloadReason.ObjectRemoved;

                if ((objRemoved || m_filterQuery != null) && m_features != null)
                {
                    QuadriFeatureSet newFSet = m_features.Project.GetEmptyFeatureSet();
                    for (int i = 0; i < m_features.Count; ++i)
                    {
                        QuadriFeatureItem fi = m_features.GetItem(i);
                        if (fi == null ||
                            fi.IsDisposed() ||
                            !fi.IsAlive ||
                            !IsInsideFilter(fi))
                            continue;

                        newFSet.AddItem(fi);
                    }

                    if (newFSet.Count == 0)
                        m_features = null;
                    else
                        m_features = newFSet;
                }

                // Calls InstallFeatureSet directly rather than the Features setter, so template
                // extended-type removal is not run again here.
                InstallFeatureSet();
            }
        }
        /// <summary>
        /// Draws the border around selected cells. The drag helper below uses it to move values
        /// between cells.
        /// </summary>
        private SelectedCellsBorderHelper m_cellBorderHelper;
        private FeatureEditorDragCellsValuesHelper m_cellDragValuesHelper;

        /// <summary>
        /// The grid itself, for code outside this class that works on its cells.
        /// </summary>
        public GridControl FeatureTable
        {
            get
            {
                return m_featureTable;
            }
        }

        public QuadriFeatureSet Features
        {
            get
            {
                return this.m_features;
            }
            set
            {
                // Reset saves widths and empties the grid before the new set is chosen.
                Reset();

                // A copy is built only when a filter is set or the template defines
                // extended-property types. Otherwise value is used as given.
                if (m_filterQuery != null || TemplateManager.Ins.CurrentTemplate.ExtendedPropertyFTypes.Count > 0)
                {
                    if (value != null)
                    {
                        Dictionary<int, HashSet<int>> extendedFTypes = TemplateManager.Ins.CurrentTemplate.ExtendedPropertyFTypes;

                        m_features = value.Project.GetEmptyFeatureSet();
                        // Iterates from the last index, so the copy receives items in reverse
                        // order. Example: types [10, 20, 10, 30] with extended key 20 keep the
                        // features at indices 3, 2 and 0. An empty result stays an empty set here,
                        // not null.
                        for (int i = value.Count - 1; i >= 0; i--)
                        {
                            QuadriFeatureItem fi = value.GetItemFromIndex(i);
                            if (!extendedFTypes.ContainsKey(fi.FeatureTypeId) &&
                                (m_filterQuery == null || fi.IsInsideQuery(m_filterQuery)))
                                m_features.AddItem(fi);
                        }
                    }
                    else
                        m_features = null;
                }
                else
                    m_features = value;

                InstallFeatureSet();
            }
        }

        /// <summary>
        /// Falls back to the active model when nothing is loaded, so callers still get a model for
        /// an empty table.
        /// </summary>
        public QuadriModel Model
        {
            get
            {
                QuadriModel ret = m_features?.Model;
                if (ret == null)
                {
                    ret = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;
                }
                return ret;
            }
        }

        /// <summary>
        /// Lets code outside this class mark its own model edits so CurrentSelectionChanged skips
        /// them.
        /// </summary>
        public bool ObjModifiedByThisEditor
        {
            get { return m_objModifiedByThisControl; }
            set
            {
                m_objModifiedByThisControl = value;
            }
        }

        public bool ObjIsSelectedByThisControl
        {
            get { return m_objectSelectedByThisControl; }
        }
        private QuadriSelection m_selection = null;

        /// <summary>
        /// Null clears the table, but only if something is shown. Otherwise the model is looked up
        /// by the selection's ModelId, with the active model as fallback. An unresolved model also
        /// clears the table, and a resolved one has its matching features pushed through the
        /// Features setter.
        /// </summary>
        public QuadriSelection Selection
        {
            get
            {
                return m_selection;
            }

            set
            {
                m_selection = value;
                if (value == null)
                {
                    if (m_features != null)
                        Reset();
                }
                else
                {
                    QuadriModel model = UtilFunc.FindModelOrDefault(m_selection.ModelId,
                                                                                         Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
                    if (model == null)
                    {
                        if (m_features != null)
                            Reset();
                    }
                    else
                    {
                        QuadriFeatureSet fSet = model.Project.GetFeaturesBySelection(m_selection,
                                                                                                              model.TaskTree);
                        Features = fSet;
                    }
                }
            }
        }

        /// <summary>
        /// Command added to the dock panel's popup menu in ShowPanelPopupMenu.
        /// </summary>
        private ToogleToolBarCommand m_toogleToolBar = new ToogleToolBarCommand();

        /// <summary>
        /// Row visibility comes from the populator, and handled tells the grid whether that answer
        /// replaces its own filtering.
        /// </summary>
        private void OnRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            bool handled;
            e.Visible = DataPopulator.RowIsVisible(sender as GridView, e.ListSourceRow, out handled);
            e.Handled = handled;
        }

        /// <summary>
        /// Handled is always true, so the grid's own equal-value merging is never used and the
        /// populator decides each pair of rows.
        /// </summary>
        private void OnCellMerge(object sender, CellMergeEventArgs e)
        {
            GridView view = sender as GridView;
            object row1 = view.GetRow(e.RowHandle1);
            object row2 = view.GetRow(e.RowHandle2);

            e.Merge = DataPopulator.CellMerge(row1, row2, e.Column);
            e.Handled = true;
        }

        /// <summary>
        /// Selected cells keep the grid's selection colors. Other cells are grayed when they cannot
        /// be edited: the model is not editable, there is no concrete feature, the feature is
        /// read-only, or its state is neither Created nor Unchanged and its ID is not in
        /// FeatureIDsOpenForCorrection. Example: such a server feature is gray until
        /// OnCorrectVersion adds its ID. Background color then marks cell ownership, and historical
        /// rows use italics.
        /// </summary>
        private void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
        {

            var view = sender as GridView;
            if (view.IsCellSelected(e.RowHandle, e.Column))
                return;

            object row = view.GetRow(e.RowHandle);

            if (row == null)
                return;

            // m_features may be null here, so a null model is passed on.
            bool canEdit = TransactionManager.Ins.CanEditFeature(this, m_features?.Model);
            if (canEdit)
            {
                QuadriFeatureItem fi = DataPopulator.GetConcreteFeature(row);
                canEdit = fi != null && !fi.ReadOnly;

                if (canEdit)
                {
                    bool isServerFeature = (fi.FeatureState != QuadriItemServerState.Created &&
                                                                     fi.FeatureState != QuadriItemServerState.Unchanged);
                    if (isServerFeature)
                    {
                        if (fi.Project.FeatureIDsOpenForCorrection == null ||
                            !fi.Project.FeatureIDsOpenForCorrection.Contains(fi.FeatureId))
                            canEdit = false;
                    }
                }
            }

            if (!canEdit)
                e.Appearance.ForeColor = Color.Gray;

            // External-feature cells are aqua and cells with no owning feature light gray.
            // BackColor2 is set equal so any gradient paints as one solid color.
            OnwerCellType ownerType = DataPopulator.GetOnwerCellType(row, e.Column);
            switch (ownerType)
            {
                case OnwerCellType.CellBelongToExternalFeature:
                    e.Appearance.BackColor = Color.Aqua;
                    e.Appearance.BackColor2 = e.Appearance.BackColor;
                    break;
                case OnwerCellType.CellBelongToNoFeature:
                    e.Appearance.BackColor = Color.LightGray;
                    e.Appearance.BackColor2 = e.Appearance.BackColor;
                    break;
            }

            if (DataPopulator.IsHistoricalFeature(row))
            {
                if (m_historicalFont == null)
                    m_historicalFont = new Font(AppearanceObject.DefaultFont, FontStyle.Italic);

                e.Appearance.Font = m_historicalFont;
            }
        }

        /// <summary>
        /// Keeps an earlier cancel. Otherwise it allows editing only when the populator accepts the
        /// cell under the selected template, TransactionManager allows edits on the active model,
        /// and the row has a concrete feature that UtilFunc.CanEditServerFeature accepts. The first
        /// failing check cancels.
        /// </summary>
        private void OnShowingEditor(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
                return;

            var view = sender as GridView;
            object row = view.GetRow(view.FocusedRowHandle);

            e.Cancel = !DataPopulator.CanEditCell(row, view.FocusedColumn, SelectedTemplate);
            if (!e.Cancel)
            {
                // Checks the active model, not m_features.Model as OnRowCellStyle does.
                e.Cancel = !TransactionManager.Ins.CanEditFeature(this, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
                if (!e.Cancel)
                {
                    QuadriFeatureItem fi = DataPopulator.GetConcreteFeature(row);
                    e.Cancel = fi == null || !UtilFunc.CanEditServerFeature(fi);
                }
            }
        }

        /// <summary>
        /// Runs after the editor opens, so the populator can set up the live editor for the focused
        /// cell.
        /// </summary>
        private void OnShownEditor(object sender, EventArgs e)
        {
            var view = sender as GridView;
            object row = view.GetRow(view.FocusedRowHandle);

            DataPopulator.InitEditor(row, view.FocusedColumn, view.ActiveEditor, this);
        }

        /// <summary>
        /// Opens the query dialog modally on m_filterQuery, creating the query first if there is
        /// none. The dialog's result is not read; the query's state after it closes is applied. The
        /// filter button's caption names a single chosen task definition, else a single feature
        /// type group, else a single selected feature type with a nonzero selection mode. Without a
        /// name it shows the match count, for example "12 &lt;Items&gt;". Reload then prunes the
        /// shown features to the filter.
        /// </summary>
        private void OnFilter(object sender, ItemClickEventArgs e)
        {
            QuadriModel model = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;
            if (model != null)
            {
                Cyvovo.Novapoint.Core.Tools.FeatureQueryForm fqForm = new Cyvovo.Novapoint.Core.Tools.FeatureQueryForm();
                var setupArgs = new FeatureQuerySetupArgs(null, null, false, false);

                if (m_filterQuery == null)
                    m_filterQuery = new QuadriSelection();

                fqForm.Initialize(model, m_filterQuery, setupArgs);
                fqForm.StartPosition = FormStartPosition.CenterParent;
                fqForm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);

                ChoosenIdSet tdIds = m_filterQuery.ChoosenTaskDefinitionIds;
                bool foundName = false;
                // When exactly one task definition is chosen, groups and feature types are not
                // tried even if that definition is not found, and the count caption is used.
                if (tdIds != null && tdIds.Count == 1)
                {
                    QuadriTaskDefinition td = model.TaskTree.TaskIndex.FindTaskDefinition(tdIds.First());
                    if (td != null)
                    {
                        m_btnFilter.Caption = Properties.Resources.ViewContentFor + td.Name;
                        foundName = true;
                    }
                }
                else
                {
                    ChoosenIdSet fgIds = m_filterQuery.ChoosenFeatureTypeGroupIds;
                    if (fgIds != null && fgIds.Count == 1)
                    {
                        QuadriFeatureTypeGroup fg;
                        if (model.Project.FeatureTypeGroups.TryGetGroup(fgIds.First(), out fg))
                        {
                            m_btnFilter.Caption = Properties.Resources.ViewContentFor + fg.Name;
                            foundName = true;
                        }
                    }
                    else
                    {
                        SelectedFeatureTypeCollection sftCollection = m_filterQuery.FeatureQuery.SelectedFeatureTypes;
                        if (sftCollection != null && sftCollection.Count == 1)
                        {
                            SelectedFeatureType sft = sftCollection.First();
                            QuadriFeatureTypeItem fType;
                            if (sft.SelectionMode != 0 && model.Project.FeatureTypes.TryGetValue(sft.FeatureTypeId, out fType))
                            {
                                m_btnFilter.Caption = Properties.Resources.ViewContentFor + fType.Name;
                                foundName = true;
                            }
                        }
                    }
                }

                // A query that matches nothing clears the filter and reloads from the current
                // selection, instead of showing an empty table.
                if (!foundName)
                {
                    var qFSet = model.Project.GetFeaturesBySelection(m_filterQuery, model.TaskTree);
                    var fNum = qFSet.Count;
                    if (fNum == 0)
                    {
                        OnClearFilter(null, null);
                        return;
                    }

                    m_btnFilter.Caption = Properties.Resources.ViewContentFor + fNum.ToString() + " " + Properties.Resources.Items;
                }
                Reload(ReloadReason.InternalChanged);
            }
        }

        /// <summary>
        /// The same button opens the column chooser or closes it if it is already open.
        /// </summary>
        private void OnColumnChooser(object sender, ItemClickEventArgs e)
        {
            if (m_featureView.CustomizationForm == null)
                m_featureView.ShowCustomization();
            else
                m_featureView.DestroyCustomization();
        }

        /// <summary>
        /// The cast relies on the banded view creating a BandedCustomizationFormEx. A MouseMove
        /// handler on that form's column list shows a hint with Resources.In followed by the owning
        /// band caption of the column under the cursor, and hides it over empty space.
        /// </summary>
        private void OnShowCustomizationForm(object s, EventArgs a)
        {
            BandedCustomizationFormEx form = (BandedCustomizationFormEx)m_featureView.CustomizationForm;
            form.FeatureControl = this;

            var box = form.Columns;
            box.ToolTipController = m_toolTipController;
            box.MouseMove += (sender1, e) =>
            {
                ListBoxControl lb = sender1 as ListBoxControl;
                Point p = new Point(e.X, e.Y);
                // IndexFromPoint returns -1 when no item is under the cursor.
                int index = lb.IndexFromPoint(p);
                if (index != -1)
                {
                    var col = lb.GetItem(index) as BandedGridColumn;
                    if (col != null)
                    {
                        m_toolTipController.ShowHint(Properties.Resources.In + col.OwnerBand.Caption,
                                                                 lb.PointToScreen(p));
                    }
                }
                else
                {
                    m_toolTipController.HideHint();
                }
            };
        }

        /// <summary>
        /// Does nothing without a filter. Otherwise it resets the caption to all items and reloads
        /// from the full current selection.
        /// </summary>
        private void OnClearFilter(object sender, ItemClickEventArgs e)
        {
            if (m_filterQuery != null)
            {
                m_filterQuery = null;
                m_btnFilter.Caption = Properties.Resources.ViewContentFor + Properties.Resources.AllItems;
                LoadFromSet(SelectManager.Instance.CurrentSelection.AllObjectItems, false);
            }
        }

        /// <summary>
        /// A null message from the populator means the value is valid. Any other text becomes the
        /// error shown for the cell.
        /// </summary>
        private void OnValidatingEditor(object sender,
            DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            var view = sender as GridView;
            object row = view.GetRow(view.FocusedRowHandle);
            string errorMessage = DataPopulator.Validate(row, view.FocusedColumn, e.Value);
            e.Valid = errorMessage == null;
            if (!e.Valid)
                e.ErrorText = errorMessage;
        }

        private void OnInvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // Shows the validation error text to the user rather than using the grid's default
            // reaction to an invalid value.
            e.ExceptionMode = ExceptionMode.DisplayError;
        }


        /// <summary>
        /// Opens a transaction and model update on the shown model before a cell write, and raises
        /// the self-modification flag even when no features are loaded. Every call must be matched
        /// by EndSetValue, since the flag and the transaction are cleared only there.
        /// </summary>
        public void BeginSetValue(Object row, GridColumn col)
        {
            if (m_features != null)
            {
                QuadriModel model = m_features.Model;
                TransactionManager.Ins.BeginEdit(this, model);
                model.BeginUpdate();
            }
            m_objModifiedByThisControl = true;
        }

        /// <summary>
        /// Closes the transaction and then the model update, refreshes the grid values and lowers
        /// the flag.
        /// </summary>
        public void EndSetValue(object row, GridColumn col)
        {
            if (m_features != null)
            {
                QuadriModel model = m_features.Model;
                TransactionManager.Ins.EndEdit(this, model);
                model.EndUpdate();
            }

            m_featureView.RefreshData();
            m_objModifiedByThisControl = false;
        }

        /// <summary>
        /// Ignored while the grid is loading. Otherwise the selected features replace the global
        /// selection, with the flag raised so CurrentSelectionChanged does not reload. With exactly
        /// one feature, a station marker is placed for the focused column.
        /// </summary>
        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (this.m_inloadingSection)
                return;

            var view = sender as GridView;
            List<QuadriFeatureItem> selFeatures = DataPopulator.GetSelectedFeatures(view);
            if (selFeatures != null)
            {
                List<SelectedItemBase> selItems = new List<SelectedItemBase>(selFeatures.Count);
                foreach (QuadriFeatureItem fi in selFeatures)
                    selItems.Add(new SelectedItemBase(fi));

                m_objectSelectedByThisControl = true;
                SelectManager.Instance.MultipleItemsChosen(selItems, ItemCombinationMethod.Replace);
                m_objectSelectedByThisControl = false;

                // Markers are drawn only for a single feature, since a station value belongs to
                // one row.
                if (selFeatures.Count == 1)
                    CreateStationMarker(view, view.FocusedColumn);
            }
        }

        /// <summary>
        /// Only with cell merging on is a change of focused row object treated as a selection
        /// change. With merging off it is ignored here. It passes null args, which
        /// OnSelectionChanged does not read.
        /// </summary>
        private void OnFocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            if (m_inloadingSection || !m_featureView.OptionsView.AllowCellMerge)
                return;

            OnSelectionChanged(sender, null);
        }


        /// <summary>
        /// A link value that is a feature selects that feature. A ListWrapper selects the
        /// associated feature of each association attribute in its list, from the last to the
        /// first, and skips attributes of other kinds. An empty list does nothing, but a list
        /// without associations still passes an empty list to SelectManager.
        /// </summary>
        public void HyperLinkItem_OpenLink(object sender, OpenLinkEventArgs e)
        {
            QuadriFeatureItem fi = e.EditValue as QuadriFeatureItem;
            if (fi != null)
            {
                m_objectSelectedByThisControl = true;
                SelectManager.Instance.ItemChosen(new SelectedItemBase(fi), ItemCombinationMethod.Replace);
                m_objectSelectedByThisControl = false;
            }
            else
            {
                AttributeTypeColumnInfo.ListWrapper obj = e.EditValue as AttributeTypeColumnInfo.ListWrapper;
                if (obj != null)
                {
                    QuadriAttributeList attrList = obj.List;
                    if (attrList.Count > 0)
                    {
                        List<SelectedItemBase> selItems = new List<SelectedItemBase>(attrList.Count);
                        for (int i = attrList.Count - 1; i >= 0; i--)
                        {
                            QuadriAssociationAttribute asscAttr = attrList.GetAttributeAt(i) as QuadriAssociationAttribute;
                            if (asscAttr != null)
                                selItems.Add(new SelectedItemBase(asscAttr.AssociatedFeature));
                        }

                        m_objectSelectedByThisControl = true;
                        SelectManager.Instance.MultipleItemsChosen(selItems, ItemCombinationMethod.Replace);
                        m_objectSelectedByThisControl = false;
                    }
                }
            }
        }

        /// <summary>
        /// The main part of the Templates button saves the current grid layout under a new name.
        /// The dialog checks names with TemplateManager.IsValidTemplateName, and nothing is saved
        /// unless it returns OK.
        /// </summary>
        private void OnSaveToTemplate(object sender, ItemClickEventArgs e)
        {
            NewSettingForm form = new NewSettingForm(name => { return TemplateManager.Ins.IsValidTemplateName(name); });

            System.Windows.Forms.DialogResult res = form.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);

            if (res == DialogResult.OK)
            {
                TemplateManager.Ins.SaveAsNewTemplate(form.SettingName, m_featureTable.MainView as GridView);
            }
        }

        /// <summary>
        /// Rebuilds the menu each time it opens. Predefined templates come first, then user
        /// templates after one separator, and the current template is checked. The menu ends with
        /// save-to-current and manage after a separator. Example: predefined P1 and P2 with user U1
        /// give P1, P2 | U1 | save, manage.
        /// </summary>
        private void OnShowTemplateMenu(object sender, CancelEventArgs e)
        {
            m_templateMenu.ClearLinks();
            foreach (var kvp in TemplateManager.Ins.Templates)
            {
                if (!TemplateManager.Ins.IsPredefined(kvp.Value))
                    continue;
                var menuItem = new BarCheckItem()
                {
                    Caption = kvp.Key,
                    Tag = kvp.Value,
                    Checked = TemplateManager.Ins.IsCurrent(kvp.Value)
                };

                menuItem.ImageOptions.Image = Properties.Resources.template_16x16;
                menuItem.ImageOptions.LargeImage = Properties.Resources.template_32x32;

                menuItem.ItemClick += this.OnSelectTemplate;
                m_templateMenu.AddItem(menuItem);
            }

            // True until the first user template is added, so only that item starts a group.
            bool bGrouped = true;
            foreach (var kvp in TemplateManager.Ins.Templates)
            {
                if (TemplateManager.Ins.IsPredefined(kvp.Value))
                    continue;

                var menuItem = new BarCheckItem()
                {
                    Caption = kvp.Key,
                    Tag = kvp.Value,
                    Checked = TemplateManager.Ins.IsCurrent(kvp.Value)
                };

                menuItem.ImageOptions.Image = Properties.Resources.template_16x16;
                menuItem.ImageOptions.LargeImage = Properties.Resources.template_32x32;

                menuItem.ItemClick += this.OnSelectTemplate;
                if (bGrouped)
                {
                    m_templateMenu.AddItem(menuItem).BeginGroup = true;
                    bGrouped = false;
                }
                else
                    m_templateMenu.AddItem(menuItem);
            }

            // Save-to-current is disabled when the current template is predefined, because
            // OnSaveToCurrentTemplate refuses to overwrite those.
            m_btnSave2CurrentTemplate.Enabled = !TemplateManager.Ins.IsPredefined(TemplateManager.Ins.CurrentTemplate);
            m_templateMenu.AddItem(m_btnSave2CurrentTemplate).BeginGroup = true;
            m_templateMenu.AddItem(m_btnManageTemplates);
        }


        /// <summary>
        /// A missing item or a Tag that is not a Template is ignored, and so is the already current
        /// template. Otherwise the template becomes current, the indexer gets its extended types,
        /// the grid is rebuilt and the title updated.
        /// </summary>
        private void OnSelectTemplate(object sender, ItemClickEventArgs e)
        {
            var barItem = e.Item;
            if (barItem == null)
                return;

            Template template = barItem.Tag as Template;
            if (template == null)
                return;

            if (!TemplateManager.Ins.IsCurrent(template))
            {
                TemplateManager.Ins.CurrentTemplate = template;
                m_externalPropIndexer.SetExternalFTypeIds(template.ExtendedPropertyFTypes.Keys);
                Reload(ReloadReason.InternalChanged);
                View.Text = Title;
            }

        }


        /// <summary>
        /// Re-reads the extended types of the current template and rebuilds the grid. It does not
        /// set the title.
        /// </summary>
        public void OnTemplateChanged()
        {
            m_externalPropIndexer.SetExternalFTypeIds(SelectedTemplate.ExtendedPropertyFTypes.Keys);

            Reload(ReloadReason.InternalChanged);
        }

        /// <summary>
        /// Writes the grid layout into the current template and saves all templates. A predefined
        /// template is left unchanged and an error is logged.
        /// </summary>
        private void OnSaveToCurrentTemplate(object sender, ItemClickEventArgs e)
        {
            var template = TemplateManager.Ins.CurrentTemplate;
            if (!TemplateManager.Ins.IsPredefined(template))
            {
                template.Update(m_featureTable.MainView as GridView);

                TemplateManager.Ins.Save();
            }
            else
                SegmentEditorControl.UserLog.Error(Properties.Resources.CannotModifyPredefinedTemplate);

        }

        /// <summary>
        /// With merging on, markers follow selection changes instead, so here they are only placed
        /// when merging is off.
        /// </summary>
        private void OnFocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            if (!m_featureView.OptionsView.AllowCellMerge)
            {
                GridView view = sender as GridView;
                CreateStationMarker(view, e.FocusedColumn);
            }
        }


        /// <summary>
        /// At most one marker exists, since CreateStationMarker always removes the previous one
        /// first.
        /// </summary>
        private LogItemMarker m_stationMarker = null;
        /// <summary>
        /// A marker is placed only for a station-position column whose focused cell holds a double
        /// and whose row has an alignment. ComputePosition turns that value into a position on the
        /// ref link, where a chainage marker is placed. The flag is raised during setup so the
        /// model change counts as this control's own.
        /// </summary>
        private void CreateStationMarker(GridView view, GridColumn col)
        {
            ClearMarker();
            if (DataPopulator.IsStationPositionColumn(col))
            {
                var row = view.GetRow(view.FocusedRowHandle);
                if (row == null)
                    return;

                AlignmentWraper refLink = DataPopulator.GetAlignment(row);
                if (refLink != null)
                {
                    var val = view.GetRowCellValue(view.FocusedRowHandle, col);
                    if (val is double)
                    {
                        double pos = refLink.ComputePosition((double)val);
                        try
                        {
                            m_objModifiedByThisControl = true;
                            m_stationMarker = UtilFunc.SetupChainageMarker(refLink.RefLink.Model, refLink.RefLink, pos);
                        }
                        finally
                        {
                            m_objModifiedByThisControl = false;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Removes the marker from its model's temporary objects with both flags raised, so the
        /// removal does not reload the grid. The finally block lowers the flags even if removal
        /// throws.
        /// </summary>
        private void ClearMarker()
        {
            if (m_stationMarker != null)
            {
                QuadriModel model = m_stationMarker.Model as QuadriModel;
                try
                {
                    m_objectSelectedByThisControl = true;
                    m_objModifiedByThisControl = true;
                    model.TemporaryObjects.RemoveTemporaryObject(m_stationMarker);
                    m_stationMarker = null;
                }
                finally
                {
                    m_objectSelectedByThisControl = false;
                    m_objModifiedByThisControl = false;
                }
            }
        }

        /// <summary>
        /// Closes any in-place editor before the tool switch, and enables cell dragging only when
        /// the shown model, or else the active model, is editable.
        /// </summary>
        public void ActiveToolChanged()
        {
            if (m_featureView.IsEditing)
                m_featureView.HideEditor();

            InitTool();
            m_cellDragValuesHelper.Enable = TransactionManager.Ins.CanEditFeature(this, m_features != null ? m_features.Model : Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
        }
        /// <summary>
        /// With no tool, or a tool other than AddPropertyTool, it only refreshes values and
        /// buttons. With AddPropertyTool, the tool's last query is shown through the Selection
        /// setter, and its last selected features replace the global selection under the flag. An
        /// empty or missing list clears the selection.
        /// </summary>
        private void InitTool()
        {
            var tool = Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool;

            if (tool == null)
            {
                m_featureView.RefreshData();
                UpdateUI();
            }
            else
            {
                var addPropTool = tool as Cyvovo.Beldalio.Core.UI.PropertyEditor.Tool.AddPropertyTool;
                if (addPropTool == null)
                {
                    m_featureView.RefreshData();
                    UpdateUI();
                }
                else
                {
                    Selection = addPropTool.LastSelectedFeatures;

                    try
                    {
                        m_objectSelectedByThisControl = true;

                        var lastSelFeatures = addPropTool.Options.LastSelectedFeatures;
                        if (lastSelFeatures == null || lastSelFeatures.Count == 0)
                            SelectManager.Instance.ClearCurrentSelection();
                        else
                        {
                            List<SelectedItemBase> selItems = new List<SelectedItemBase>(lastSelFeatures.Count);
                            foreach (Cyvovo.Novapoint.Core.QuadriFeatureItem fi in lastSelFeatures)
                                selItems.Add(new SelectedItemBase(fi));

                            SelectManager.Instance.MultipleItemsChosen(selItems, ItemCombinationMethod.Replace);
                        }
                    }
                    finally
                    {
                        m_objectSelectedByThisControl = false;
                    }
                }
            }
        }

        /// <summary>
        /// The main part of the dropdown button runs the popup's query directly, without opening
        /// it.
        /// </summary>
        private void OnSelectFeature(object sender, ItemClickEventArgs e)
        {
            var control = m_btnSelFeatures.DropDownControl as FeatureQueryPopupControl;
            control.DynamicQuery();
        }

        /// <summary>
        /// Passes the grid's filter criteria to the populator. e.Filter itself is left as is.
        /// </summary>
        private void OnSubstituteFilter(object sender, SubstituteFilterEventArgs e)
        {
            DataPopulator.SetFilter(e.Filter);
        }

        /// <summary>
        /// Modal dialog over the main form.
        /// </summary>
        private void OnManageTemplates(object sender, ItemClickEventArgs e)
        {
            TemplateManagerForm form = new TemplateManagerForm();
            form.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
        }

        /// <summary>
        /// Tag is set by OnContextMenuShowing to the clicked row's feature and a property-set
        /// feature type ID. It is null if the menu never offered the command. For each selected
        /// feature that is writable and passes CanEditServerFeature, a property-set feature is
        /// created; failures are logged as warnings. The grid reloads only if at least one was
        /// created. A refused BeginEdit aborts everything.
        /// </summary>
        private void OnNewPropertySet(object sender, ItemClickEventArgs e)
        {
            var pair = e.Item.Tag;
            if (pair == null)
                return;

            KeyValuePair<QuadriFeatureItem, int> kvp = (KeyValuePair<QuadriFeatureItem, int>)pair;
            QuadriModel model = kvp.Key.Model;
            List<QuadriFeatureItem> selFeatures = DataPopulator.GetSelectedFeatures(m_featureView);
            if (selFeatures == null || selFeatures.Count == 0)
                return;

            if (TransactionManager.Ins.BeginEdit(this, model))
            {
                model.BeginUpdate();
                try
                {
                    this.m_objModifiedByThisControl = true;

                    bool createdOne = false;
                    foreach (QuadriFeatureItem fi in selFeatures)
                    {
                        if (!fi.ReadOnly && UtilFunc.CanEditServerFeature(fi))
                        {
                            if (PropertySetFeatureWrapper.CreatePropertySetFeature(fi, kvp.Value) == null)
                                Logger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().Name).Warn(Properties.Resources.CannotCreatePropertySetFeature);
                            else
                                createdOne = true;
                        }
                    }

                    // The reload happens before the update and transaction close in the finally
                    // block.
                    if (createdOne)
                        Reload(ReloadReason.InternalChanged);
                }
                finally
                {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(this, model);
                    m_objModifiedByThisControl = false;
                }
            }
        }

        /// <summary>
        /// Tag holds the extended-property features set by OnContextMenuShowing. An empty or null
        /// list does nothing.
        /// </summary>
        private void OnSelectPropertySet(object sender, ItemClickEventArgs e)
        {
            var data = e.Item.Tag as List<QuadriFeatureItem>;

            if (data == null || data.Count == 0)
                return;

            this.m_objectSelectedByThisControl = true;

            List<SelectedItemBase> selItems = new List<SelectedItemBase>(data.Count);
            foreach (QuadriFeatureItem fi in data)
                selItems.Add(new SelectedItemBase(fi));

            SelectManager.Instance.MultipleItemsChosen(selItems, ItemCombinationMethod.Replace);

            this.m_objectSelectedByThisControl = false;
        }

        /// <summary>
        /// Tag is the row's extended-property feature. A null split result is logged as a warning,
        /// and any other result reloads the grid. The transaction is closed and the flag lowered in
        /// finally.
        /// </summary>
        private void OnSplitPropertySet(object sender, ItemClickEventArgs e)
        {
            var fi = e.Item.Tag as QuadriFeatureItem;
            if (fi == null)
                return;

            QuadriModel model = fi.Model;
            try
            {
                TransactionManager.Ins.BeginEdit(this, model);
                this.m_objModifiedByThisControl = true;
                if (PropertySetFeatureWrapper.SplitPropertySetFeature(fi) == null)
                    Logger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().Name).Warn(Properties.Resources.CannotCreatePropertySetFeature);
                else
                    Reload(ReloadReason.InternalChanged);
            }
            finally
            {
                TransactionManager.Ins.EndEdit(this, model);
                this.m_objModifiedByThisControl = false;
            }
        }


        /// <summary>
        /// Works on the extended-property features of the current grid selection, not on a Tag, and
        /// takes the model from the first of them. The finally block closes the update and
        /// transaction, then reloads, so the grid is rebuilt even if a delete throws.
        /// </summary>
        private void OnDeletePropertySet(object sender, ItemClickEventArgs e)
        {
            List<QuadriFeatureItem> extendFIs = DataPopulator.GetExtendedPropertyFeatures(m_featureView);
            if (extendFIs == null || extendFIs.Count == 0)
                return;

            QuadriModel model = extendFIs[0].Model;
            if (TransactionManager.Ins.BeginEdit(this, model))
            {
                model.BeginUpdate();
                try
                {
                    this.m_objModifiedByThisControl = true;
                    foreach (QuadriFeatureItem fi in extendFIs)
                        fi.Delete();
                }
                finally
                {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(this, model);
                    Reload(ReloadReason.InternalChanged);
                    this.m_objModifiedByThisControl = false;
                }
            }
        }

        /// <summary>
        /// Returns a column only when the selection covers one column. With no selection it uses
        /// the focused cell when the focused row handle is zero or more. One cell, or many cells in
        /// one column, give that column. Example: (r1,A), (r2,A) gives A, while (r1,A), (r1,B)
        /// gives null.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn GetSelectedColumn()
        {
            var view = m_featureView;
            var cells = view.GetSelectedCells();
            GridCell cell = null;
            if (cells == null || cells.Length == 0)
            {
                if (view.FocusedRowHandle >= 0 && view.FocusedColumn != null)
                    cell = new GridCell(view.FocusedRowHandle, view.FocusedColumn);
            }
            else if (cells.Length == 1)
                cell = cells[0];
            else
            {
                HashSet<GridColumn> cols = new HashSet<GridColumn>();
                foreach (GridCell gc in cells)
                    cols.Add(gc.Column);

                if (cols.Count == 1)
                    return cols.First();
            }

            return cell?.Column;
        }

        /// <summary>
        /// Like GetSelectedColumn but for a cell: the focused cell when nothing is selected, the
        /// one cell when exactly one is selected, and null when several are.
        /// </summary>
        public GridCell GetSelectedCell()
        {
            var view = m_featureView;
            var cells = view.GetSelectedCells();
            GridCell cell = null;
            if (cells == null || cells.Length == 0)
            {
                if (view.FocusedRowHandle >= 0 && view.FocusedColumn != null)
                    cell = new GridCell(view.FocusedRowHandle, view.FocusedColumn);
            }
            else if (cells.Length == 1)
                cell = cells[0];

            return cell;
        }

        /// <summary>
        /// Filling needs an editable column, a non-null value to copy, and more than one modifiable
        /// row to copy into. A table with a single modifiable row returns false.
        /// </summary>
        protected bool CanFillColumn(GridCell cell)
        {
            return cell != null && DataPopulator.CanEditColumn(cell.Column)
                                    && m_featureView.GetRowCellValue(cell.RowHandle, cell.Column) != null
                                    && DataPopulator.GetNumberOfModifiableRow(m_featureView, false) > 1;
        }

        /// <summary>
        /// Row menu: every command starts disabled and is enabled from the focused row. Copy
        /// depends only on the view, and paste also needs edit permission. The remaining commands
        /// need a concrete, writable, server-editable feature in an editable model. Their data goes
        /// into the bar buttons' Tags, because a menu click reaches the button's handler through
        /// PerformClick. The column header menu offers only auto number.
        /// </summary>
        private void OnContextMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                object row = m_featureView.GetRow(m_featureView.FocusedRowHandle);
                var fi = DataPopulator.GetConcreteFeature(row);
                bool canEdit = TransactionManager.Ins.CanEditFeature(this, fi?.Model);

                m_mniNewPropertySet.Enabled = false;
                m_mniDeletePropertySet.Enabled = false;
                m_mniSplitPropertySet.Enabled = false;
                m_mniFillColumn.Enabled = false;
                m_mniPaste.Enabled = false;
                m_mniAutoNumber.Enabled = false;
                m_mniCopy.Enabled = ClipbboardUtils.CanCopy(m_featureView);
                m_mniPaste.Enabled = canEdit && ClipbboardUtils.CanPaste(m_featureView, DataPopulator);

                bool hasAccess = fi != null && !fi.ReadOnly && canEdit && UtilFunc.CanEditServerFeature(fi);

                if (hasAccess)
                {
                    var gc = GetSelectedCell();

                    QuadriFeatureItem extFeature = DataPopulator.GetExtendedPropertyFeature(row);
                    // Uses the row's existing extended-property feature type, or else the type the
                    // template assigns to the clicked column. 0 means none applies.
                    int ftypeId = extFeature == null ? DataPopulator.FindExtentedFeatureTypeForColumn(e.HitInfo.Column,
                                                                                                                  SelectedTemplate,
                                                                                                                  fi?.Model)
                                                    : extFeature.FeatureTypeId;
                    m_mniNewPropertySet.Enabled = (ftypeId != 0);
                    if (ftypeId != 0)
                        m_btnNewPropertySet.Tag = new KeyValuePair<QuadriFeatureItem, int>(fi, ftypeId);

                    // Null when the row has no extended feature, which leaves delete and split
                    // disabled.
                    m_btnDeletePropertySet.Tag = extFeature;
                    m_mniDeletePropertySet.Enabled = extFeature != null;

                    m_btnSplitPropertySet.Tag = extFeature;
                    m_mniSplitPropertySet.Enabled = extFeature != null;

                    m_mniFillColumn.Enabled = CanFillColumn(gc);

                    QuadriAttributeType attrType = DataPopulator.GetAttributeType(e.HitInfo.Column);
                    m_btnAutoNumber.Tag = e.HitInfo.Column;
                    // Auto numbering is offered only for integer attribute columns.
                    m_mniAutoNumber.Enabled = ((attrType != null) && (attrType.ValueType == QuadriAttributeValueType.Integer));
                }

                // Set even without edit access, since selecting does not modify. A non-null but
                // empty list still enables the item, and OnSelectPropertySet then returns.
                m_btnSelPropertySet.Tag = DataPopulator.GetExtendedPropertyFeatures(m_featureView);
                m_mniSelPropertySet.Enabled = m_btnSelPropertySet.Tag != null;


                e.Menu.Items.Add(m_mniGotoLocation);
                e.Menu.Items.Add(m_mniNewPropertySet);
                e.Menu.Items.Add(m_mniSelPropertySet);
                e.Menu.Items.Add(m_mniSplitPropertySet);
                e.Menu.Items.Add(m_mniDeletePropertySet);
                e.Menu.Items.Add(m_mniAutoNumber);
                e.Menu.Items.Add(m_mniFillColumn);
                e.Menu.Items.Add(m_mniCopy);
                e.Menu.Items.Add(m_mniPaste);
            }
            else if (e.MenuType == GridMenuType.Column)
            {
                bool canEdit = TransactionManager.Ins.CanEditFeature(this, m_features?.Model);
                QuadriAttributeType attrType = DataPopulator.GetAttributeType(e.HitInfo.Column);
                m_btnAutoNumber.Tag = e.HitInfo.Column;
                m_mniAutoNumber.Enabled = canEdit && attrType != null && attrType.ValueType == QuadriAttributeValueType.Integer;
                e.Menu.Items.Add(m_mniAutoNumber);
            }
        }

        /// <summary>
        /// ClipbboardUtils receives the whole control for pasting, and only the view for copying.
        /// </summary>
        private void OnPatse(object sender, ItemClickEventArgs e)
        {
            ClipbboardUtils.PasteTo(this);
        }

        private void OnCopy(object sender, ItemClickEventArgs e)
        {
            ClipbboardUtils.Copy(m_featureView);
        }

        /// <summary>
        /// Group order for custom-grouped columns comes from the populator.
        /// </summary>
        private void OnCustomColumnGroup(object sender, CustomColumnSortEventArgs e)
        {
            DataPopulator.CustomColumnGroup(this, e);
        }

        /// <summary>
        /// Takes the column from the Tag set by the context menu, clearing it so the next toolbar
        /// click falls back to the selected column. The column must be an integer attribute column.
        /// The suggested start is the smallest existing value in the column, or 0 if every cell is
        /// empty. Each editable row, in traversal order, then gets start, start+step and so on.
        /// Example: values 7, null, 3 suggest 3, and start 10 with step 5 over three editable rows
        /// writes 10, 15, 20.
        /// </summary>
        private void OnAutoNumber(object sender, ItemClickEventArgs e)
        {
            if (!TransactionManager.Ins.CanEditFeature(this, m_features?.Model))
                return;

            DevExpress.XtraGrid.Columns.GridColumn col = m_btnAutoNumber.Tag as DevExpress.XtraGrid.Columns.GridColumn;
            if (col == null)
                col = GetSelectedColumn();
            else
                m_btnAutoNumber.Tag = null;

            QuadriAttributeType attrType;

            if (col == null
                || (attrType = DataPopulator.GetAttributeType(col)) == null)
            {
                Cyvovo.Core.UI.VnMessageBox.Show(Properties.Resources.SelectAttrCol,
                                                  Properties.Resources.Error,
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Error);
                return;
            }

            if (attrType.ValueType != QuadriAttributeValueType.Integer)
            {
                Cyvovo.Core.UI.VnMessageBox.Show(Properties.Resources.SelectIntAttrCol,
                                                 Properties.Resources.Error,
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Error);
                return;
            }
            int startOrder = Int32.MaxValue;
            DevExUtil.TraverseRow(m_featureView, (Object row, int rowHandle) =>
            {
                object val = m_featureView.GetRowCellValue(rowHandle, col);
                // The cast assumes the column's non-null values are boxed ints.
                if (val != null && startOrder > (int)val)
                    startOrder = (int)val;

                return true;
            }, true);

            if (startOrder == Int32.MaxValue)
                startOrder = 0;

            AutomaticOrderNumber dlg = new AutomaticOrderNumber(startOrder);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog's result values are read from static members of AutomaticOrderNumber,
                // not from the instance.
                startOrder = AutomaticOrderNumber.StartNumber;
                int step = AutomaticOrderNumber.Step;
                var model = m_features.Model;

                try
                {
                    // The undo description reads like "<button>: <column>(10...)".
                    TransactionManager.Ins.BeginEdit(this, model, string.Format("{0}: {1}({2}...)",
                                                                                        m_btnAutoNumber.Caption,
                                                                                        col.Caption,
                                                                                        startOrder));
                    model.BeginUpdate();
                    this.m_objModifiedByThisControl = true;

                    DevExUtil.TraverseRow(m_featureView, (Object row, int rowHandle) =>
                    {
                        if (DataPopulator.CanEdit(row))
                        {
                            DataPopulator.SetAttribute(row, col, startOrder);
                            // Rows that cannot be edited are skipped without using up a number.
                            startOrder += step;
                        }

                        return true;
                    }, true);
                }
                finally
                {
                    TransactionManager.Ins.EndEdit(this, model);
                    model.EndUpdate();
                    m_featureView.RefreshData();
                    this.m_objModifiedByThisControl = false;
                }
            }
        }

        /// <summary>
        /// Copies the value of the single selected cell to the same column in every editable row,
        /// the source row included, in one transaction described as "&lt;button&gt;: &lt;column&gt;
        /// = &lt;value&gt;". CanFillColumn must accept the cell first.
        /// </summary>
        private void OnFillColumn(object sender, ItemClickEventArgs e)
        {
            if (m_features == null)
                return;

            GridCell cell = GetSelectedCell();
            if (!CanFillColumn(cell))
                return;

            QuadriModel model = m_features.Model;
            try
            {
                object val = m_featureView.GetRowCellValue(cell.RowHandle, cell.Column);
                TransactionManager.Ins.BeginEdit(this, model,
                    string.Format("{0}: {1} = {2}", m_btnFillColumn.Caption, cell.Column.Caption, val));
                model.BeginUpdate();

                var fillFIds = model.Project.FeatureIDsOpenForCorrection;

                this.m_objModifiedByThisControl = true;

                DevExUtil.TraverseRow(m_featureView, (Object row, int rowHandle) =>
                {
                    if (DataPopulator.CanEdit(row))
                        DataPopulator.SetAttribute(row, cell.Column, val);

                    return true;
                }, true);

            }
            finally
            {
                TransactionManager.Ins.EndEdit(this, model);
                model.EndUpdate();
                m_featureView.RefreshData();
                this.m_objModifiedByThisControl = false;
            }
        }



        /// <summary>
        /// Puts the IDs of the selected features into the project's correction list, replacing any
        /// earlier list. OnRowCellStyle then stops graying those server features. With no selection
        /// the list is kept. LayoutChanged repaints so the styling updates.
        /// </summary>
        private void OnCorrectVersion(object sender, ItemClickEventArgs e)
        {
            List<QuadriFeatureItem> selFeatures = DataPopulator.GetSelectedFeatures(m_featureView);

            if (selFeatures != null && selFeatures.Count >= 1)
            {
                List<int> openForEditFeaturIds = new List<int>(selFeatures.Count);
                foreach (QuadriFeatureItem feature in selFeatures)
                {
                    openForEditFeaturIds.Add(feature.FeatureId);
                }

                selFeatures[0].Project.FeatureIDsOpenForCorrection = openForEditFeaturIds;
            }

            m_featureView.LayoutChanged();
        }

        /// <summary>
        /// Picks the populator from the check state and gives it the external-property indexer,
        /// which the new instance may not have yet. Then it rebuilds the grid with that populator.
        /// </summary>
        private void OnToggleGroupEqualFeatures(object sender, ItemClickEventArgs e)
        {
            if (m_btnToogleGroupEqualFeature.Checked)
            {
                m_dataPopulator = GroupDataPopulator.Ins;
            }
            else
            {
                m_dataPopulator = Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor.DataPopulator.Ins;
            }

            m_dataPopulator.ExternalPropIndexer = m_externalPropIndexer;
            Reload(ReloadReason.InternalChanged);
        }

        /// <summary>
        /// Mirrors the check button into the grid's merge option. This option also decides whether
        /// focus changes or column changes drive markers.
        /// </summary>
        private void OnToggleMergeCell(object sender, ItemClickEventArgs e)
        {
            m_featureView.OptionsView.AllowCellMerge = m_btnToggleMergeCell.Checked;
        }

        /// <summary>
        /// Combines the bounding boxes of the distinct selected features. If there are any, it
        /// zooms the active or first open zoomer to them. extents stays null when no feature was
        /// found.
        /// </summary>
        private void OnGotoLocations(object sender, ItemClickEventArgs e)
        {
            BoundingBox3D extents = null;
            var checkedFeatures = new HashSet<QuadriBaseObjectItem>();
            List<QuadriFeatureItem> selFeatures = DataPopulator.GetSelectedFeatures(m_featureView);
            foreach (QuadriFeatureItem fi in selFeatures)
            {
                if (fi != null && !checkedFeatures.Contains(fi))
                {
                    UtilFunc.Expand(ref extents, fi.BoundingBox);
                    checkedFeatures.Add(fi);
                }
            }

            if (extents != null)
            {
                var zoomer = UtilFunc.GetActiveOrFirstOpenZoomer();
                if (zoomer != null)
                    zoomer.ZoomToExtent(extents);
            }
        }

        /// <summary>
        /// The dock localizer needs a string for the toolbar toggle command's ID. When it has none,
        /// the localizer's non-public AddString method is called through reflection with the
        /// toolbar's text, so later menus find the string. The toggle command for m_toolbar is then
        /// added to the menu.
        /// </summary>
        public void ShowPanelPopupMenu(DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs e)
        {
            var localizer = DockManagerLocalizer.Active;
            if (localizer != null && string.IsNullOrEmpty(localizer.GetLocalizedString(m_toogleToolBar.ThisId)))
            {
                var type = localizer.GetType();
                var method = type.GetMethod("AddString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                method.Invoke(localizer, new object[] { m_toogleToolBar.ThisId, this.m_toolbar.Text });
            }

            e.Menu.Add(m_toogleToolBar, m_toolbar);
        }
    }
}
