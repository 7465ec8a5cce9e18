/*
 * Lets the user choose which feature type groups and feature types act as the filter for one grid
 * setting of a ConversionSet, that setting being the row whose ColumnKey and GroupType scope the
 * stored filter rows. On Load, UpdateValues(false) copies the saved filter rows and texts into two
 * pid sets and the controls, then PopulateFeatures builds a checkable tree from the
 * FeatureCatalog. Every later rebuild first calls SaveFeatureFilters, which reads the tree's
 * checks back into the sets so they survive the rebuild. On OK, UpdateValues(true) harvests the
 * tree once more and makes the FilterTypeGroupPids and FilterTypePids rows match the sets,
 * deleting and adding rows as needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class FilterFeatureTypes : Form
    {
        /// <summary>
        /// Read for the mapping tables used by auto-check and written when the filter rows are
        /// saved on OK.
        /// </summary>
        private readonly ConversionSet m_conversionSet;
        /// <summary>
        /// Read-only source of the groups and feature types shown in the tree.
        /// </summary>
        private readonly FeatureCatalog m_featureCatalog;
        private ConversionSet.GridSettingsRow m_gridSetting;

        /// <summary>
        /// Both dictionaries map each pid to itself and serve as sets. They are created only in the
        /// load path of UpdateValues, so every other member relies on the Load event having run
        /// first.
        /// </summary>
        private Dictionary<int, int> m_checkedFeatureGroupTypes;
        private Dictionary<int, int> m_checkedFeatureTypes;

        /// <summary>
        /// Only stores the references. Nothing is read from the data until the Load event fires.
        /// </summary>
        public FilterFeatureTypes(ConversionSet conversionSet, ConversionSet.GridSettingsRow gridSetting, FeatureCatalog featureCatalog)
        {
            InitializeComponent();

            m_conversionSet = conversionSet;
            m_featureCatalog = featureCatalog;
            m_gridSetting = gridSetting;
        }

        /// <summary>
        /// Setting this after Load changes which row UpdateValues(true) writes to, without
        /// reloading the tree.
        /// </summary>
        public ConversionSet.GridSettingsRow GridSetting
        {
            get => m_gridSetting;
            set => m_gridSetting = value;
        }

        /// <summary>
        /// A true dir writes the tree and controls into the data set, and false reads the data set
        /// into the controls. The method always returns true, so btnOK_Click always closes with OK.
        /// </summary>
        private bool UpdateValues(bool dir)
        {
            if (dir)
            {
                // Refreshes both sets from the current check boxes before they are compared with
                // the stored rows.
                SaveFeatureFilters();

                // Clean FilterTypeGroupPids
                foreach (ConversionSet.FilterTypeGroupPidsRow filterTypeGroupPidsRow in m_gridSetting.GetFilterTypeGroupPidsRows())
                {
                    // Removes stored group rows whose pid is no longer checked. For example,
                    // stored {5, 9} with checked {5, 7} deletes 9, and the loop below adds 7.
                    if (!m_checkedFeatureGroupTypes.ContainsKey(filterTypeGroupPidsRow.TypeGroupPid))
                    {
                        filterTypeGroupPidsRow.Delete();
                    }
                }

                // Insert/Update
                foreach (var typeGroupPid in m_checkedFeatureGroupTypes.Values)
                {
                    // Adds a row only when none exists yet for this pid, column key and group
                    // type, so saving twice creates no duplicates.
                    if (m_conversionSet.FilterTypeGroupPids.FindByTypeGroupPidColumnKeyGroupType(typeGroupPid, m_gridSetting.ColumnKey, m_gridSetting.GroupType) == null)
                    {
                        var newRow = m_conversionSet.FilterTypeGroupPids.NewFilterTypeGroupPidsRow();
                        newRow.GroupType = m_gridSetting.GroupType;
                        newRow.ColumnKey = m_gridSetting.ColumnKey;
                        newRow.TypeGroupPid = typeGroupPid;
                        m_conversionSet.FilterTypeGroupPids.AddFilterTypeGroupPidsRow(newRow);
                    }
                }

                // Clean FilterTypePids
                foreach (ConversionSet.FilterTypePidsRow filterTypePidsRow in m_gridSetting.GetFilterTypePidsRows())
                {
                    // Same reconciliation as for groups, applied to single feature types.
                    if (!m_checkedFeatureTypes.ContainsKey(filterTypePidsRow.TypePid))
                    {
                        filterTypePidsRow.Delete();
                    }
                }

                // Insert/Update
                foreach (var typePid in m_checkedFeatureTypes.Values)
                {
                    if (m_conversionSet.FilterTypePids.FindByTypePidColumnKeyGroupType(typePid, m_gridSetting.ColumnKey, m_gridSetting.GroupType) == null)
                    {
                        var newRow = m_conversionSet.FilterTypePids.NewFilterTypePidsRow();
                        newRow.GroupType = m_gridSetting.GroupType;
                        newRow.ColumnKey = m_gridSetting.ColumnKey;
                        newRow.TypePid = typePid;
                        m_conversionSet.FilterTypePids.AddFilterTypePidsRow(newRow);
                    }
                }

                // The filter flag and both texts are stored so the next opening of the dialog
                // restores them.
                m_gridSetting.SettingUseFilter = chkFilter.Checked;
                m_gridSetting.SettingFilterText = txtFilterGroup.Text;
                m_gridSetting.SettingSearchText = txtSearch.Text;
            }
            else
            {
                // Fresh sets on every load, so checks left from an earlier opening never carry
                // over.
                m_checkedFeatureGroupTypes = new Dictionary<int, int>();
                m_checkedFeatureTypes = new Dictionary<int, int>();

                // Null and empty stored text both leave the box empty.
                if (!m_gridSetting.IsSettingFilterTextNull() && m_gridSetting.SettingFilterText.Length > 0)
                {
                    txtFilterGroup.Text = m_gridSetting.SettingFilterText;
                }
                else
                {
                    txtFilterGroup.Text = string.Empty;
                }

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
                // Keeps the search button state in line with txtSearch_TextChanged, since setting
                // Text here may leave it unchanged and raise no event.
                if (txtSearch.Text.Length > 0)
                {
                    btnSearch.Enabled = true;
                }
                else
                {
                    btnSearch.Enabled = false;
                }

                // Dictionary.Add throws if the same pid appears twice among this setting's rows.
                foreach (ConversionSet.FilterTypeGroupPidsRow filterGroup in m_gridSetting.GetFilterTypeGroupPidsRows())
                {
                    m_checkedFeatureGroupTypes.Add(filterGroup.TypeGroupPid, filterGroup.TypeGroupPid);
                }

                foreach (ConversionSet.FilterTypePidsRow filterTypePidsRow in m_gridSetting.GetFilterTypePidsRows())
                {
                    m_checkedFeatureTypes.Add(filterTypePidsRow.TypePid, filterTypePidsRow.TypePid);
                }

                // Builds the tree from the sets just filled, which is why those sets are filled
                // first.
                PopulateFeatures();
            }
            return true;
        }

        /// <summary>
        /// Rebuilds both sets from the tree, looking only at root nodes and their direct children.
        /// A checked group records just its group pid, and its children are not stored. The
        /// children of an unchecked group are recorded one by one. Nodes whose Name does not parse
        /// as an integer are skipped.
        /// </summary>
        private void SaveFeatureFilters()
        {
            m_checkedFeatureGroupTypes.Clear();
            m_checkedFeatureTypes.Clear();

            foreach (TreeNode node in trvFeatures.Nodes)
            {
                if (int.TryParse(node.Name, out int featureGroupTypePid))
                {
                    if (node.Checked)
                    {
                        m_checkedFeatureGroupTypes.Add(featureGroupTypePid, featureGroupTypePid);
                    }
                    else
                    {
                        foreach (TreeNode subNode in node.Nodes)
                        {
                            if (int.TryParse(subNode.Name, out int featureTypePid) && subNode.Checked)
                            {
                                m_checkedFeatureTypes.Add(featureTypePid, featureTypePid);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the catalog and the two sets, applying the group-name
        /// filter when chkFilter is on. Callers must save the current checks first or they are
        /// lost.
        /// </summary>
        private void PopulateFeatures()
        {
            // A new image list is built on each call. Index 0 is the group icon and index 1 the
            // feature icon, matching the image indexes used below.
            ImageList imgNodeIcons = new ImageList();
            imgNodeIcons.Images.Add(ConfigurationResources.feature_group_16);
            imgNodeIcons.Images.Add(ConfigurationResources.feature_instance_16);

            // Paired with EndUpdate at the end so the tree is not redrawn once per added node.
            trvFeatures.BeginUpdate();
            Cursor.Current = Cursors.WaitCursor;

            // The filter box and button are usable only while filtering is switched on.
            txtFilterGroup.Enabled = chkFilter.Checked;
            txtFilterGroup.BackColor = chkFilter.Checked ? SystemColors.Window : SystemColors.ButtonFace;
            btnFilter.Enabled = chkFilter.Checked;

            trvFeatures.Nodes.Clear();
            trvFeatures.ImageList = imgNodeIcons;
            trvFeatures.CheckBoxes = true;

            foreach (FeatureCatalog.FeatureTypeGroupsRow featureTypeGroupsRow in m_featureCatalog.FeatureTypeGroups)
            {
                // Fields of a deleted row cannot be read, so deleted groups are skipped before any
                // access.
                if ((featureTypeGroupsRow.RowState & DataRowState.Deleted) == DataRowState.Deleted)
                {
                    continue;
                }

                bool groupFiltered = false;
                bool groupFullChceked = true;
                bool groupPartiallyChecked = false;
                // Groups with a negative pid are never shown.
                if (featureTypeGroupsRow.FeatureTypeGroupPid >= 0)
                {
                    // The node Name holds the pid as an invariant-culture string, which
                    // SaveFeatureFilters parses back.
                    TreeNode newTreeNodeGroup = new TreeNode(featureTypeGroupsRow.FeatureTypeGroupName, 0, 0)
                    {
                        Name = featureTypeGroupsRow.FeatureTypeGroupPid.ToString(CultureInfo.InvariantCulture)
                    };

                    // Add group Node
                    if (m_checkedFeatureGroupTypes.ContainsKey(featureTypeGroupsRow.FeatureTypeGroupPid))
                    {
                        // A stored group pid checks the group, and the loop below then checks all
                        // of its children.
                        newTreeNodeGroup.Checked = true;
                        groupFiltered = true;
                    }

                    foreach (FeatureCatalog.FeatureTypesRow featureTypesRow in featureTypeGroupsRow.GetFeatureTypesRows())
                    {
                        // Add sub Node
                        TreeNode childNode = newTreeNodeGroup.Nodes.Add(featureTypesRow.FeatureTypePid.ToString(CultureInfo.InvariantCulture), featureTypesRow.FeatureTypeName, 1);
                        // Uses the same icon when selected so the node image does not change on
                        // selection.
                        childNode.SelectedImageIndex = childNode.ImageIndex;

                        if (newTreeNodeGroup.Checked)
                        {
                            childNode.Checked = true;
                        }
                        else if (m_checkedFeatureTypes.ContainsKey(featureTypesRow.FeatureTypePid))
                        {
                            // A single checked type marks the group as holding checks, which keeps
                            // it visible under the filter.
                            childNode.Checked = true;
                            groupFiltered = true;
                            groupPartiallyChecked = true;
                        }
                        else
                        {
                            // One unchecked child means the group is not fully checked.
                            groupFullChceked = false;
                        }
                    }

                    // Check Filter
                    if (chkFilter.Checked && !groupFiltered && txtFilterGroup.Text.Length > 0 &&
                        featureTypeGroupsRow.FeatureTypeGroupName.IndexOf(txtFilterGroup.Text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        groupFiltered = true;
                    }

                    // With filtering off every group is added. With it on, only groups that passed
                    // the filter are added.
                    if (!chkFilter.Checked || chkFilter.Checked & groupFiltered)
                    {
                        trvFeatures.Nodes.Add(newTreeNodeGroup);
                        // If every child was checked through the type set, the group itself
                        // becomes checked, so the next save stores one group pid instead of the
                        // type pids. For example, 3 of 3 checked children check the group, while 2
                        // of 3 leave it unchecked and expand it. Programmatic checks raise
                        // AfterCheck with Action Unknown, which the handler ignores.
                        if (groupFullChceked && groupPartiallyChecked)
                        {
                            newTreeNodeGroup.Checked = true;
                        }
                        else if (!groupFullChceked && groupPartiallyChecked)
                        {
                            newTreeNodeGroup.Expand();
                        }
                    }
                }
            }

            // Sort with no custom sorter orders nodes by their text. The first checked node is
            // then selected so it is scrolled into view.
            trvFeatures.Sort();
            SelectFirstCheckedNode(trvFeatures.Nodes);
            trvFeatures.EndUpdate();

            Cursor.Current = Cursors.Default;
        }

        // ReSharper disable once CyclomaticComplexity
        private bool SelectFirstCheckedNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.Checked)
                {
                    trvFeatures.SelectedNode = treeNode;
                    return true;
                }
                if (SelectFirstCheckedNode(treeNode.Nodes))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the source or destination feature type ids of every live F2F row, depending on
        /// which column this grid setting is keyed on. Any other column key adds nothing. Null and
        /// non-positive ids are skipped, and the ContainsKey check keeps Add from throwing on
        /// repeats.
        /// </summary>
        private void AutoCheckFeature2Feature()
        {
            foreach (ConversionSet.F2FRow f2FRow in m_conversionSet.F2F)
            {
                if ((f2FRow.RowState & DataRowState.Deleted) == DataRowState.Deleted)
                {
                    continue;
                }

                if (m_gridSetting.ColumnKey == m_conversionSet.F2F.SourceFeatureTypeIdColumn.ColumnName)
                {
                    if (!f2FRow.IsSourceFeatureTypeIdNull() && f2FRow.SourceFeatureTypeId > 0 && !m_checkedFeatureTypes.ContainsKey(f2FRow.SourceFeatureTypeId))
                    {
                        m_checkedFeatureTypes.Add(f2FRow.SourceFeatureTypeId, f2FRow.SourceFeatureTypeId);
                    }
                }
                else if (m_gridSetting.ColumnKey == m_conversionSet.F2F.DestinationFeatureTypeIdColumn.ColumnName)
                {
                    if (!f2FRow.IsDestinationFeatureTypeIdNull() &&
                        f2FRow.DestinationFeatureTypeId > 0 && !m_checkedFeatureTypes.ContainsKey(f2FRow.DestinationFeatureTypeId))
                    {
                        m_checkedFeatureTypes.Add(f2FRow.DestinationFeatureTypeId, f2FRow.DestinationFeatureTypeId);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the F2F case, but taken from the FA2FAs mapping rows.
        /// </summary>
        private void AutoCheckFeatureAttribute2FeatureAttribute()
        {
            foreach (ConversionSet.FA2FAsRow fa2FRow in m_conversionSet.FA2FAs)
            {
                if ((fa2FRow.RowState & DataRowState.Deleted) == DataRowState.Deleted)
                {
                    continue;
                }

                if (m_gridSetting.ColumnKey == m_conversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName)
                {
                    if (!fa2FRow.IsSourceFeatureTypeIdNull() && fa2FRow.SourceFeatureTypeId > 0 && !m_checkedFeatureTypes.ContainsKey(fa2FRow.SourceFeatureTypeId))
                    {
                        m_checkedFeatureTypes.Add(fa2FRow.SourceFeatureTypeId, fa2FRow.SourceFeatureTypeId);
                    }
                }
                else if (m_gridSetting.ColumnKey == m_conversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName)
                {
                    if (!fa2FRow.IsDestinationFeatureTypeIdNull() &&
                        fa2FRow.DestinationFeatureTypeId > 0 && !m_checkedFeatureTypes.ContainsKey(fa2FRow.DestinationFeatureTypeId))
                    {
                        m_checkedFeatureTypes.Add(fa2FRow.DestinationFeatureTypeId, fa2FRow.DestinationFeatureTypeId);
                    }
                }
            }
        }

        /// <summary>
        /// Same idea for SA2SAs, except that no null check is made and ids of zero are accepted,
        /// since the test is &gt;= 0.
        /// </summary>
        private void AutoCheckSpatialAttribute2SpatialAttribute()
        {
            foreach (ConversionSet.SA2SAsRow sa2SARow in m_conversionSet.SA2SAs)
            {
                if ((sa2SARow.RowState & DataRowState.Deleted) == DataRowState.Deleted)
                {
                    continue;
                }

                if (m_gridSetting.ColumnKey == m_conversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName)
                {
                    if (sa2SARow.SourceFeatureTypeId >= 0 &&
                        !m_checkedFeatureTypes.ContainsKey(sa2SARow.SourceFeatureTypeId))
                    {
                        m_checkedFeatureTypes.Add(sa2SARow.SourceFeatureTypeId, sa2SARow.SourceFeatureTypeId);
                    }
                }
                else if (m_gridSetting.ColumnKey == m_conversionSet.SA2SAs.DestinationFeatureTypeIdColumn.ColumnName)
                {
                    if (sa2SARow.DestinationFeatureTypeId >= 0 && !m_checkedFeatureTypes.ContainsKey(sa2SARow.DestinationFeatureTypeId))
                    {
                        m_checkedFeatureTypes.Add(sa2SARow.DestinationFeatureTypeId, sa2SARow.DestinationFeatureTypeId);
                    }
                }
            }
        }

        private void FilterFeatureTypes_Load(object sender, EventArgs e)
        {
            UpdateValues(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (UpdateValues(true))
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Action is Unknown for checks set in code, so skipping it keeps the cascading checks
        /// below from re-entering this handler. Checking a root node copies its state to all
        /// children. Checking a child makes the parent checked only if every sibling is checked.
        /// For example, after unchecking one of three children, the parent is unchecked.
        /// </summary>
        private void trvFeatures_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown) return;
            if (e.Node.Parent == null)
            {
                foreach (TreeNode thisNode in e.Node.Nodes)
                {
                    thisNode.Checked = e.Node.Checked;
                }
            }
            else
            {
                TreeNode checkNode = e.Node.Parent;
                foreach (TreeNode thisNode in checkNode.Nodes)
                {
                    if (!thisNode.Checked)
                    {
                        checkNode.Checked = false;
                        return;
                    }
                }
                checkNode.Checked = true;
            }
        }

        /// <summary>
        /// Saving before rebuilding keeps the checks the user made in the tree.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            SaveFeatureFilters();
            PopulateFeatures();
        }

        /// <summary>
        /// Searches from the node after the current selection. If there is no selection or no
        /// match, it restarts at the first root node and shows a message only when that also finds
        /// nothing.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearch.Text.Length <= 0)
            {
                return;
            }

            TreeNode currentNode = trvFeatures.SelectedNode;
            if (currentNode != null)
            {
                TreeNode nextNode = Common.GetNextNode(currentNode);
                if (nextNode != null)
                {
                    currentNode = Common.SearchNext(nextNode, txtSearch.Text);
                    if (currentNode != null)
                    {
                        trvFeatures.SelectedNode = currentNode;
                        return;
                    }
                }
            }

            if (trvFeatures.Nodes.Count > 0)
            {
                currentNode = trvFeatures.Nodes[0];
                currentNode = Common.SearchNext(currentNode, txtSearch.Text);
                if (currentNode == null)
                {
                    MessageBox.Show(Resources.FilterFeatureTypes_btnSearch_Click_Can_not_find_any_with_this_match, Resources.FilterFeatureTypes_btnSearch_Click_Search, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                trvFeatures.SelectedNode = currentNode;
            }
        }

        private void chkFilter_CheckedChanged(object sender, EventArgs e)
        {
            SaveFeatureFilters();
            PopulateFeatures();
        }

        private void txtFilterGroup_TextChanged(object sender, EventArgs e)
        {
            btnFilter.Enabled = !string.IsNullOrEmpty(txtFilterGroup.Text);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            btnSearch.Enabled = !string.IsNullOrEmpty(txtSearch.Text);
        }

        /// <summary>
        /// While the search box has focus, Enter runs the search instead of OK. Leaving the box
        /// restores OK.
        /// </summary>
        private void txtSearch_Enter(object sender, EventArgs e)
        {
            AcceptButton = btnSearch;
        }

        private void txtSearch_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOK;
        }

        private void txtFilterGroup_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOK;
        }

        /// <summary>
        /// While the filter box has focus, Enter applies the filter instead of OK.
        /// </summary>
        private void txtFilterGroup_Enter(object sender, EventArgs e)
        {
            AcceptButton = btnFilter;
        }

        private void btnAutoCheck_Click(object sender, EventArgs e)
        {
            AutoCheckFeatures();
        }

        /// <summary>
        /// Saves first so the auto-checked ids are merged with the user's current checks. Then the
        /// tree is rebuilt, checking any group whose children all became checked. A GroupTypeEnum
        /// outside the three handled values throws.
        /// </summary>
        private void AutoCheckFeatures()
        {
            SaveFeatureFilters();
            switch (m_gridSetting.GroupTypeEnum)
            {
                case ConversionSet.GroupTypeEnum.Feature2Feature:
                    AutoCheckFeature2Feature();
                    break;
                case ConversionSet.GroupTypeEnum.FeatureAttribute2FeatureAttribute:
                    AutoCheckFeatureAttribute2FeatureAttribute();
                    break;
                case ConversionSet.GroupTypeEnum.SpatialAttribute2SpatialAttribute:
                    AutoCheckSpatialAttribute2SpatialAttribute();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            PopulateFeatures();
        }

        /// <summary>
        /// Clears only the in-memory sets. The stored filter rows change only when OK runs
        /// UpdateValues(true).
        /// </summary>
        private void btnUncheckAll_Click(object sender, EventArgs e)
        {
            m_checkedFeatureGroupTypes.Clear();
            m_checkedFeatureTypes.Clear();
            PopulateFeatures();
        }
    }
}
