/*
 * Hosts the grids where feature-to-feature conversion rules of a Conversion are edited.
 * InitControl clears the static attribute caches and unbinds the feature grid. It then fills the
 * grids through PopulateFeature2Feature, applies ReadOnly and sets each row's net-element cells
 * from the source feature type's first spatial attribute. ReInitControl repeats the population and
 * row pass for a new Conversion, keeping the caches, and clears the reorder state before
 * SetEditMode. The combo-box helpers load an attribute picker from
 * ConversionSetAdapter.GetAttributeComboItems for one column and select the entry whose ids match
 * the stored rule. They then detach the listed Validating handlers and attach the one for that
 * column's role.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Cyvovo.Core;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler.Rep;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.ConversionSetAdapters;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.Dtos;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.ModelAttributeTypes.Interfaces;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Common;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Feature2Feature;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Helpers;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Views;
using Cyvovo.Novapoint.Core.IO.Serializers.NovapointTask;
using Cyvovo.Novapoint.Core.IO.Serializers.NovapointTask.Dto;
using Cyvovo.Novapoint.Core.IO.TaskConvertCoreLib;
using Cyvovo.Novapoint.Core.IO.TaskConvertCoreLib.MatchConversion;
using Cyvovo.Novapoint.Core.QuadriModel.Descriptors.Attributes;
using Cyvovo.Novapoint.Core.QuadriModel.Descriptors.FeatureTypes;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Resources.InitialResources;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Feature2FeatureControl : UserControl
    {
        /// <summary>
        /// Set when rule data has changed; it is not touched in the methods here.
        /// </summary>
        private bool m_Dirty;
        /// <summary>
        /// Becomes true near the end of InitControl, once the grids are filled and formatted, and
        /// is never cleared by ReInitControl.
        /// </summary>
        private bool m_Populated;
        /// <summary>
        /// Cleared by ReInitControl together with the reorder mode flags.
        /// </summary>
        private bool m_IsReordered;
        /// <summary>
        /// Reorder mode state; ReInitControl switches it off and leaves barCheckItem_ReOrder
        /// enabled and unchecked to match.
        /// </summary>
        private bool m_ReOrderModeEnabled;
        /// <summary>
        /// Cleared by ReInitControl so a reinitialized control starts with no pending grid edits.
        /// </summary>
        private bool m_GridEdited;
        /// <summary>
        /// Maps one int id to another; the methods here neither fill nor read it.
        /// </summary>
        private Dictionary<int, int> m_SourceFeatureTypePids;
        /// <summary>
        /// Source feature type rows kept in key order by a string key; the methods here neither
        /// fill nor read it.
        /// </summary>
        private SortedList<string, ConversionFileDomain.FeatureCatalog.FeatureTypesRow> m_SourceFeatureTypes;
        /// <summary>
        /// Binding source for the attribute grid of the currently selected rule.
        /// </summary>
        private BindingSource m_CurrentFeatureAttributes;
        /// <summary>
        /// Binding source for the multiple-attributes grid of the currently selected rule.
        /// </summary>
        private BindingSource m_CurrentMultipleAttributes;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool m_disable_grid_feature_cell_validating = false;

        /// <summary>
        /// Checkbox column for the rule's active flag.
        /// </summary>
        protected DataGridViewCheckBoxColumn m_activeFeatureRuleCol;
        protected DataGridViewCheckBoxColumn m_makeLocAttrFeatureRuleCol;
        /// <summary>
        /// These three caches are static, so every instance of the control shares them. Any call to
        /// InitControl replaces all three with empty dictionaries, which also empties them for
        /// other open instances. ReInitControl leaves them as they are.
        /// </summary>
        private static Dictionary<string, List<string>> m_AttributeNames;
        private static Dictionary<string, List<string>> m_AttributeNameValues;
        private static Dictionary<string, List<string>> m_AttributeValues;
        /// <summary>
        /// The conversion being edited. Its ConversionSet, SourceFeatureCatalog and SourceModel are
        /// read directly, so it must be set before any row helper or combo helper runs.
        /// </summary>
        private Conversion m_Conversion;

        /// <summary>
        /// Stays -1 until InitControl sets it to VIEW_SINGLE_CONVERSION_KEYS_PER_RULE (0).
        /// ReInitControl does not reset it, so the current view mode survives a reinit.
        /// </summary>
        private int m_ShowModeIndex = -1;
        /// <summary>
        /// Column view models; InitControl replaces the list with a new empty one, and
        /// ReInitControl keeps the existing one.
        /// </summary>
        private List<CfeColumnViewModel> m_Columns = new List<CfeColumnViewModel>();

        #region Column defines
        /// <summary>
        /// Checkbox column bound to a rule's create-net-element flag.
        /// </summary>
        protected DataGridViewCheckBoxColumn m_createNetElementRuleCol;
        /// <summary>
        /// Grid column names used as cell keys. For example, COL_CREATE_NET_ELEMENTS indexes the
        /// cell in DisableCreateNetElements, while the topology-level and ref-link cells are looked
        /// up through the F2F table's own column names.
        /// </summary>
        private const string COL_ACTIVE = "ColActive";
        private const string COL_CREATE_NET_ELEMENTS = "ColCreateNetElements";
        private const string COL_NET_ELEMENT_TOPOLOGY_TYPE = "NetElementTopologyLevel";
        private const string COL_REF_LINK_PART_TYPE = "RefLinkPartType";
        private const string COL_UNDER_CONSTRUCTION_PERSISTABLE = "ColUnderConstructionPersistable";
        private const string COL_CURRENT = "Current";
        private const string COL_DESTINATION_ATTRIBUTE_TYPE_FULLNAME = "DestinationAttributeTypeFullName";
        private const string COL_DESTINATION_ATTRIBUTE_NAME = "DestinationAttributeName";
        private const string COL_SOURCE_ATTRIBUTE_TYPE = "SourceAttributeType";
        private const string COL_SOURCE_ATTRIBUTE_NAME = "SourceAttributeName";
        private const string COL_SOURCE_ATTRIBUTE_VALUE = "SourceAttributeValue";
        private const string COL_SOURCE_ATTRIBUTE_VALUE_ENUMS = "SourceAttributeValueEnums";
        private const string COL_PRECONVERT = "PRECONVERT";
        private const string COL_FORMAT = "FORMAT";
        private const string COL_MAPPING = "MAPPING";
        private const string COL_DEFAULT_VALUE = "DestinationDefaultValue";
        private const string COL_MAKE_LOCATIONAL_ATTRIBUTES = "ColMakeLocationalAttributes";
        private const string COL_ATTRIBUTE_FOR_RELATIVE_START = "AttributeForRelativeStart";
        private const string COL_ATTRIBUTE_FOR_ABSOLUTE_START = "AttributeForAbsoluteStart";
        private const string COL_ATTRIBUTE_FOR_RELATIVE_END = "AttributeForRelativeEnd";
        private const string COL_ATTRIBUTE_FOR_ABSOLUTE_END = "AttributeForAbsoluteEnd";
        private const string COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION = "AttributeForRelativeAssociation";
        #endregion

        private const string INSERT_UNIQUE = "*";
        private const int CadCurveTypeId = 1000213;
        private const int DesignCurveTypeId = 1000194;
        /// <summary>
        /// Indices of selected rows, paired with the m_bMultiSel flag below.
        /// </summary>
        private List<int> m_listRowSel = new List<int>();
        private bool m_bMultiSel;

        // View modes
        private const int VIEW_SINGLE_CONVERSION_KEYS_PER_RULE = 0;
        /// <summary>
        /// View mode ids stored in m_ShowModeIndex. The single-key view (0) is the one InitControl
        /// selects.
        /// </summary>
        private const int VIEW_MULTIPLE_CONVERSION_KEYS_PER_RULE = 1;
        private const int VIEW_ATTRIBUTES_CONVERSION_PER_FEATURE = 2;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private SplitContainer splitContainer;
        private DataGridView gridFeatures;
        private Label lblRowCount;
        private SplitContainer splitContainer2;
        private DataGridView gridMultipleAttributes;
        private Button btnMultipleAddRow;
        private DataGridView gridAttributes;
        private Button btnAttribute2AttributeAddRow;
        private TableLayoutPanel tableLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private ToolStrip toolStrip1;
        private ToolStripButton m_btnSelectAllRows;
        private ToolStripButton m_bntSelectNoneRows;
        private ToolStripButton m_btnSelectInvertRows;
        private RibbonControl ribbonControl1;
        private BarButtonGroup barButtonGroup1;
        private BarButtonGroup barButtonGroup2;
        private BarButtonItem barButtonItem_NewRule;
        private BarButtonItem barButtonItem_DeleteRule;
        private BarButtonItem barButtonItem_DeleteAllRules;
        private BarButtonItem barButtonItem_CheckForDuplicates;
        private RibbonPage ribbonPage_ConversionRules;
        private RibbonPageGroup ribbonPageGroup_Rules;
        private RibbonPageGroup ribbonPageGroup_Sorting;
        private BarButtonItem barButtonItem_MoveUp;
        private BarButtonItem barButtonItem_MoveDown;
        private BarCheckItem barCheckItem1;
        private BarCheckItem barCheckItem_ReOrder;
        private BarButtonItem barButtonItem_CreateRulesFromPreviewModel;
        private BarButtonItem barButtonItem_CreateRulesFromTxtFile;
        private BarCheckItem barCheckItem_MatchSpatials;
        private BarButtonItem barButtonItem_SourceFeature;
        private BarButtonItem barButtonItem_DestinationFeature;
        private RibbonPageGroup ribbonPageGroup_CreateRules;
        private RibbonPageGroup ribbonPageGroup_Filtering;
        private BarSubItem barSubItem1;
        private BarSubItem barSubItem2;
        private RibbonGalleryBarItem ribbonGalleryBarItem1;
        private BarStaticItem barStaticItem1;
        private BarStaticItem barStaticItem2;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private BarEditItem barEditItem_View;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RibbonPageGroup ribbonPageGroup_ViewMode;
        private BarButtonItem barButtonItem_AttributeView;
        private BarButtonItem barButtonItem_SpatialAttributeView;
        private BarCheckItem barCheckItem_LocateFeaturesToNetwork;
        private BarCheckItem barCheckItem_CreateNetElements;
        private RibbonPageGroup ribbonPageGroup_Columns;
        private BarEditItem barEditItem1;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private BarCheckItem barCheckItem_ViewSingleConversionKeysPerRule;
        private BarToggleSwitchItem barToggleSwitchItem1;
        private BarCheckItem barCheckItem_ViewMultipleConversionKeysPerRule;
        private BarCheckItem barCheckItem_ViewAttributesConversionPerFeature;
        private BarStaticItem barStaticItem3;
        private BarHeaderItem barHeaderItem1;
        private BarButtonGroup barButtonGroup3;
        private RibbonPageGroup ribbonPageGroup_Windows;

        /// <summary>
        /// Constructor
        /// </summary>
        public Feature2FeatureControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the form
        /// </summary>
        public bool InitControl(Conversion conversion)
        {
            // Init static caches
            m_AttributeNames = new Dictionary<string, List<string>>();
            m_AttributeNameValues = new Dictionary<string, List<string>>();
            m_AttributeValues = new Dictionary<string, List<string>>();

            this.m_Conversion = conversion;
            // Starts a fresh column list, so column models from an earlier conversion do not carry
            // over.
            this.m_Columns = new List<CfeColumnViewModel>();

            // Unbind the data tables first in case we are changing M2C release
            gridFeatures.DataSource = null;

            // Population runs only after the old binding is cleared. The optional columns are then
            // set from the rule data that was just loaded.
            PopulateFeature2Feature();
            // Checks the two optional column toggles when at least one rule already uses
            // locational attributes or net-element creation.
            this.DisplayOptionalColumns();

            // All three grids take the control's ReadOnly setting before any row is styled.
            Common.GridReadOnly(gridFeatures, ReadOnly);
            Common.GridReadOnly(gridAttributes, ReadOnly);
            Common.GridReadOnly(gridMultipleAttributes, ReadOnly);

            // Runs after population because the styling is applied to the live grid rows. Each
            // row's three net-element cells become editable or greyed according to its source
            // feature type.
            foreach (DataGridViewRow row in gridFeatures.Rows)
            {
                DisableCreateNetElements(row);
            }

            // Rules can only be built from a preview model when the conversion has a source model
            // loaded; otherwise the button is disabled.
            barButtonItem_CreateRulesFromPreviewModel.Enabled = this.m_Conversion.SourceModel != null;

            // The grids have been successfully populated
            this.m_Populated = true;
            // The view mode is reset to the single-key view each time InitControl runs. The method
            // has no failing path and always returns true.
            this.m_ShowModeIndex = Feature2FeatureControl.VIEW_SINGLE_CONVERSION_KEYS_PER_RULE;

            return true;
        }


        /// <summary>
        /// Reinitializes the form
        /// </summary>
        public bool ReInitControl(Conversion conversion)
        {
            // Unlike InitControl, this keeps the static caches, the column list and the current
            // grid binding, and does not recompute the optional columns or reapply ReadOnly.
            this.m_Conversion = conversion;
            
            PopulateFeature2Feature();

            // Row styling has to be reapplied after repopulating, because the new rows would
            // otherwise lose the editable or greyed state of their net-element cells.
            foreach (DataGridViewRow row in gridFeatures.Rows)
            {
                DisableCreateNetElements(row);
            }
     
            // All reorder state is cleared, and the reorder toggle is left enabled but unchecked.
            // SetEditMode runs last, after this state has been cleared. The method always returns
            // true.
            m_ReOrderModeEnabled = false;
            m_GridEdited = false;
            barCheckItem_ReOrder.Enabled = true;
            barCheckItem_ReOrder.Checked = false;
            m_IsReordered = false;
            SetEditMode();

            return true;
        }

        /// <summary>
        /// Turns the create-net-element, topology-level and ref-link-part-type cells of one row on
        /// or off as a group. When IsCurveType is true, the three cells become editable with window
        /// background and black text. Otherwise they become read-only with button-face background
        /// and grey text. Callers must run this on bound rows, since IsCurveType returns false for
        /// unbound ones.
        /// </summary>
        private void DisableCreateNetElements(DataGridViewRow row)
        {
            // The topology and ref-link cells are addressed by the F2F table's column names. Only
            // the create-net-element cell uses a local constant.
            ConversionSet.F2FDataTable f2fTable = m_Conversion.ConversionSet.F2F;
            DataGridViewCell createNetElementCell = row.Cells[COL_CREATE_NET_ELEMENTS];
            DataGridViewCell networkElementTypeCell = row.Cells[f2fTable.NetElementTopologyLevelColumn.ColumnName];
            DataGridViewCell referenceLinkPartTypeCell = row.Cells[f2fTable.RefLinkPartTypeColumn.ColumnName];

            if (IsCurveType(row) == true)
            {
                createNetElementCell.ReadOnly = false;
                createNetElementCell.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                createNetElementCell.Style.ForeColor = Color.Black;
                networkElementTypeCell.ReadOnly = false;
                networkElementTypeCell.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                networkElementTypeCell.Style.ForeColor = Color.Black;
                referenceLinkPartTypeCell.ReadOnly = false;
                referenceLinkPartTypeCell.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                referenceLinkPartTypeCell.Style.ForeColor = Color.Black;
                
            }
            else
            {
                createNetElementCell.ReadOnly = true;
                createNetElementCell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                createNetElementCell.Style.ForeColor = Color.Gray;
                networkElementTypeCell.ReadOnly = true;
                networkElementTypeCell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                networkElementTypeCell.Style.ForeColor = Color.Gray;
                referenceLinkPartTypeCell.ReadOnly = true;
                referenceLinkPartTypeCell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                referenceLinkPartTypeCell.Style.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Locks the same three cells read-only with button-face background regardless of curve
        /// type. It does not touch ForeColor, so grey or black text from the last
        /// DisableCreateNetElements pass stays as it was. Calling DisableCreateNetElements again
        /// afterwards restores the per-row state.
        /// </summary>
        private void DisableCreateNetElementsForReorder(DataGridViewRow row)
        {
            ConversionSet.F2FDataTable f2fTable = m_Conversion.ConversionSet.F2F;
            DataGridViewCell createNetElementCell = row.Cells[COL_CREATE_NET_ELEMENTS];
            DataGridViewCell networkElementTypeCell = row.Cells[f2fTable.NetElementTopologyLevelColumn.ColumnName];
            DataGridViewCell referenceLinkPartTypeCell = row.Cells[f2fTable.RefLinkPartTypeColumn.ColumnName];
            
            createNetElementCell.ReadOnly = true;
            createNetElementCell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
            networkElementTypeCell.ReadOnly = true;
            networkElementTypeCell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
            referenceLinkPartTypeCell.ReadOnly = true;
            referenceLinkPartTypeCell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
        }

        /// <summary>
        /// Decides whether a grid row's rule has a curve source feature. It returns false for a row
        /// not bound to an F2FRow, and when the rule's SourceFeatureTypeId is not found in the
        /// source catalog.
        /// </summary>
        private bool IsCurveType(DataGridViewRow row)
        {
            if (row.DataBoundItem is DataRowView rowView &&
                rowView.Row is ConversionSet.F2FRow conversionRuleRow)
            {
                ConversionSet.F2FRow conversionRuleData = conversionRuleRow;
                // The source feature type is found by the rule's SourceFeatureTypeId, which is
                // treated as a FeatureTypePid.
                ConversionFileDomain.FeatureCatalog.FeatureTypesRow featureType = m_Conversion.SourceFeatureCatalog.FeatureTypes
                    .FindByFeatureTypePid(conversionRuleData.SourceFeatureTypeId);
                if (featureType == null)
                {
                    return false;
                }
                
                // Only the first spatial attribute type is examined, because every switch branch
                // returns. If that first type is SpatialCurve or SpatialMultiCurve the result is
                // true; any other first type gives false even if a curve type follows. A feature
                // type with no spatial attributes falls through to the final false.
                foreach (ConversionFileDomain.FeatureCatalog.AttributeTypesRow attributeType in featureType.GetSpatialAttributeTypes()
                             .Where(attributeType => attributeType.IsSpatialAttribute))
                {
                    switch (attributeType.AttributeTypeEnum)
                    {
                        case ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.SpatialCurve:
                            m_Log.Debug("Enable Create Net Elements cells - Feature attribute is SpatialCurve");
                            return true;
                        case ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.SpatialMultiCurve:
                            m_Log.Debug("Enable Create Net Elements cells - Feature attribute is SpatialMultiCurve");
                            return true;
                        default:
                            return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Two separate passes over all F2F rows, each stopping at the first match. Locational
        /// visibility follows MakeLocationalAttributes and net-element visibility follows
        /// CreateNetElement. With no rules, or none flagged, both toggles end up unchecked. Each
        /// row visited writes a debug line before its check.
        /// </summary>
        private void DisplayOptionalColumns()
        {
            bool locateFeaturesToNetworkVisible = false;
            bool createNetElementsVisible = false;

            ConversionSet.F2FDataTable f2fTable = m_Conversion.ConversionSet.F2F;

            foreach (ConversionSet.F2FRow conversionRuleRow in f2fTable.Rows)
            {
                m_Log.Debug("chkViewLocateFeaturesToNetwork");
                if (conversionRuleRow.MakeLocationalAttributes)
                {
                    locateFeaturesToNetworkVisible = true;
                    break;
                }
            }
            foreach (ConversionSet.F2FRow conversionRuleRow in f2fTable.Rows)
            {
                m_Log.Debug("chkCreateNetElements");
                if (conversionRuleRow.CreateNetElement)
                {
                    createNetElementsVisible = true;
                    break;
                }
            }

            barCheckItem_LocateFeaturesToNetwork.Checked = locateFeaturesToNetworkVisible;
            barCheckItem_CreateNetElements.Checked = createNetElementsVisible;
        }


        /// <summary>
        /// Prepares a combo box as a general attribute picker for one grid column and selects the
        /// entry matching five stored ids. The grid settings row is looked up under the View group
        /// by column name, and the column name is kept in Tag for use by the validation handler.
        /// </summary>
        private void AttributeComboBox(ComboBox comboBox,
                                       int featureTypeId,
                                       int attributeTypeId,
                                       int attributeType2Id,
                                       int attributeType3Id,
                                       int attributeType4Id,
                                       int attributeType5Id,
                                       string columnName,
                                       ConversionFileDomain.FeatureCatalog featureCatalog)
        {
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.View, columnName);

            comboBox.Tag = columnName;

            // The same combo can be reused for different columns. The other role handlers listed
            // are detached first, and this role's handler is removed before it is added, so
            // repeated calls leave it attached only once.
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating -= comboBoxAbsoluteEnd_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating += comboBoxAttributeType_Validating;

            // Sorting is turned off before binding, because a WinForms ComboBox does not allow
            // Sorted together with a DataSource. The list therefore keeps the order
            // GetAttributeComboItems returns.
            comboBox.Sorted = false;
            // Items come from the feature type, the first attribute id, the column's grid settings
            // and the catalog, with both trailing options passed as false.
            List<ConversionSetAdapter.AttributeComboItem> comboItems =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId,
                                                            attributeTypeId,
                                                            gridSettingsRow,
                                                            featureCatalog, 
                                                            false, false);

            comboBox.DataSource = comboItems;
            // Selection needs all five ids to match. For example, stored ids (12, 3, 0, 0, 0)
            // select the item with Id 12, Id2 3 and zero for Id3 to Id5. If no item matches, the
            // combo keeps whatever selection the binding gave it.
            foreach (ConversionSetAdapter.AttributeComboItem comboItem in comboItems)
            {
                if (comboItem.Id == attributeTypeId && comboItem.Id2 == attributeType2Id && comboItem.Id3 == attributeType3Id && comboItem.Id4 == attributeType4Id && comboItem.Id5 == attributeType5Id)
                {
                    comboBox.SelectedItem = comboItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Same procedure as AttributeComboBox, but matching only two ids and attaching the
        /// relative-association validation handler.
        /// </summary>
        private void RelativeAssociationComboBox(ComboBox comboBox,
                                                 int featureTypeId,
                                                 int attributeTypeId,
                                                 int attributeType2Id,
                                                 string columnName,
                                                 Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog featureCatalog)
        {
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.View, columnName);

            comboBox.Tag = columnName;

            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating -= comboBoxAbsoluteEnd_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            // Detaching this handler before adding it keeps it from being attached twice when the
            // combo is prepared again.
            comboBox.Validating += comboBoxRelativeAssociation_Validating;

            comboBox.Sorted = false;
            List<ConversionSetAdapter.AttributeComboItem> comboItems =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId,
                                                            attributeTypeId,
                                                            gridSettingsRow,
                                                            featureCatalog,
                                                            false,
                                                            false);

            comboBox.DataSource = comboItems;
            foreach (ConversionSetAdapter.AttributeComboItem comboItem in comboItems)
            {
                // Only Id and Id2 are compared; for example, stored ids (7, 2) select the first
                // item with Id 7 and Id2 2.
                if (comboItem.Id == attributeTypeId && comboItem.Id2 == attributeType2Id)
                {
                    comboBox.SelectedItem = comboItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Two-id attribute picker for the relative-start column. The column name goes to Tag, and
        /// the relative-start handler is attached.
        /// </summary>
        private void RelativeStartComboBox(ComboBox comboBox,
                                           int featureTypeId,
                                           int attributeTypeId,
                                           int attributeType2Id,
                                           string columnName,
                                           Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog featureCatalog)
        {
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.View, columnName);

            comboBox.Tag = columnName;

            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating -= comboBoxAbsoluteEnd_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            // The handler is removed and then added, so it is attached once however often the
            // combo is set up.
            comboBox.Validating += comboBoxRelativeStart_Validating;

            comboBox.Sorted = false;
            List<ConversionSetAdapter.AttributeComboItem> comboItems =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId,
                                                            attributeTypeId,
                                                            gridSettingsRow,
                                                            featureCatalog,
                                                            false,
                                                            false);

            comboBox.DataSource = comboItems;
            foreach (ConversionSetAdapter.AttributeComboItem comboItem in comboItems)
            {
                // The first item whose Id and Id2 equal the stored pair is selected. Without a
                // match, the binding's default selection stays.
                if (comboItem.Id == attributeTypeId && comboItem.Id2 == attributeType2Id)
                {
                    comboBox.SelectedItem = comboItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Two-id attribute picker for the absolute-start column, using the same lookup and
        /// matching as the relative-start variant.
        /// </summary>
        private void AbsoluteStartComboBox(ComboBox comboBox,
                                           int featureTypeId,
                                           int attributeTypeId,
                                           int attributeType2Id,
                                           string columnName,
                                           Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog featureCatalog)
        {
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.View, columnName);

            comboBox.Tag = columnName;

            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating -= comboBoxAbsoluteEnd_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            // Remove-then-add keeps a single subscription of the absolute-start handler.
            comboBox.Validating += comboBoxAbsoluteStart_Validating;

            comboBox.Sorted = false;
            List<ConversionSetAdapter.AttributeComboItem> comboItems =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId,
                                                            attributeTypeId,
                                                            gridSettingsRow,
                                                            featureCatalog,
                                                            false,
                                                            false);

            comboBox.DataSource = comboItems;
            foreach (ConversionSetAdapter.AttributeComboItem comboItem in comboItems)
            {
                if (comboItem.Id == attributeTypeId && comboItem.Id2 == attributeType2Id)
                {
                    comboBox.SelectedItem = comboItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Two-id attribute picker for the relative-end column. Its detach list has no absolute-end
        /// entry, so an absolute-end handler attached by an earlier call stays on this combo.
        /// </summary>
        private void RelativeEndComboBox(ComboBox comboBox,
                                         int featureTypeId,
                                         int attributeTypeId,
                                         int attributeType2Id,
                                         string columnName,
                                         Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog featureCatalog)
        {
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.View, columnName);

            comboBox.Tag = columnName;

            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            // The relative-end handler is detached before being attached, so re-preparing the
            // combo does not stack it.
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating += comboBoxRelativeEnd_Validating;

            comboBox.Sorted = false;
            List<ConversionSetAdapter.AttributeComboItem> comboItems =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId,
                                                            attributeTypeId,
                                                            gridSettingsRow,
                                                            featureCatalog, 
                                                            false, false);

            // After binding, the first item matching both stored ids is selected, and the method
            // returns at once.
            comboBox.DataSource = comboItems;
            foreach (ConversionSetAdapter.AttributeComboItem comboItem in comboItems)
            {
                if (comboItem.Id == attributeTypeId && comboItem.Id2 == attributeType2Id)
                {
                    comboBox.SelectedItem = comboItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Two-id attribute picker for the absolute-end column, attaching the absolute-end
        /// validation handler.
        /// </summary>
        private void AbsoluteEndComboBox(ComboBox comboBox,
                                         int featureTypeId,
                                         int attributeTypeId,
                                         int attributeType2Id,
                                         string columnName,
                                         Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog featureCatalog)
        {
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.View, columnName);

            comboBox.Tag = columnName;

            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            comboBox.Validating -= comboBoxAbsoluteEnd_Validating;
            // Remove-then-add keeps the absolute-end handler from being subscribed twice.
            comboBox.Validating += comboBoxAbsoluteEnd_Validating;

            comboBox.Sorted = false;
            List<ConversionSetAdapter.AttributeComboItem> comboItems =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId,
                                                            attributeTypeId,
                                                            gridSettingsRow,
                                                            featureCatalog, 
                                                            false, false);

            // Binding comes before the match loop because the selection is made from the bound
            // list's own items. If nothing matches, the loop simply ends.
            comboBox.DataSource = comboItems;
            foreach (ConversionSetAdapter.AttributeComboItem comboItem in comboItems)
            {
                if (comboItem.Id == attributeTypeId && comboItem.Id2 == attributeType2Id)
                {
                    comboBox.SelectedItem = comboItem;
                    return;
                }
            }
        }
    }
}
