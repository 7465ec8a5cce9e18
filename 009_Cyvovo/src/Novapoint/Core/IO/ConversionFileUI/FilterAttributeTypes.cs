/*
 * Lets the user pick which attribute type groups and attribute types are stored as filter rows for
 * one grid setting of a conversion set. On load, UpdateValues(false) copies the setting's
 * FilterTypeGroupPids and FilterTypePids rows into two pid sets and PopulateAttributes builds a
 * two-level checkbox tree from the feature catalog's attribute type groups. Filtering, auto-check
 * and uncheck-all rebuild that tree. Each of them except uncheck-all first calls
 * SaveAttributeFilters, which reads the check state back into the sets so checks survive the
 * rebuild. OK runs UpdateValues(true), which turns the sets into added or deleted rows and stores
 * the filter and search settings; Cancel closes without touching any row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ConversionDomain = Cyvovo.Novapoint.Core.IO.ConversionFileDomain.ConversionSet;
using FeatureCatalogDomain = Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public class FilterAttributeTypes : Form
    {
        /// <summary>
        /// Source of the F2F, FA2FAs and SA2SAs rows read by auto-check, and the table that
        /// receives new filter rows on OK.
        /// </summary>
        private readonly ConversionDomain m_conversionSet;
        /// <summary>
        /// Supplies the attribute type groups and their attribute types that become the tree's
        /// nodes.
        /// </summary>
        private readonly FeatureCatalogDomain m_featureCatalog;
        private ConversionDomain.GridSettingsRow m_gridSetting;
        /// <summary>
        /// Pids of groups checked as a whole, with key and value both the pid so the dictionary
        /// works as a set. It is created in UpdateValues(false), so every handler that uses it
        /// depends on the form having loaded.
        /// </summary>
        private Dictionary<int, int> m_checkedAttributeGroupTypes;
        /// <summary>
        /// Pids of single attribute types checked inside a group that is not itself checked;
        /// SaveAttributeFilters never lists the children of a checked group here.
        /// </summary>
        private Dictionary<int, int> m_checkedAttributeTypes;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView trvAttributes;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ImageList imgNodeIcons;
        private Button btnFilter;
        private CheckBox chkFilter;
        private TextBox txtFilterGroup;
        private Button btnSearch;
        private TextBox txtSearch;
        private Label label1;
        private Button btnAutoCheck;
        private Button btnUncheckAll;
        private Panel panel1;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Only stores the references; nothing is read from the setting or the catalog until the
        /// Load event runs UpdateValues(false).
        /// </summary>
        public FilterAttributeTypes(ConversionDomain conversionSet, ConversionDomain.GridSettingsRow gridSetting,
            FeatureCatalogDomain featureCatalog)
        {
            InitializeComponent();
            m_conversionSet = conversionSet;
            m_featureCatalog = featureCatalog;
            m_gridSetting = gridSetting;
        }

        /// <summary>
        /// The setting row that UpdateValues reads on load and writes to on OK.
        /// </summary>
        public ConversionDomain.GridSettingsRow GridSetting
        {
            get { return m_gridSetting; }
            set { m_gridSetting = value; }
        }

        /// <summary>
        /// A true argument saves the dialog into the setting's rows, false loads the dialog from
        /// them. Both branches return true, so btnOK_Click always closes the form.
        /// </summary>
        private bool UpdateValues(bool dir)
        {
            //true = save values
            //false = populate values
            if (dir) //save values
            {
                // Reads the tree's current check state into the two sets first, because the row
                // sync below compares existing rows only against those sets.
                SaveAttributeFilters();

                #region Groups
                //delete old items not present in the checkedlist
                foreach (ConversionDomain.FilterTypeGroupPidsRow attributeRow1 in m_gridSetting.GetFilterTypeGroupPidsRows())
                {
                    // Delete marks the row as deleted in its DataSet; it is not removed from the
                    // array being iterated, so the loop continues normally.
                    if (!m_checkedAttributeGroupTypes.ContainsKey(attributeRow1.TypeGroupPid))
                    {
                        attributeRow1.Delete();
                    }
                }

                //add new items
                foreach (int attributeTypeGroupPid in m_checkedAttributeGroupTypes.Values)
                {
                    // The lookup key is pid plus the setting's column key and group type, so a pid
                    // that already had a row keeps it and no duplicate is added.
                    if (m_conversionSet.FilterTypeGroupPids.FindByTypeGroupPidColumnKeyGroupType(attributeTypeGroupPid,
                        m_gridSetting.ColumnKey, m_gridSetting.GroupType) == null)
                    {
                        // The new row copies the same column key and group type pair that the Find
                        // call keys on.
                        ConversionDomain.FilterTypeGroupPidsRow fttRow = m_conversionSet.FilterTypeGroupPids.NewFilterTypeGroupPidsRow();
                        fttRow.GroupType = m_gridSetting.GroupType;
                        fttRow.ColumnKey = m_gridSetting.ColumnKey;
                        fttRow.TypeGroupPid = attributeTypeGroupPid;
                        m_conversionSet.FilterTypeGroupPids.AddFilterTypeGroupPidsRow(fttRow);
                    }
                }
                #endregion

                #region Types
                //delete old items not present in the checkedlist
                foreach (ConversionDomain.FilterTypePidsRow attributeRow2 in m_gridSetting.GetFilterTypePidsRows())
                {
                    if (!m_checkedAttributeTypes.ContainsKey(attributeRow2.TypePid))
                    {
                        attributeRow2.Delete();
                    }
                }

                //add new items
                foreach (int attributeTypePid in m_checkedAttributeTypes.Values)
                {
                    if (m_conversionSet.FilterTypePids.FindByTypePidColumnKeyGroupType(attributeTypePid,
                        m_gridSetting.ColumnKey, m_gridSetting.GroupType) == null)
                    {
                        ConversionDomain.FilterTypePidsRow fttRow = m_conversionSet.FilterTypePids.NewFilterTypePidsRow();
                        fttRow.GroupType = m_gridSetting.GroupType;
                        fttRow.ColumnKey = m_gridSetting.ColumnKey;
                        fttRow.TypePid = attributeTypePid;
                        m_conversionSet.FilterTypePids.AddFilterTypePidsRow(fttRow);
                    }
                }
                #endregion

                // The filter checkbox and both text boxes are stored as plain settings next to the
                // pid rows.
                m_gridSetting.SettingUseFilter = chkFilter.Checked;
                m_gridSetting.SettingFilterText = txtFilterGroup.Text;
                m_gridSetting.SettingSearchText = txtSearch.Text;
            }
            else //populate values
            {
                // The sets must exist before chkFilter.Checked is assigned below, because a change
                // there fires chkFilter_CheckedChanged, whose SaveAttributeFilters would otherwise
                // hit a null dictionary.
                m_checkedAttributeGroupTypes = new Dictionary<int, int>();
                m_checkedAttributeTypes = new Dictionary<int, int>();

                // A null or empty stored filter text both leave the box empty.
                if (!m_gridSetting.IsSettingFilterTextNull() && m_gridSetting.SettingFilterText.Length > 0)
                {
                    txtFilterGroup.Text = m_gridSetting.SettingFilterText;
                }
                else
                {
                    txtFilterGroup.Text = string.Empty;
                }

                // A null setting counts as filter off. If this assignment changes the checkbox,
                // its handler rebuilds the still empty tree and clears the sets, so the pid rows
                // must be loaded only after this point.
                if (!m_gridSetting.IsSettingUseFilterNull())
                {
                    chkFilter.Checked = m_gridSetting.SettingUseFilter;
                }
                else
                {
                    chkFilter.Checked = false;
                }

                if (m_gridSetting.IsSettingSearchTextNull())
                {
                    txtSearch.Text = string.Empty;
                }
                else
                {
                    txtSearch.Text = m_gridSetting.SettingSearchText;
                }

                // Set directly because txtSearch_TextChanged only runs when the text actually
                // changes, for example not when an empty setting meets an already empty box.
                if (txtSearch.Text.Length > 0)
                {
                    btnSearch.Enabled = true;
                }
                else
                {
                    btnSearch.Enabled = false;
                }

                // Dictionary.Add throws ArgumentException if the same pid appears twice among this
                // setting's rows.
                foreach (ConversionDomain.FilterTypeGroupPidsRow attributeRow1 in m_gridSetting.GetFilterTypeGroupPidsRows())
                {
                    m_checkedAttributeGroupTypes.Add(attributeRow1.TypeGroupPid, attributeRow1.TypeGroupPid);
                }

                foreach (ConversionDomain.FilterTypePidsRow attributeRow2 in m_gridSetting.GetFilterTypePidsRows())
                {
                    m_checkedAttributeTypes.Add(attributeRow2.TypePid, attributeRow2.TypePid);
                }

                // Builds the tree from the sets just filled; the checks shown come from them.
                PopulateAttributes();
            }

            return true;
        }

        /// <summary>
        /// Rebuilds both sets from the tree, looking only at root group nodes and their direct
        /// children. Nodes whose Name is not an integer are skipped. Only nodes present in the tree
        /// count, so a group hidden by the name filter loses its checks here.
        /// </summary>
        private void SaveAttributeFilters()
        {
            m_checkedAttributeGroupTypes.Clear();
            m_checkedAttributeTypes.Clear();

            foreach (TreeNode node in trvAttributes.Nodes)
            {
                int nodeAsInt;
                if (int.TryParse(node.Name, out nodeAsInt))
                {
                    if (node.Checked)
                    {
                        // A checked group is stored only by its own pid, and its children are not
                        // read, because checking the group already covers them.
                        m_checkedAttributeGroupTypes.Add(nodeAsInt, nodeAsInt);
                    }
                    else
                    {
                        foreach (TreeNode subnode in node.Nodes)
                        {
                            int subnodeAsInt;
                            if (int.TryParse(subnode.Name, out subnodeAsInt) && subnode.Checked)
                            {
                                m_checkedAttributeTypes.Add(subnodeAsInt, subnodeAsInt);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the tree and rebuilds it from the catalog and the two sets. BeginUpdate and
        /// EndUpdate suppress redrawing, and the wait cursor is shown while the rebuild runs.
        /// </summary>
        private void PopulateAttributes()
        {
            trvAttributes.BeginUpdate();
            Cursor.Current = Cursors.WaitCursor;

            // The filter text box and Filter button are usable only while the filter checkbox is
            // on; the box also turns grey when disabled.
            txtFilterGroup.Enabled = chkFilter.Checked;
            txtFilterGroup.BackColor = chkFilter.Checked
                ? Color.FromKnownColor(KnownColor.Window)
                : Color.FromKnownColor(KnownColor.ButtonFace);
            btnFilter.Enabled = chkFilter.Checked;

            trvAttributes.Nodes.Clear();
            trvAttributes.ImageList = imgNodeIcons;
            trvAttributes.CheckBoxes = true;

            foreach (FeatureCatalogDomain.AttributeTypeGroupsRow attributeTypeGroup in m_featureCatalog.AttributeTypeGroups)
            {
                // Catalog groups marked deleted are skipped before any of their columns is read.
                if ((attributeTypeGroup.RowState & DataRowState.Deleted) != DataRowState.Deleted)
                {
                    // groupChecked records whether the group holds any check, which later keeps it
                    // visible under the filter. The other two flags decide whether a group built
                    // from individually checked types ends up fully checked or expanded.
                    bool groupChecked = false;
                    bool allSubNodesAreChecked = true;
                    bool subNodesAreChecked = false;

                    // Groups with a negative pid get no node.
                    if (attributeTypeGroup.AttributeTypeGroupPid >= 0)
                    {
                        // Image index 8 is the "AttributeTypeGroup" key of imgNodeIcons, used for
                        // both normal and selected state.
                        TreeNode ttn = new TreeNode(attributeTypeGroup.AttributeTypeGroupName, 8, 8);
                        // The pid is stored as an invariant-culture string in Name so that
                        // SaveAttributeFilters can parse it back.
                        ttn.Name = attributeTypeGroup.AttributeTypeGroupPid.ToString(CultureInfo.InvariantCulture);

                        if (m_checkedAttributeGroupTypes.ContainsKey(attributeTypeGroup.AttributeTypeGroupPid))
                        {
                            ttn.Checked = true;
                            groupChecked = true;
                        }

                        foreach (FeatureCatalogDomain.AttributeTypesRow attributeRow in
                            attributeTypeGroup.GetAttributeTypesRows())
                        {
                            //filter out not spatial attributes on the spatial mapping
                            if (m_gridSetting.GroupTypeEnum == ConversionDomain.GroupTypeEnum.SpatialAttributeAttribute &&
                                !attributeRow.IsSpatialAttribute)
                            {
                                continue;
                            }

                            // Image index 6 is the "AttributeType" key; the node Name is the type
                            // pid as invariant text.
                            TreeNode ttn2 = ttn.Nodes.Add(attributeRow.AttributeTypePid.ToString(CultureInfo.InvariantCulture),
                                attributeRow.AttributeTypeName, 6);
                            ttn2.SelectedImageIndex = ttn2.ImageIndex;

                            // Children of a checked group are checked too. In that case neither of
                            // the two child flags changes, so the group is later neither rechecked
                            // nor expanded.
                            if (ttn.Checked)
                            {
                                ttn2.Checked = true;
                            }
                            else if (m_checkedAttributeTypes.ContainsKey(attributeRow.AttributeTypePid))
                            {
                                ttn2.Checked = true;
                                groupChecked = true;
                                subNodesAreChecked = true;
                            }
                            else
                            {
                                allSubNodesAreChecked = false;
                            }
                        }

                        //filters
                        if (chkFilter.Checked && !groupChecked && txtFilterGroup.Text.Length > 0 &&
                            attributeTypeGroup.AttributeTypeGroupName.IndexOf(txtFilterGroup.Text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            groupChecked = true;
                        }

                        //check if we should add it
                        if (ttn.Nodes.Count > 0)
                        {
                            // With the filter on, only groups holding a check or matching the name
                            // survive; with the filter on and empty text, only groups holding a
                            // check are shown.
                            if (!chkFilter.Checked || (chkFilter.Checked && groupChecked))
                            {
                                trvAttributes.Nodes.Add(ttn);

                                // Example: a group with three types, all in the types set, becomes
                                // checked, so the next save stores the group pid instead of the
                                // three type pids. With only one of the three checked, the group
                                // is expanded instead. The AfterCheck this assignment raises is
                                // ignored because its action is Unknown.
                                if (allSubNodesAreChecked && subNodesAreChecked)
                                {
                                    ttn.Checked = true;
                                }
                                else if (!allSubNodesAreChecked && subNodesAreChecked)
                                {
                                    ttn.Expand();
                                }
                            }
                        }
                    }
                }
            }

            // Sorting happens before the selection so the first checked node is picked in
            // displayed alphabetical order.
            trvAttributes.Sort();

            SelectFirstCheckedNode(trvAttributes.Nodes);

            trvAttributes.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Depth-first search in display order: a node is tested before its children, and the first
        /// checked node found becomes the selection. It returns false and leaves the selection
        /// unchanged when nothing is checked.
        /// </summary>
        private bool SelectFirstCheckedNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    trvAttributes.SelectedNode = node;
                    return true;
                }

                if (SelectFirstCheckedNode(node.Nodes))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Saves the current checks, adds pids taken from the conversion rows that match the
        /// setting's group type, then rebuilds the tree. Any other group type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void AutoCheckAttributes()
        {
            SaveAttributeFilters();

            //auto check the following: (based on GroupTypeEnum)
            // Group Feature
            // Group FeatureAttribute
            // Group SpatialAttribute
            switch (m_gridSetting.GroupTypeEnum)
            {
                case ConversionDomain.GroupTypeEnum.FeatureFeature:
                    AutoCheckFeature2Feature();
                    break;
                case ConversionDomain.GroupTypeEnum.FeatureAttributeAttribute:
                    AutoCheckFeatureAttribute2FeatureAttribute();
                    break;
                case ConversionDomain.GroupTypeEnum.SpatialAttributeAttribute:
                    AutoCheckSpatialAttribute2SpatialAttribute();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            PopulateAttributes();
        }

        /// <summary>
        /// Does nothing unless the setting's column key is the name of F2FSource's AttributeTypeId
        /// column.
        /// </summary>
        private void AutoCheckFeature2Feature()
        {
            //only add autochecked items from the source tab on the F2F group
            if (m_gridSetting.ColumnKey != m_conversionSet.F2FSource.AttributeTypeIdColumn.ColumnName)
            {
                return;
            }

            foreach (ConversionDomain.F2FRow conversionRow in m_conversionSet.F2F)
            {
                // Deleted rows are skipped before their columns are read.
                if ((conversionRow.RowState & DataRowState.Deleted) != DataRowState.Deleted)
                {
                    //only interessted in features with empty featuretypeids
                    if (conversionRow.IsSourceFeatureTypeIdNull() || conversionRow.SourceFeatureTypeId <= 0)
                    {
                        // For each F2F row whose source feature type id is null or not positive,
                        // every positive AttributeTypeId of its F2FSource child rows is added
                        // once; the ContainsKey test keeps Add from throwing on repeats.
                        foreach (ConversionDomain.F2FSourceRow attributeRow in conversionRow.GetF2FSourceRows())
                        {
                            if (!attributeRow.IsAttributeTypeIdNull() && attributeRow.AttributeTypeId > 0 &&
                                !m_checkedAttributeTypes.ContainsKey(attributeRow.AttributeTypeId))
                            {
                                m_checkedAttributeTypes.Add(attributeRow.AttributeTypeId, attributeRow.AttributeTypeId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The setting's column key picks the side: the source or the destination attribute type id
        /// column of FA2FAs. Other keys add nothing.
        /// </summary>
        private void AutoCheckFeatureAttribute2FeatureAttribute()
        {
            foreach (ConversionDomain.FA2FAsRow conversionRow in m_conversionSet.FA2FAs)
            {
                if ((conversionRow.RowState & DataRowState.Deleted) != DataRowState.Deleted)
                {
                    if (m_gridSetting.ColumnKey == m_conversionSet.FA2FAs.SourceAttributeTypeIdColumn.ColumnName)
                    {
                        // Adds a positive source attribute type id only when the row's source
                        // feature type id is null or not positive, and only if the pid is not
                        // already in the set.
                        if (!conversionRow.IsSourceAttributeTypeIdNull() &&
                            conversionRow.SourceAttributeTypeId > 0 &&
                            (conversionRow.IsSourceFeatureTypeIdNull() || conversionRow.SourceFeatureTypeId <= 0) &&
                            !m_checkedAttributeTypes.ContainsKey(conversionRow.SourceAttributeTypeId))
                        {
                            m_checkedAttributeTypes.Add(conversionRow.SourceAttributeTypeId, conversionRow.SourceAttributeTypeId);
                        }
                    }
                    else if (m_gridSetting.ColumnKey == m_conversionSet.FA2FAs.DestinationAttributeTypeIdColumn.ColumnName)
                    {
                        // Same rule as the source side, applied to the destination attribute and
                        // feature type ids.
                        if (!conversionRow.IsDestinationAttributeTypeIdNull() &&
                            conversionRow.DestinationAttributeTypeId > 0)
                        {
                            if (conversionRow.IsDestinationFeatureTypeIdNull() || conversionRow.DestinationFeatureTypeId <= 0)
                            {
                                if (!m_checkedAttributeTypes.ContainsKey(conversionRow.DestinationAttributeTypeId))
                                {
                                    m_checkedAttributeTypes.Add(conversionRow.DestinationAttributeTypeId,
                                        conversionRow.DestinationAttributeTypeId);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The column key picks the source or destination spatial attribute column of SA2SAs. A pid
        /// is added when the spatial attribute type id is zero or more and the feature type id on
        /// the same side is zero or less; for example, attribute 0 with feature 0 is added.
        /// </summary>
        private void AutoCheckSpatialAttribute2SpatialAttribute()
        {
            foreach (ConversionDomain.SA2SAsRow conversionRow in m_conversionSet.SA2SAs)
            {
                if ((conversionRow.RowState & DataRowState.Deleted) != DataRowState.Deleted)
                {
                    if (m_gridSetting.ColumnKey == m_conversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn.ColumnName)
                    {
                        if (conversionRow.SourceSpatialAttributeTypeId >= 0 &&
                            conversionRow.SourceFeatureTypeId <= 0 &&
                            !m_checkedAttributeTypes.ContainsKey(conversionRow.SourceSpatialAttributeTypeId))
                        {
                            m_checkedAttributeTypes.Add(conversionRow.SourceSpatialAttributeTypeId, conversionRow.SourceSpatialAttributeTypeId);
                        }
                    }
                    else if (m_gridSetting.ColumnKey == m_conversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn.ColumnName)
                    {
                        if (conversionRow.DestinationSpatialAttributeTypeId >= 0 &&
                            conversionRow.DestinationFeatureTypeId <= 0 &&
                            !m_checkedAttributeTypes.ContainsKey(conversionRow.DestinationSpatialAttributeTypeId))
                        {
                            m_checkedAttributeTypes.Add(conversionRow.DestinationSpatialAttributeTypeId, conversionRow.DestinationSpatialAttributeTypeId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the controls and the tree from the grid setting when the dialog is first shown.
        /// </summary>
        private void FilterAttributeTypes_Load(object sender, EventArgs e)
        {
            UpdateValues(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // UpdateValues(true) always returns true, so the rows are written and the dialog
            // always closes with OK.
            if (UpdateValues(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Keeps groups and children consistent after a click. Checked changes made from code raise
        /// the event with action Unknown and are ignored here. Without this guard, setting each
        /// child below would re-enter the handler, and each child's pass would reset the parent.
        /// </summary>
        private void trvAttributes_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown) //ignore exerything not made by user
            {
                return;
            }

            // Toggling a group node applies its new state to every child.
            if (e.Node.Parent == null) //the node doesn't have a parent node, ie it's a group node
            {
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    childNode.Checked = e.Node.Checked;
                }
            }
            else
            {
                // Toggling a child checks the parent only when every sibling is checked. For
                // example, checking the third of three children, after the first two were already
                // checked, checks the group.
                TreeNode parentNode = e.Node.Parent;
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    if (!childNode.Checked)
                    {
                        parentNode.Checked = false;
                        return;
                    }
                }
                parentNode.Checked = true;
            }
        }

        /// <summary>
        /// Saves checks before rebuilding so that groups still shown after the new filter keep
        /// their checked state.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            SaveAttributeFilters();
            PopulateAttributes();
        }

        /// <summary>
        /// With a selection, the search starts at the node Common.GetNextNode returns for it. If
        /// nothing is selected, or that search yields null, it searches again from the first root
        /// node and shows a message only when that second search also fails.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearch.Text.Length <= 0)
            {
                return;
            }
            
            TreeNode node = trvAttributes.SelectedNode;
            if (node != null)
            {
                TreeNode nextNode = Common.GetNextNode(node);
                    if (nextNode != null)
                    {
                        node = Common.SearchNext(nextNode, txtSearch.Text);
                            if (node != null)
                            {
                                trvAttributes.SelectedNode = node;
                                return;
                            }
                    }
            }

            if (trvAttributes.Nodes.Count > 0)
            {
                node = trvAttributes.Nodes[0];
                node = Common.SearchNext(node, txtSearch.Text);
                if (node == null)
                {
                    MessageBox.Show(Properties.Resources.FilterAttributeTypes_btnSearch_Click_Can_not_find_any_with_this_match, Properties.Resources.FilterAttributeTypes_btnSearch_Click_Search, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                trvAttributes.SelectedNode = node;
            }
        }

        /// <summary>
        /// Turning the filter on or off saves the checks and rebuilds the tree, which also enables
        /// or disables the filter controls.
        /// </summary>
        private void chkFilter_CheckedChanged(object sender, EventArgs e)
        {
            SaveAttributeFilters();
            PopulateAttributes();
        }

        /// <summary>
        /// The Filter button is enabled only while there is filter text.
        /// </summary>
        private void txtFilterGroup_TextChanged(object sender, EventArgs e)
        {
            btnFilter.Enabled = !string.IsNullOrEmpty(txtFilterGroup.Text);
        }

        /// <summary>
        /// The Search button is enabled only while there is search text.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            btnSearch.Enabled = !string.IsNullOrEmpty(txtSearch.Text);
        }

        /// <summary>
        /// While the search box has focus, Enter runs the search instead of OK.
        /// </summary>
        private void txtSearch_Enter(object sender, EventArgs e)
        {
            AcceptButton = btnSearch;
        }

        /// <summary>
        /// Leaving either text box makes Enter mean OK again.
        /// </summary>
        private void txtSearch_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOK;
        }

        private void txtFilterGroup_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOK;
        }

        /// <summary>
        /// While the filter box has focus, Enter applies the filter.
        /// </summary>
        private void txtFilterGroup_Enter(object sender, EventArgs e)
        {
            AcceptButton = btnFilter;
        }

        private void btnAutoCheck_Click(object sender, EventArgs e)
        {
            AutoCheckAttributes();
        }

        /// <summary>
        /// Nothing is saved from the tree first, so the rebuild shows no checks. No rows change
        /// until OK.
        /// </summary>
        private void btnUncheckAll_Click(object sender, EventArgs e)
        {
            //clear all checked value and populate again, the function clears them up right now
            m_checkedAttributeGroupTypes.Clear();
            m_checkedAttributeTypes.Clear();

            PopulateAttributes();
        }

        /// <summary>
        /// components owns imgNodeIcons, which was created with that container, so disposing it
        /// releases the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their layout and text from the form's resources, and
        /// connects every event handler above. It also sets the image keys whose indexes 6 and 8
        /// PopulateAttributes uses. btnCancel is both the form's CancelButton and carries
        /// DialogResult Cancel, so Escape closes the dialog without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterAttributeTypes));
            this.trvAttributes = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.imgNodeIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnFilter = new System.Windows.Forms.Button();
            this.chkFilter = new System.Windows.Forms.CheckBox();
            this.txtFilterGroup = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAutoCheck = new System.Windows.Forms.Button();
            this.btnUncheckAll = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvAttributes
            // 
            resources.ApplyResources(this.trvAttributes, "trvAttributes");
            this.tableLayoutPanel1.SetColumnSpan(this.trvAttributes, 4);
            this.trvAttributes.HideSelection = false;
            this.trvAttributes.Name = "trvAttributes";
            this.trvAttributes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvAttributes_AfterCheck);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // imgNodeIcons
            // 
            this.imgNodeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgNodeIcons.ImageStream")));
            this.imgNodeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgNodeIcons.Images.SetKeyName(0, "Novapoint_Small");
            this.imgNodeIcons.Images.SetKeyName(1, "FeatureType");
            this.imgNodeIcons.Images.SetKeyName(2, "FeatureTypeReference");
            this.imgNodeIcons.Images.SetKeyName(3, "FeatureTypes");
            this.imgNodeIcons.Images.SetKeyName(4, "FeatureTypeGroup");
            this.imgNodeIcons.Images.SetKeyName(5, "FeatureTypeGroups");
            this.imgNodeIcons.Images.SetKeyName(6, "AttributeType");
            this.imgNodeIcons.Images.SetKeyName(7, "AttributeTypeReference");
            this.imgNodeIcons.Images.SetKeyName(8, "AttributeTypeGroup");
            this.imgNodeIcons.Images.SetKeyName(9, "AttributeTypeGroups");
            // 
            // btnFilter
            // 
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // chkFilter
            // 
            resources.ApplyResources(this.chkFilter, "chkFilter");
            this.chkFilter.Name = "chkFilter";
            this.chkFilter.UseVisualStyleBackColor = true;
            this.chkFilter.CheckedChanged += new System.EventHandler(this.chkFilter_CheckedChanged);
            // 
            // txtFilterGroup
            // 
            resources.ApplyResources(this.txtFilterGroup, "txtFilterGroup");
            this.tableLayoutPanel1.SetColumnSpan(this.txtFilterGroup, 3);
            this.txtFilterGroup.Name = "txtFilterGroup";
            this.txtFilterGroup.TextChanged += new System.EventHandler(this.txtFilterGroup_TextChanged);
            this.txtFilterGroup.Enter += new System.EventHandler(this.txtFilterGroup_Enter);
            this.txtFilterGroup.Leave += new System.EventHandler(this.txtFilterGroup_Leave);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearch
            // 
            resources.ApplyResources(this.txtSearch, "txtSearch");
            this.tableLayoutPanel1.SetColumnSpan(this.txtSearch, 3);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.Enter += new System.EventHandler(this.txtSearch_Enter);
            this.txtSearch.Leave += new System.EventHandler(this.txtSearch_Leave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnAutoCheck
            // 
            resources.ApplyResources(this.btnAutoCheck, "btnAutoCheck");
            this.btnAutoCheck.Name = "btnAutoCheck";
            this.btnAutoCheck.UseVisualStyleBackColor = true;
            this.btnAutoCheck.Click += new System.EventHandler(this.btnAutoCheck_Click);
            // 
            // btnUncheckAll
            // 
            resources.ApplyResources(this.btnUncheckAll, "btnUncheckAll");
            this.btnUncheckAll.Name = "btnUncheckAll";
            this.btnUncheckAll.UseVisualStyleBackColor = true;
            this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.trvAttributes, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSearch, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtSearch, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkFilter, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnFilter, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtFilterGroup, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnUncheckAll, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnAutoCheck, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 5);
            this.label2.Name = "label2";
            // 
            // FilterAttributeTypes
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterAttributeTypes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FilterAttributeTypes_Load);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
