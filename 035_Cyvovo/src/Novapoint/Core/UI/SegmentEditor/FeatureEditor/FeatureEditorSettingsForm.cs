/*
 * Edits a working FeatureEditorSettings in a modal dialog. The setting holds an ordered list of
 * attribute type groups, each with an ordered subset of its attribute types, plus a set of feature
 * type ids chosen through a feature query dialog. Both constructors build m_curSetting, and
 * LoadForm fills the group list with items whose Tag is the group's key/value pair from that
 * setting. The attribute list shows one group at a time, so UpdateAttribute writes its rows back
 * into that group's IncludedAttrTypes before the list is refilled for another group, before groups
 * are added, and on save. Group order lives in list positions until UpdateAttributeTypeGroupOrder
 * rebuilds the dictionary from them. Save checks the input, commits both orders and closes with
 * OK, after which the caller reads CurrentSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Core.Configuration;
using log4net;
using System.Reflection;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public partial class FeatureEditorSettingsForm : Form, IContextHelp
    {
        #region Public

        /// <summary>
        /// The working copy edited by the form. It is fully updated only after OnSave has run, so
        /// callers should read it once ShowDialog returns OK.
        /// </summary>
        public FeatureEditorSettings CurrentSetting { get { return m_curSetting; } }

        #endregion

        #region Private
        
        private TriCheckStateListView listViewAttributes;
        private TriCheckStateListView listViewAttributeTypeGroups;
        /// <summary>
        /// Project model used to turn group and attribute type ids into names, and to offer groups
        /// and types for adding.
        /// </summary>
        private QuadriModel m_curModel = null;
        private FeatureEditorSettings m_curSetting = null;
        /// <summary>
        /// Id of the group whose attributes the attribute list currently shows. UpdateAttribute
        /// writes back only when the item at m_nIndexSel still has this key, so a list that was
        /// reordered or shrunk never receives another group's attributes.
        /// </summary>
        private int m_nAttributeTypeGroupIdSel = 0;
        /// <summary>
        /// Row of that group in the group list, and -1 until a group has been shown. Values out of
        /// range make UpdateAttribute do nothing.
        /// </summary>
        private int m_nIndexSel = -1;
        /// <summary>
        /// Group name reused for the attribute column header when attributes are added or removed,
        /// since those handlers rebuild the header text with the live row count.
        /// </summary>
        private string m_sCurrentGroupName = "";
        #endregion
        
        #region Constructors

        public FeatureEditorSettingsForm(QuadriModel model, string sSettingName)
        {
            // The designer code must run first, because the list views and the checkbox are used
            // right after it.
            InitializeComponent();

            // turn off Checkbox for item in list
            listViewAttributeTypeGroups.SetShowCheckBox(false);
            listViewAttributes.SetShowCheckBox(false);

            if (model == null)
                throw new ArgumentNullException("model");

            m_curModel = model;
            m_curSetting = new FeatureEditorSettings();
            m_curSetting.Name = sSettingName;

            // The global checkbox is shown, unchecked, only when the setting carries task tag
            // info. Checking it makes OnSave clear TaskTagInfo.
            if (!string.IsNullOrEmpty(m_curSetting.TaskTagInfo))
            {
                m_isGlobalSetting.Visible = true;
                m_isGlobalSetting.Checked = false;
            }
        }

        public FeatureEditorSettingsForm(QuadriModel model, FeatureEditorSettings editSetting)
        {
            InitializeComponent();

            // turn off Checkbox for item in list
            listViewAttributeTypeGroups.SetShowCheckBox(false);
            listViewAttributes.SetShowCheckBox(false);

            if (model == null)
                throw new ArgumentNullException("model");

            if (editSetting == null)
                throw new ArgumentNullException("editSetting");

            m_curModel = model;
            m_curSetting = new FeatureEditorSettings();

            // The name, the task tag info and both id sets are copied into a fresh object. The
            // per-group settings objects are not copied (see CopySetting).
            CopySetting( ref m_curSetting ,editSetting);

            if (!string.IsNullOrEmpty(m_curSetting.TaskTagInfo))
            {
                m_isGlobalSetting.Visible = true;
                m_isGlobalSetting.Checked = false;
            }
        }

        /// <summary>
        /// Copies src into des, with the groups re-inserted in ascending Order. des must be
        /// non-null, and its groups and both id sets are cleared first, so none of its old content
        /// survives. The AttributeGroupSettings instances are added as they are, so des and src
        /// refer to the same group settings objects.
        /// </summary>
        public static void CopySetting( ref FeatureEditorSettings des, FeatureEditorSettings src )
        {
            des.Name = src.Name;
            des.TaskTagInfo = src.TaskTagInfo;

            //clone all IncludedAttributeTypeGroups
            var Lst_IncludedAttributeTypeGroups = src.IncludedAttributeTypeGroups.ToList();
            // Exchange sort by Order: each position is compared with every later one, and the two
            // are swapped when the earlier Order is larger. Example: orders 2, 0, 1 become 0, 2, 1
            // after i = 0, and 0, 1, 2 after i = 1.
            for (int i = 0; i < (Lst_IncludedAttributeTypeGroups.Count() - 1); i++)
            {
                for (int j = i + 1; j < Lst_IncludedAttributeTypeGroups.Count(); j++)
                {
                    if ( Lst_IncludedAttributeTypeGroups[i].Value.Order > Lst_IncludedAttributeTypeGroups[j].Value.Order)
                    {
                        var pair = Lst_IncludedAttributeTypeGroups[i];
                        Lst_IncludedAttributeTypeGroups[i] = Lst_IncludedAttributeTypeGroups[j];
                        Lst_IncludedAttributeTypeGroups[j] = pair;
                    }
                }
            }
            // Clearing before re-adding keeps Add from failing on keys that des already holds.
            des.IncludedAttributeTypeGroups.Clear();
            foreach ( var attributeGroup in Lst_IncludedAttributeTypeGroups )
            {
                des.IncludedAttributeTypeGroups.Add( attributeGroup.Key, attributeGroup.Value);
            }

            //clone all ExtendedPropertyFTypes
            des.ExtendedPropertyFTypes.Clear();
            // The id sets are merged into emptied sets, so des ends up with exactly the ids of
            // src.
            des.ExtendedPropertyFTypes.UnionWith(src.ExtendedPropertyFTypes);

            //clone all IncludeFeatureTypes
            des.IncludeFeatureTypes.Clear();
            des.IncludeFeatureTypes.UnionWith(src.IncludeFeatureTypes);
        }

        #endregion

        #region IContextHelp Members

        /// <summary>
        /// The form's full type name serves as its help key.
        /// </summary>
        public string ContextHelpID
        {
            get { return typeof(FeatureEditorSettingsForm).FullName; }
        }

        #endregion

        /// <summary>
        /// Runs on Load. It attaches the button tooltips, titles the group column with the setting
        /// name, and lists each stored group that the project still resolves, in the setting's
        /// enumeration order.
        /// </summary>
        private void LoadForm(object sender, EventArgs e)
        {
            //////////////////////////////////////////////////////////////////////////
            //add help tooltip buttons
            System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            ToolTip1.SetToolTip(this.btAddAttributeTypeGroup, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AddAttributeTypeGroup);

            System.Windows.Forms.ToolTip ToolTip2 = new System.Windows.Forms.ToolTip();
            ToolTip2.SetToolTip(this.btRemoveAttributeTypeGroup, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RemoveAttributeTypeGroup);

            System.Windows.Forms.ToolTip ToolTip3 = new System.Windows.Forms.ToolTip();
            ToolTip3.SetToolTip(this.btAddAttributeType, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AddAttributeType);

            System.Windows.Forms.ToolTip ToolTip4 = new System.Windows.Forms.ToolTip();
            ToolTip4.SetToolTip(this.btRemoveAttributeType, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RemoveAttributeType);

            System.Windows.Forms.ToolTip ToolTip5 = new System.Windows.Forms.ToolTip();
            ToolTip5.SetToolTip(this.btMoveUpAttributeTypeGroup, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.MoveUp);

            System.Windows.Forms.ToolTip ToolTip6 = new System.Windows.Forms.ToolTip();
            ToolTip6.SetToolTip(this.btMoveDownAttributeTypeGroup, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.MoveDown);

            System.Windows.Forms.ToolTip ToolTip7 = new System.Windows.Forms.ToolTip();
            ToolTip7.SetToolTip(this.btMoveUpAttribute, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.MoveUp);

            System.Windows.Forms.ToolTip ToolTip8 = new System.Windows.Forms.ToolTip();
            ToolTip8.SetToolTip(this.btMoveDownAttribute, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.MoveDown);
            //////////////////////////////////////////////////////////////////////////

            if (m_curSetting == null)
                listViewAttributeTypeGroups.Columns.Add(global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SettingColWithoutName, 300, HorizontalAlignment.Left);
            else
                listViewAttributeTypeGroups.Columns.Add(global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SettingCol + m_curSetting.Name, 300, HorizontalAlignment.Left);

            if (m_curSetting == null)
                return;

            // Each item's Tag is the boxed key/value pair. Its value is the AttributeGroupSettings
            // object itself, so handlers that unbox the pair still edit the setting's own object.
            // Groups skipped here stay in the dictionary only until UpdateAttributeTypeGroupOrder
            // rebuilds it from the list.
            foreach (KeyValuePair<int, AttributeGroupSettings> kvp in m_curSetting.IncludedAttributeTypeGroups)
            {
                if (!m_curModel.Project.AttributeTypeGroups.Contains(kvp.Key))
                {
                    //the attribute group with attribute subset no longer exist
                    continue;
                }

                QuadriAttributeTypeGroup atg = null;
                // Contains can succeed while this lookup still yields no group, and such groups
                // are skipped as well.
                m_curModel.Project.AttributeTypeGroups.TryGetGroup(kvp.Key, out atg);
                if (atg == null)
                {
                    continue;
                }

                ListViewItem lvItem = new ListViewItem(atg.Name);
                lvItem.Tag = kvp;
                listViewAttributeTypeGroups.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// Writes the attribute list back into the group it was filled from, mapping each attribute
        /// type id to its row index. Example: rows A (id 7) and B (id 3) give {7: 0, 3: 1}. Rows
        /// without an attribute type Tag are skipped but still use up an index.
        /// </summary>
        private void UpdateAttribute()
        {
            // Does nothing before any group has been shown, or when the remembered row no longer
            // fits the list.
            if (m_nIndexSel < 0 || m_nIndexSel >= listViewAttributeTypeGroups.Items.Count)
                return;

            // An empty attribute list leaves the stored attributes untouched, so this path never
            // reduces a group to zero attributes.
            if ( listViewAttributes.Items.Count == 0 )
                return;

            ListViewItem lvItem = listViewAttributeTypeGroups.Items[m_nIndexSel];
            if (lvItem.Tag == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItem.Tag;
            if (kvp.Value == null)
                return;

            // The item at the remembered row must still be the remembered group. After a removal
            // or a move another group can sit there, and overwriting it would lose that group's
            // attributes.
            if (kvp.Key != m_nAttributeTypeGroupIdSel)
                return;

            AttributeGroupSettings agSetting = kvp.Value;
            if (agSetting != null)
            {
                // The map is cleared and then refilled, so removed rows drop out and the remaining
                // ones get their new positions.
                agSetting.IncludedAttrTypes.Clear();
                for (int i = 0; i < listViewAttributes.Items.Count; i++)
                {
                    ListViewItem lvi = listViewAttributes.Items[i];
                    QuadriAttributeType atype = lvi.Tag as QuadriAttributeType;
                    if (atype != null)
                        agSetting.IncludedAttrTypes.Add(atype.Id, i);
                }
            }
        }

        /// <summary>
        /// Rebuilds IncludedAttributeTypeGroups from the list's current order, setting each group's
        /// Order to its row index (0, 1, 2, ...). Groups not in the list, such as those skipped by
        /// LoadForm or removed by the user, are dropped. An item without a Tag ends the rebuild
        /// early, leaving only the groups before it.
        /// </summary>
        private void UpdateAttributeTypeGroupOrder()
        {
            m_curSetting.IncludedAttributeTypeGroups.Clear();
            int nOrder = 0;
            foreach (ListViewItem lvi in listViewAttributeTypeGroups.Items)
            {
                if (lvi.Tag == null)
                    return;

                KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvi.Tag;

                // Order is written on the shared settings object, so the new value is also seen
                // through the item's Tag.
                kvp.Value.Order = nOrder;

                m_curSetting.IncludedAttributeTypeGroups.Add(kvp.Key, kvp.Value);

                nOrder++;
            }
        }

        /// <summary>
        /// Reverse lookup in the id-to-position map. It returns the first key whose value equals
        /// nValue, or -1 when no value matches, and callers treat negative results as not found.
        /// </summary>
        int FindKeyByValueOfDic( int nValue, Dictionary<int, int> dic )
        {
            foreach (KeyValuePair<int, int> kvp in dic)
            {
                if (kvp.Value == nValue)
                    return kvp.Key;
            }
            return -1;
        }

        /// <summary>
        /// Handles group selection changes. It flushes the attribute list into the group shown
        /// before, then refills the list with the newly selected group's attribute types in their
        /// stored order.
        /// </summary>
        private void OnSelChangeAttributeTypeGroup(object sender, EventArgs e)
        {
            // This must run before the Clear below, or the edits made to the previous group's rows
            // would be lost.
            UpdateAttribute();

            listViewAttributes.Items.Clear();

            // The event also fires when the selection is lost, and in that case the attribute list
            // stays empty.
            if (listViewAttributeTypeGroups.SelectedItems.Count == 0)
                return;

            ListViewItem lvItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (lvItem.Tag == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItem.Tag;
            if (kvp.Value == null)
                return;

            QuadriAttributeTypeGroup atg = null;
            m_curModel.Project.AttributeTypeGroups.TryGetGroup(kvp.Key, out atg);
            if (atg != null)
            {
                // The header shows the group name and its stored attribute count, closed by the
                // trailing parenthesis. The column is created on first use and only retitled after
                // that.
                if (listViewAttributes.Columns.Count == 0)
                    listViewAttributes.Columns.Add(
                                                global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroupCol
                                                + atg.Name
                                                + global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroup_TotalCol
                                                + kvp.Value.IncludedAttrTypes.Count.ToString() + ")", 330, HorizontalAlignment.Left);
                else
                {
                    listViewAttributes.Columns[0].Text =
                        global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroupCol
                        + atg.Name +
                        global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroup_TotalCol
                        + kvp.Value.IncludedAttrTypes.Count.ToString() + ")";
                }

                // Records which group and row the attribute list now reflects, for
                // UpdateAttribute.
                m_nAttributeTypeGroupIdSel = atg.ID;
                m_nIndexSel = lvItem.Index;
                m_sCurrentGroupName = atg.Name;
            }

            // Positions are sorted and each one is mapped back to its id, so rows appear in stored
            // order. Example: {7: 1, 3: 0} gives positions 0, 1 and rows for id 3, then id 7. Ids
            // the group no longer resolves produce no row.
            List<int> values = kvp.Value.IncludedAttrTypes.Values.ToList();
            values.Sort();

            foreach (int nSearchKey in values)
            {
                int nAttributeId = FindKeyByValueOfDic(nSearchKey, kvp.Value.IncludedAttrTypes);
                if ( nAttributeId >= 0 )
                {
                    QuadriAttributeType aType = null;
                    atg.TryGetAttributeType(nAttributeId, out aType);

                    if (aType != null)
                    {
                        ListViewItem subLvItem = new ListViewItem(aType.Name + " - " + aType.Id.ToString());
                        subLvItem.Tag = aType;
                        listViewAttributes.Items.Add(subLvItem);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the first selected attribute row with the row above it. Only the list changes, and
        /// the new order reaches the setting when UpdateAttribute runs. Exactly one group must be
        /// selected, and the row must not already be at the top.
        /// </summary>
        private void OnMoveAttributeUp(object sender, EventArgs e)
        {
            if (listViewAttributeTypeGroups.SelectedItems.Count != 1)
                return;

            ListViewItem selectedItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (selectedItem.Tag == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)selectedItem.Tag;
            if (kvp.Value == null)
                return;

            if (listViewAttributes.SelectedItems.Count == 0)
                return;

            ListViewItem lvItem = listViewAttributes.SelectedItems[0];
            if (lvItem.Tag == null)
                return;

            int nIndex = lvItem.Index;
            if (lvItem.Index == 0)
                return;

            // Clones are used because an item that already belongs to the list cannot be assigned
            // to a second position in it.
            ListViewItem tmpLvItem = (ListViewItem)listViewAttributes.Items[nIndex - 1].Clone();
            ListViewItem currentLvItem = (ListViewItem)listViewAttributes.Items[nIndex].Clone();

            listViewAttributes.Items[nIndex - 1] = currentLvItem;
            listViewAttributes.Items[nIndex] = tmpLvItem;

            // The selection moves with the row, so repeated clicks keep moving the same attribute.
            // Focus returns keyboard focus from the button to the list.
            listViewAttributes.SelectedIndices.Remove(nIndex);
            listViewAttributes.SelectedIndices.Add(nIndex - 1);
            listViewAttributes.Focus();
        }

        /// <summary>
        /// Mirror of OnMoveAttributeUp: it swaps with the row below and stops at the last row.
        /// </summary>
        private void OnMoveAttributeDown(object sender, EventArgs e)
        {
            if (listViewAttributeTypeGroups.SelectedItems.Count != 1)
                return;

            ListViewItem selectedItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (selectedItem.Tag == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)selectedItem.Tag;
            if (kvp.Value == null)
                return;

            if (listViewAttributes.SelectedItems.Count == 0)
                return;

            ListViewItem lvItem = listViewAttributes.SelectedItems[0];
            if (lvItem.Tag == null)
                return;

            int nIndex = lvItem.Index;
            if (lvItem.Index >= listViewAttributes.Items.Count - 1)
                return;

            ListViewItem tmpLvItem = (ListViewItem)listViewAttributes.Items[nIndex + 1].Clone();
            ListViewItem currentLvItem = (ListViewItem)listViewAttributes.Items[nIndex].Clone();

            listViewAttributes.Items[nIndex + 1] = currentLvItem;
            listViewAttributes.Items[nIndex] = tmpLvItem;

            listViewAttributes.SelectedIndices.Remove(nIndex);
            listViewAttributes.SelectedIndices.Add(nIndex + 1);
            listViewAttributes.Focus();
        }

        /// <summary>
        /// Swaps the selected group row with the row above it. Stored Order values change only when
        /// UpdateAttributeTypeGroupOrder runs, on add or on save.
        /// </summary>
        private void OnMoveAttributeTypeGroupTypeUp(object sender, EventArgs e)
        {
            if (listViewAttributeTypeGroups.SelectedItems.Count != 1)
                return;

            ListViewItem selectedItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (selectedItem.Tag == null)
                return;

            var nIndex = selectedItem.Index;
            if (selectedItem.Index == 0)
                return;

            var tmpLvItem = (ListViewItem)listViewAttributeTypeGroups.Items[nIndex - 1].Clone();
            var currentLvItem = (ListViewItem)listViewAttributeTypeGroups.Items[nIndex].Clone();

            listViewAttributeTypeGroups.Items[nIndex - 1] = currentLvItem;
            listViewAttributeTypeGroups.Items[nIndex] = tmpLvItem;

            listViewAttributeTypeGroups.SelectedIndices.Remove(nIndex);
            listViewAttributeTypeGroups.SelectedIndices.Add(nIndex - 1);
            listViewAttributeTypeGroups.Focus();

        }

        /// <summary>
        /// Mirror of the group move-up handler, stopping at the last row.
        /// </summary>
        private void OnMoveAttributeTypeGroupTypeDown(object sender, EventArgs e)
        {
            if (listViewAttributeTypeGroups.SelectedItems.Count != 1)
                return;

            ListViewItem selectedItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (selectedItem.Tag == null)
                return;

            var nIndex = selectedItem.Index;
            if (selectedItem.Index >= listViewAttributeTypeGroups.Items.Count - 1)
                return;

            var tmpLvItem = (ListViewItem)listViewAttributeTypeGroups.Items[nIndex + 1].Clone();
            var currentLvItem = (ListViewItem)listViewAttributeTypeGroups.Items[nIndex].Clone();

            listViewAttributeTypeGroups.Items[nIndex + 1] = currentLvItem;
            listViewAttributeTypeGroups.Items[nIndex] = tmpLvItem;

            listViewAttributeTypeGroups.SelectedIndices.Remove(nIndex);
            listViewAttributeTypeGroups.SelectedIndices.Add(nIndex + 1);
            listViewAttributeTypeGroups.Focus();
        }

        /// <summary>
        /// Offers the project's groups that are not yet listed, and appends the chosen ones to both
        /// the setting and the list.
        /// </summary>
        private void OnAddAttributeTypeGroup(object sender, EventArgs e)
        {
            // Flushing the attributes and rebuilding the dictionary first makes it match the list
            // exactly, so new groups are appended after all the listed ones.
            UpdateAttribute();

            UpdateAttributeTypeGroupOrder();

            List<int> listAGId = new List<int>();
            for (int i = 0; i < listViewAttributeTypeGroups.Items.Count; i++)
            {
                ListViewItem lvItem = listViewAttributeTypeGroups.Items[i];
                if (lvItem.Tag == null)
                    return;

                KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItem.Tag;
                listAGId.Add(kvp.Key);
            }

            List<QuadriAttributeTypeGroup> atgList = new List<QuadriAttributeTypeGroup>();
            foreach (QuadriAttributeTypeGroup atg in m_curModel.Project.AttributeTypeGroups)
            {
                if (listAGId.Contains(atg.ID))
                    continue;

                atgList.Add(atg);
            }

            SelectAttributeTypeGroupsForm frm = new SelectAttributeTypeGroupsForm(atgList);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // New groups continue the numbering from the list length. With 3 groups listed,
                // the picked ones get Order 3, 4 and so on.
                int nOrder = listViewAttributeTypeGroups.Items.Count;
                foreach (QuadriAttributeTypeGroup atg in frm.ListAttributeTypeGroupsSelected)
                {
                    AttributeGroupSettings groupSetting = new AttributeGroupSettings();
                    groupSetting.Order = nOrder;
                    groupSetting.GroupId = atg.ID;
                    m_curSetting.IncludedAttributeTypeGroups.Add(atg.ID, groupSetting);
                    nOrder++;

                    ListViewItem lvItem = new ListViewItem(atg.Name);
                    // The Tag is taken as the dictionary's last enumerated pair right after the
                    // Add.
                    lvItem.Tag = m_curSetting.IncludedAttributeTypeGroups.Last();
                    listViewAttributeTypeGroups.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// Removes the first selected group from the setting and the list. It then selects the row
        /// that took its place or, when the last row was removed, the row before it. Example:
        /// removing row 1 of 3 selects the former row 2, which is now row 1.
        /// </summary>
        private void OnRemoveAttributeTypeGroup(object sender, EventArgs e)
        {
            if (listViewAttributeTypeGroups.SelectedItems.Count == 0)
                return;

            ListViewItem lvItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (lvItem == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItem.Tag;
            m_curSetting.IncludedAttributeTypeGroups.Remove(kvp.Key);

            int nIndex = lvItem.Index;
            listViewAttributeTypeGroups.Items.RemoveAt(nIndex);

            if (nIndex < listViewAttributeTypeGroups.Items.Count)
            {
                // The new selection runs the selection handler. Its UpdateAttribute finds a
                // different group at m_nIndexSel, so it does not write the removed group's
                // attributes into that group.
                listViewAttributeTypeGroups.SelectedIndices.Add(nIndex);
                listViewAttributeTypeGroups.Focus();
            }
            else
            {
                nIndex--;
                if (nIndex < listViewAttributeTypeGroups.Items.Count && nIndex >= 0)
                {
                    listViewAttributeTypeGroups.SelectedIndices.Add(nIndex);
                    listViewAttributeTypeGroups.Focus();
                }
                else
                {
                    // With no groups left, the attribute list is emptied and its header is reset.
                    listViewAttributes.Items.Clear();
                    if (listViewAttributes.Columns.Count > 0)
                        listViewAttributes.Columns[0].Text = "Attributes of Attribute Type Group : ";
                }
            }
        }

        /// <summary>
        /// Offers the selected group's attribute types that are not yet listed and that
        /// FeatureEditorSettings accepts by value type, then appends the chosen ones as rows. The
        /// rows reach the setting only through UpdateAttribute.
        /// </summary>
        private void OnAddAttribute(object sender, EventArgs e)
        {
            if (listViewAttributeTypeGroups.SelectedItems.Count == 0)
                return;

            ListViewItem lvItem = listViewAttributeTypeGroups.SelectedItems[0];
            if (lvItem.Tag == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItem.Tag;
            if (kvp.Value == null)
                return;

            QuadriAttributeTypeGroup atg = null;
            m_curModel.Project.AttributeTypeGroups.TryGetGroup(kvp.Key, out atg);
            if (atg == null)
            {
                MessageBox.Show(global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.UnknowError, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Collects the ids already shown, to keep them out of the offer. A row without a Tag
            // stops the handler.
            List<int> listAT = new List<int>();
            for (int i = 0; i < listViewAttributes.Items.Count; i++)
            {
                ListViewItem lvi = listViewAttributes.Items[i];
                if (lvi.Tag == null)
                    return;

                QuadriAttributeType atype = lvi.Tag as QuadriAttributeType;
                listAT.Add(atype.Id);
            }

            List<QuadriAttributeType> atypeList = new List<QuadriAttributeType>();
            for (int j = 0; j < atg.AttributeTypes.Count; ++j)
            {
                QuadriAttributeType atype;
                if (!atg.TryGetAttributeType(atg.AttributeTypes[j], out atype))
                    continue;
                if (listAT.Contains(atype.Id))
                    continue;
                // A type whose check throws is logged at debug level and left out of the offer,
                // rather than aborting the handler.
                try
                {
                    if (FeatureEditorSettings.IsAtypeIncludedByValueType(atype))
                        atypeList.Add(atype);
                }
                catch (Exception expt)
                {
                    ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().Name);
                    log.Debug(expt.Message, expt);
                    continue;
                }

            }

            if (atypeList.Count == 0)
            {
                MessageBox.Show("All attributes of this group have added", "Information", MessageBoxButtons.OK);
                return;
            }

            SelectAttributeTypesForm frm = new SelectAttributeTypesForm(atypeList, true);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                for (int i = 0; i < frm.ListAttributeTypesSelected.Count; i++)
                {
                    // New rows show only the name, while rows built on selection show the name and
                    // the id. This lasts until the group is shown again.
                    ListViewItem lvItem1 = new ListViewItem(frm.ListAttributeTypesSelected[i].Name);
                    lvItem1.Tag = frm.ListAttributeTypesSelected[i];
                    listViewAttributes.Items.Add(lvItem1);
                }
            }
            
            // The header count comes from the live row count here, whereas on selection it comes
            // from the stored attributes.
            listViewAttributes.Columns[0].Text = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroupCol
                    + m_sCurrentGroupName + global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroup_TotalCol
                    + listViewAttributes.Items.Count.ToString() + ")";
        }

        /// <summary>
        /// Removes the selected attribute rows, but does nothing while the list holds one row or
        /// fewer. A single selected row is handled like a group removal: the row that takes its
        /// place, or the one before it, is selected. With several selected, each of them is
        /// removed. The changes reach the setting through UpdateAttribute.
        /// </summary>
        private void OnRemoveAttribute(object sender, EventArgs e)
        {
            if (listViewAttributes.Items.Count <= 1)
                return;

            if (listViewAttributeTypeGroups.SelectedItems.Count == 0)
                return;

            ListViewItem lvItemAttributeGr = listViewAttributeTypeGroups.SelectedItems[0];
            if (lvItemAttributeGr.Tag == null)
                return;

            KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItemAttributeGr.Tag;
            if (kvp.Value == null)
                return;

            if (listViewAttributes.SelectedItems.Count == 0)
                return;

            if (listViewAttributes.SelectedItems.Count == 1)
            {
                ListViewItem lvItem = listViewAttributes.SelectedItems[0];
                if (lvItem == null)
                    return;

                int nIndex = lvItem.Index;
                listViewAttributes.Items.RemoveAt(nIndex);

                if (nIndex < listViewAttributes.Items.Count)
                {
                    listViewAttributes.SelectedIndices.Add(nIndex);
                    listViewAttributes.Focus();
                }
                else
                {
                    nIndex--;
                    if (nIndex < listViewAttributes.Items.Count && nIndex >= 0)
                    {
                        listViewAttributes.SelectedIndices.Add(nIndex);
                        listViewAttributes.Focus();
                    }
                }
            }
            else
            {
                foreach (ListViewItem lvSelectedItem in listViewAttributes.SelectedItems)
                {
                    listViewAttributes.Items.Remove(lvSelectedItem);
                }
            }
            
            listViewAttributes.Columns[0].Text = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroupCol
                    + m_sCurrentGroupName + global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttributeTypeGroup_TotalCol
                    + listViewAttributes.Items.Count.ToString() + ")";
        }

        /// <summary>
        /// Checks the input and commits the edit. A failed check shows a message and returns
        /// without setting DialogResult, so the dialog stays open.
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            if( listViewAttributeTypeGroups.Items.Count == 0 )
            {
                MessageBox.Show(global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SaveEmptySettingError, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The shown group's rows are flushed first, so the empty-group check below sees them.
            UpdateAttribute();

            string atgDontentAttr = string.Empty;
            foreach (var item in listViewAttributeTypeGroups.Items)
            {
                ListViewItem lvItem = item as ListViewItem;
                if (lvItem.Tag == null)
                    return;

                KeyValuePair<int, AttributeGroupSettings> kvp = (KeyValuePair<int, AttributeGroupSettings>)lvItem.Tag;

                QuadriAttributeTypeGroup atg = null;
                m_curModel.Project.AttributeTypeGroups.TryGetGroup(kvp.Key, out atg);
                if (atg != null && atg.AttributeTypes != null)
                {
                    // A group fails the check when it includes no attribute types while its
                    // project group has some. Its row text is added to the message as a new quoted
                    // line, indented by a tab.
                    if (kvp.Value.IncludedAttrTypes.Count == 0 && atg.AttributeTypes.Count > 0)
                    {
                        atgDontentAttr += string.Format("\n\t\"{0}\"", lvItem.Text);
                    }
                }
            }
            if (!string.IsNullOrEmpty(atgDontentAttr))
            {
                var msg = string.Format(global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.GroupMissingAttribute, atgDontentAttr);
                MessageBox.Show(msg, global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Warning, MessageBoxButtons.OK);
                return;
            }

            // Group order is committed only after all checks have passed.
            UpdateAttributeTypeGroupOrder();

            // Checking the global box drops the task tag info from the saved setting.
            if (m_isGlobalSetting.Checked)
            {
                CurrentSetting.TaskTagInfo = string.Empty;
            }

            // Setting DialogResult closes the modal dialog with OK, since btSave has no
            // DialogResult of its own.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Double-clicking a group row removes it, as the remove button does. The handler does not
        /// use its sender or arguments.
        /// </summary>
        private void OnDoubleClickListViewAttributeGroupType(object sender, EventArgs e)
        {
            OnRemoveAttributeTypeGroup(null, null);
        }

        /// <summary>
        /// Double-clicking an attribute row removes the selected rows, under the same rules as the
        /// remove button.
        /// </summary>
        private void OnDoubleClickListViewAttributeType(object sender, EventArgs e)
        {
            OnRemoveAttribute(null, null);
        }

        /// <summary>
        /// Lets the user pick feature types for ExtendedPropertyFTypes through the feature query
        /// dialog. The current ids are first marked as selected in a new selection. The dialog then
        /// edits that selection modally over the application's main form. The ids left in the
        /// selection afterwards replace the setting's set.
        /// </summary>
        private void OnSetExternalPropFeatureTypes(object sender, EventArgs e)
        {
            QuadriSelection sel = new QuadriSelection();
            var sftCollection = sel.FeatureQuery.SelectedFeatureTypes;

            var sftSet = m_curSetting.ExtendedPropertyFTypes;

            foreach (var ftypeId in sftSet)
                sftCollection.Add(ftypeId).SelectionMode = FeatureTypeSelectionMode.Selected;

            FeatureQueryForm frm = new FeatureQueryForm();
            var queryArgs = new FeatureQuerySetupArgs(null, null, false, false, null);
            frm.Initialize(m_curModel, sel, queryArgs);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);

            //write back
            sftSet.Clear();

            foreach (var ftypeSel in sftCollection)
                sftSet.Add(ftypeSel.FeatureTypeId);
        }
    }
}
