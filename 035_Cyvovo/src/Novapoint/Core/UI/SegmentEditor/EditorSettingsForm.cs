/*
 * Runs a modal dialog that edits an EditorSettings: which feature types it includes and in what
 * order, which attribute types each feature type shows and in what order, and which link fields
 * and link attributes are shown. The left list holds one row per feature setting, tagged with its
 * KeyValuePair from FeatureSettingList, plus a "Link settings" row tagged with an int. The right
 * list shows the selected row's attributes, tagged with a QuadriAttributeType, a fixed link-field
 * string or a link attribute id. Edits land on the list views first and reach m_curSetting through
 * UpdateAttribute and the reordering loops in UpdateFeatureTypeOrder and OnSave, so
 * UpdateAttribute must run before the right list is cleared or rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools;
using System.Linq;
using System.Drawing.Drawing2D;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Core.Math;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class EditorSettingsForm : Form, IContextHelp
    {
        /// <summary>
        /// Model whose project supplies feature types, their attribute types and the reference link
        /// attribute set; both constructors reject a null model.
        /// </summary>
        private QuadriModel m_curModel = null;
        /// <summary>
        /// Working setting edited by the dialog and returned through CurrentSetting; the editing
        /// constructor fills it by CopySetting instead of using the caller's object.
        /// </summary>
        private EditorSettings m_curSetting = null;
        /// <summary>
        /// FeatureTypeId of the feature row whose attributes are shown; UpdateAttribute writes back
        /// only when the row at m_nIndexSel still has this key.
        /// </summary>
        private int m_nFeatureIdSel = 0;
        /// <summary>
        /// Index in listViewFeatureTypes of the row whose attributes are on the right; -1 until the
        /// first selection, which makes UpdateAttribute do nothing.
        /// </summary>
        private int m_nIndexSel = -1;
        /// <summary>
        /// Tag of the "Link settings" row; only its type matters, since the handlers tell the link
        /// row from feature rows by checking for an int Tag.
        /// </summary>
        private int m_nLinkSetting = int.MinValue;

        /// <summary>
        /// Returns the working object itself, so it reflects every change written so far, whether
        /// or not Save was pressed.
        /// </summary>
        public EditorSettings CurrentSetting
        {
            get
            {
                return m_curSetting;
            }
        }

        /// <summary>
        /// Starts a new, empty setting carrying only the given name.
        /// </summary>
        public EditorSettingsForm(QuadriModel model, string sSettingName)
        {
            InitializeComponent();
            // Check boxes are turned off on both TriCheckStateListView lists, so rows are only
            // selected, added, removed and ordered.
            listViewFeatureTypes.SetShowCheckBox( false );
            listViewAttributes.SetShowCheckBox( false );

			if (model == null)
                throw new ArgumentNullException("model");

            m_curModel = model;
            m_curSetting = new EditorSettings();
            m_curSetting.Name = sSettingName;
        }

        /// <summary>
        /// Edits an existing setting through a copy made by CopySetting; both arguments must be
        /// non-null.
        /// </summary>
        public EditorSettingsForm(QuadriModel model, EditorSettings editSetting)
        {
            InitializeComponent();
            listViewFeatureTypes.SetShowCheckBox( false );
            listViewAttributes.SetShowCheckBox( false );

			if (model == null)
                throw new ArgumentNullException("model");
            if (editSetting == null)
                throw new ArgumentNullException("editSetting");

            m_curModel = model;
            m_curSetting = new EditorSettings();
            CopySetting(ref m_curSetting, editSetting);

            // A non-empty TaskTagInfo makes the global option visible and unchecked; OnSave clears
            // TaskTagInfo when it is checked.
            if( !string.IsNullOrEmpty( m_curSetting.TaskTagInfo ) )
            {
                m_isGlobalSetting.Visible = true;
                m_isGlobalSetting.Checked = false;
            }
        }

        /// <summary>
        /// Copies the scalar fields, the link attribute ids and the feature settings from src into
        /// des, rebuilding des.FeatureSettingList in ascending Order; des must be non-null.
        /// </summary>
        public static void CopySetting(ref EditorSettings des, EditorSettings src)
        {
            des.DefaultFeatureInclude = src.DefaultFeatureInclude;
            des.IncludeLink = src.IncludeLink;
            des.Name = src.Name;
            des.TaskTagInfo = src.TaskTagInfo;
            des.IncludeLinkFrom = src.IncludeLinkFrom;
            des.IncludeLinkTo = src.IncludeLinkTo;
            des.IncludeLinkLength = src.IncludeLinkLength;
            des.IncludeLinkLane = src.IncludeLinkLane;
            des.IncludeLinkMea = src.IncludeLinkMea;
            des.IncludeLinkMeaDate = src.IncludeLinkMeaDate;
            des.IncludeLinkStartDate = src.IncludeLinkStartDate;
            des.IncludeLinkEndDate = src.IncludeLinkEndDate;

            // A null IncludeLinkAttrs is not copied, so des keeps whatever link attribute list it
            // already had.
            if (src.IncludeLinkAttrs != null)
                des.ReplaceLinkAttr(src.IncludeLinkAttrs.ToList());

            // Exchange sort of the entries by Value.Order: each pass i moves the smallest
            // remaining Order into slot i. Example: Orders 2, 0, 1 become 0, 2, 1 after i = 0 and
            // 0, 1, 2 after i = 1. Entries with equal Order may change their relative position.
            var sortedObj = src.FeatureSettingList.ToList();
            for (int i = 0; i < sortedObj.Count() - 1; i++)
            {
                for (int j = i + 1; j < sortedObj.Count(); j++)
                {
                    if (sortedObj[i].Value.Order > sortedObj[j].Value.Order)
                    {
                        var tmp = sortedObj[i];
                        sortedObj[i] = sortedObj[j];
                        sortedObj[j] = tmp;
                    }
                }
            }
            // The destination is cleared and refilled in sorted sequence, so its insertion order
            // follows the stored priority.
            des.FeatureSettingList.Clear();
            foreach(var obj in sortedObj)
            {
                // The same FeatureSettings objects are added, not copies, so des and src share
                // them and a change to one entry's attributes or Order is seen through both.
                des.FeatureSettingList.Add(obj.Key, obj.Value);
            }

        }

        /// <summary>
        /// Help key for IContextHelp, taken from the form's full type name.
        /// </summary>
        public string ContextHelpID
        {
            get { return typeof(EditorSettingsForm).FullName; }
        }

        // Load form
        private void LoadForm(object sender, EventArgs e)
        {
            // One ToolTip per button, each holding the localized text for that button.
            ToolTip tt1 = new ToolTip();
            tt1.SetToolTip(btAddFeatureType, Properties.Resources.AddFeatureType);

            ToolTip tt2 = new ToolTip();
            tt2.SetToolTip(btRemoveFeatureType, Properties.Resources.RemoveFeatureType);

            ToolTip tt3 = new ToolTip();
            tt3.SetToolTip(btAddAttributeType, Properties.Resources.AddAttributeType);

            ToolTip tt4 = new ToolTip();
            tt4.SetToolTip(btRemoveAttributeType, Properties.Resources.RemoveAttributeType);

            ToolTip tt5 = new ToolTip();
            tt5.SetToolTip(btMoveUpFeatureType, Properties.Resources.MoveUp);

            ToolTip tt6 = new ToolTip();
            tt6.SetToolTip(btMoveDownFeatureType, Properties.Resources.MoveDown);

            ToolTip tt7 = new ToolTip();
            tt7.SetToolTip(btMoveUpAttribute, Properties.Resources.MoveUp);

            ToolTip tt8 = new ToolTip();
            tt8.SetToolTip(btMoveDownAttribute, Properties.Resources.MoveDown);

            // The feature column header names the setting, or uses a generic header when there is
            // no setting.
            if (m_curSetting == null)
                listViewFeatureTypes.Columns.Add(Properties.Resources.SettingColWithoutName, 300, HorizontalAlignment.Left);
            else
                listViewFeatureTypes.Columns.Add(Properties.Resources.SettingCol + m_curSetting.Name, 300, HorizontalAlignment.Left);

            if (m_curSetting == null)
                return;

            // Rows follow the enumeration order of FeatureSettingList, which CopySetting builds
            // sorted by Order; keys absent from the project's feature types, or mapping to null,
            // get no row, and OnSave later rebuilds the list only from rows.
            foreach (var obj in m_curSetting.FeatureSettingList)
            {
                if (!m_curModel.Project.FeatureTypes.ContainsKey(obj.Key))
                    continue;
				var FeatureTypeItem = m_curModel.Project.FeatureTypes[obj.Key];
                if (FeatureTypeItem == null)
                    continue;
                // items dinh dang theo thư tự lưu trữ
                ListViewItem it = new ListViewItem(FeatureTypeItem.Name);
                // The Tag keeps the whole KeyValuePair, so later handlers recover both the feature
                // id and the shared FeatureSettings from the row.
                it.Tag = obj;
                listViewFeatureTypes.Items.Add(it);
            }
            // The link row is appended after the feature rows and is told apart by its int Tag.
            ListViewItem itLink = new ListViewItem("Link settings");
            itLink.Tag = m_nLinkSetting;
            listViewFeatureTypes.Items.Add(itLink);
        }

        // Update list attribute
        private void UpdateAttribute()
        {
            // Writes the right list back into m_curSetting for the row at m_nIndexSel; callers run
            // it before the list is cleared or rebuilt so the user's edits are kept. It does
            // nothing while no valid row was shown, and also when the right list is empty, so an
            // emptied list leaves the stored choice unchanged.
            if (!(m_nIndexSel >= 0 && m_nIndexSel < listViewFeatureTypes.Items.Count))
                return;
            if (listViewAttributes.Items.Count == 0)
                return;
            ListViewItem ItemAttr0 = listViewFeatureTypes.Items[m_nIndexSel];
            if (ItemAttr0.Tag == null)
                return;
            // Link row: every fixed link flag is reset and then set again for each string tag
            // still shown, so a field removed from the list turns off.
            if (ItemAttr0.Tag.GetType() == typeof(int))
            {
                m_curSetting.IncludeLinkFrom = false;
                m_curSetting.IncludeLinkTo = false;
                m_curSetting.IncludeLinkLength = false;
                m_curSetting.IncludeLinkLane = false;
                m_curSetting.IncludeLinkMea = false;
                m_curSetting.IncludeLinkMeaDate = false;
                m_curSetting.IncludeLinkStartDate = false;
                m_curSetting.IncludeLinkEndDate = false;
                // Link attribute ids are collected in display order, which becomes the stored
                // order.
                List<int> lstAttr = new List<int>();

                for (int i = 0; i < listViewAttributes.Items.Count; i++)
                {
                    ListViewItem ItemAttr = listViewAttributes.Items[i];
                    if (ItemAttr.Tag != null && ItemAttr.Tag.GetType() == typeof(string))
                    {
                        string sValue = ItemAttr.Tag.ToString();
                        if (sValue.CompareTo("From") == 0)
                            m_curSetting.IncludeLinkFrom = true;
                        if (sValue.CompareTo("To") == 0)
                            m_curSetting.IncludeLinkTo = true;
                        if (sValue.CompareTo("Length") == 0)
                            m_curSetting.IncludeLinkLength = true;
                        if (sValue.CompareTo("Lane") == 0)
                            m_curSetting.IncludeLinkLane = true;
                        if (sValue.CompareTo("Measure Method") == 0)
                            m_curSetting.IncludeLinkMea = true;
                        if (sValue.CompareTo("DateOfMeasurement") == 0)
                            m_curSetting.IncludeLinkMeaDate = true;
                        if (sValue.CompareTo("StartDate") == 0)
                            m_curSetting.IncludeLinkStartDate = true;
                        if (sValue.CompareTo("EndDate") == 0)
                            m_curSetting.IncludeLinkEndDate = true;
                    }
                    else if (ItemAttr.Tag != null && ItemAttr.Tag.GetType() == typeof(int))
                    {
                        lstAttr.Add((int)ItemAttr.Tag);
                    }
                }
                // An empty id list is stored as null, which LoadLinkSequenceByOrder treats as
                // showing every reference link attribute.
                if (lstAttr.Count > 0)
                    m_curSetting.ReplaceLinkAttr(lstAttr);
                else
                    m_curSetting.ReplaceLinkAttr(null);
            }
            else
            {
                // Feature row: the FeatureSettings object is shared with m_curSetting, so changes
                // here reach the setting directly.
                var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemAttr0.Tag;
                if (obj.Value == null)
                    return;
                // Keeps one feature type's attributes from being written into another's settings
                // when the shown list and the row at m_nIndexSel do not match.
                if (obj.Key != m_nFeatureIdSel)
                    return;
                var curSetting = obj.Value;
                // Each shown attribute is stored with its row position as priority. Example: rows
                // A (Id 7) then B (Id 3) give {7: 0, 3: 1}.
                curSetting.IncludedAttributeTypes.Clear();
                for (int i = 0; i < listViewAttributes.Items.Count; i++)
                {
                    ListViewItem ItemAttr = listViewAttributes.Items[i];
                    QuadriAttributeType attr = ItemAttr.Tag as QuadriAttributeType;
                    if (attr != null)
                    {
                        // A repeated Id keeps the position of its last row.
                        if (curSetting.IncludedAttributeTypes.ContainsKey(attr.Id))
                        {
                            curSetting.IncludedAttributeTypes[attr.Id] = i;
                        }
                        else
                            curSetting.IncludedAttributeTypes.Add(attr.Id, i);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds FeatureSettingList from the left list, giving each feature row Order 0, 1, 2
        /// and so on by position. Walking stops at the first row with a null or int Tag, so only
        /// the rows above the link row are written.
        /// </summary>
        private void UpdateFeatureTypeOrder()
        {
            m_curSetting.FeatureSettingList.Clear();
            int nPriority = 0;
            foreach (ListViewItem Item in listViewFeatureTypes.Items)
            {
                if (Item.Tag == null || Item.Tag.GetType() == typeof(int))
                    return;

                var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)Item.Tag;

                obj.Value.Order = nPriority;

                m_curSetting.FeatureSettingList.Add(obj.Key, obj.Value);
                nPriority++;
            }
        }

        // Find the key that holds the given value in the dictionary
        private int FindKeyByValueOfDic(int nValue, Dictionary<int, int> dic)
        {
            // Linear scan returning the key of the first entry whose value equals nValue, or -1
            // when none does; OnSelChangeFeature uses it to turn a priority back into an attribute
            // type id.
            foreach (var one in dic)
            {
                if (one.Value == nValue)
                    return one.Key;
            }
            return -1;
        }

        // Copy list attribute into format can displayed on listview
        private void LoadLinkSequenceByOrder()
        {
            // Rebuilds the right list for the link row from m_curSetting; the single column is
            // added on first use and retitled afterwards.
            listViewAttributes.Items.Clear();
            if (listViewAttributes.Columns.Count == 0)
                listViewAttributes.Columns.Add(Properties.Resources.LinkSetting, 300, HorizontalAlignment.Left);
            else
            {
                listViewAttributes.Columns[0].Text = Properties.Resources.LinkSetting; 
            }

            // Fixed link fields always appear in this fixed sequence, each tagged with the string
            // that UpdateAttribute and OnAddAttribute match on; their positions are not stored.
            if (m_curSetting.IncludeLinkFrom)
            {
                ListViewItem it = new ListViewItem(Properties.Resources.Link_From_Header);
                it.Tag = "From";
                listViewAttributes.Items.Add(it);
            }
            if (m_curSetting.IncludeLinkTo)
            {
                ListViewItem it = new ListViewItem(Properties.Resources.Link_To_Header);
                it.Tag = "To";
                listViewAttributes.Items.Add(it);
            }
            if (m_curSetting.IncludeLinkLength)
            {
                ListViewItem it = new ListViewItem(Properties.Resources.Length);
                it.Tag = "Length";
                listViewAttributes.Items.Add(it);
            }
            if (m_curSetting.IncludeLinkLane)
            {
                ListViewItem it = new ListViewItem(Properties.Resources.Link_Lane_Header);
                it.Tag = "Lane";
                listViewAttributes.Items.Add(it);
            }
            if (m_curSetting.IncludeLinkMea)
            {
                ListViewItem it = new ListViewItem(Properties.Resources.Link_MeasureMethod_Header);
                it.Tag = "Measure Method";
                listViewAttributes.Items.Add(it);
            }
            if (m_curSetting.IncludeLinkMeaDate)
            {
                ListViewItem it = new ListViewItem(Properties.Resources.Link_MeasureDate_Header);
                it.Tag = "DateOfMeasurement";
                listViewAttributes.Items.Add(it);
            }
            if( m_curSetting.IncludeLinkStartDate )
            {
                ListViewItem it = new ListViewItem( Properties.Resources.StartDate );
                it.Tag = "StartDate";
                listViewAttributes.Items.Add( it );
            }
            if( m_curSetting.IncludeLinkEndDate )
            {
                ListViewItem it = new ListViewItem( Properties.Resources.EndDate );
                it.Tag = "EndDate";
                listViewAttributes.Items.Add( it );
            }

            // Stored link attribute ids are listed in stored order, each labeled with its name
            // from the reference set; with several matches the last one wins, and an id with no
            // name shows as its number.
            if ( m_curSetting.IncludeLinkAttrs != null)
            {
                List<KeyValuePair<int, string>> lstAttrValue = UtilFunc.GetRefLinkPartAttributeTypeSet(m_curModel);
                if (lstAttrValue != null)
                {
                    for (int j = 0; j < m_curSetting.IncludeLinkAttrs.Count; j++)
                    {
                        int nValueOfAttr = m_curSetting.IncludeLinkAttrs.ElementAt(j);
                        string sDisplay = "";
                        foreach (var one in lstAttrValue)
                        {
                            if (one.Key == nValueOfAttr)
                                sDisplay = one.Value;
                        }
                        if (sDisplay.Length == 0)
                            sDisplay = nValueOfAttr.ToString();
                        ListViewItem it = new ListViewItem(sDisplay);
                        it.Tag = nValueOfAttr;
                        listViewAttributes.Items.Add(it);
                    }
                }
            }
            else
            {
                // With no stored id list, every attribute of the reference link set is shown, in
                // the order the set returns.
                List<KeyValuePair<int, string>> lstAttrValue = UtilFunc.GetRefLinkPartAttributeTypeSet(m_curModel);
                if (lstAttrValue != null)
                {
                    for (int j = 0; j < lstAttrValue.Count; j++)
                    {
                        int nValueOfAttr = lstAttrValue[j].Key;
                        string sDisplay = lstAttrValue[j].Value;
                        // An empty name falls back to the id's text.
                        if (sDisplay.Length == 0)
                            sDisplay = nValueOfAttr.ToString();

                        ListViewItem it = new ListViewItem(sDisplay);
                        it.Tag = nValueOfAttr;
                        listViewAttributes.Items.Add(it);
                    }
                }
            }
        }

        // On select change feature type
        private void OnSelChangeFeature(object sender, EventArgs e)
        {
            // Update select    

            UpdateAttribute();

            // Xoa content ben phai
            listViewAttributes.Items.Clear();
            // By this point UpdateAttribute has saved the previously shown list while m_nIndexSel
            // still pointed at its row, and only then was the list cleared; reversing the two
            // would lose the user's edits. The event also fires when the selection is cleared,
            // which ends here with an empty right list.
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            ListViewItem ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;

            // Link row: the list is rebuilt from m_curSetting, and the attribute move buttons and
            // the feature remove button are disabled, so the link fields cannot be reordered and
            // the row cannot be removed.
            if (ItemFeature.Tag.GetType() == typeof(int))// Link's setting
            {

                LoadLinkSequenceByOrder();
                listViewAttributes.Invalidate();
                m_nIndexSel = ItemFeature.Index;
                btMoveDownAttribute.Enabled = false;
                btMoveUpAttribute.Enabled = false;
                btRemoveFeatureType.Enabled = false;
            }
            else
            {
                // Feature row: the buttons are enabled again and the FeatureSettings is read from
                // the Tag.
                btMoveDownAttribute.Enabled = true;
                btMoveUpAttribute.Enabled = true;
                btRemoveFeatureType.Enabled = true;
                var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemFeature.Tag;
                if (obj.Value == null)
                    return;
                // The feature type is looked up by key; when found, its name titles the column and
                // the selection state is recorded for the next UpdateAttribute.
                var FeatureTypeItem = m_curModel.Project.FeatureTypes[obj.Key];
                if (FeatureTypeItem != null)
                {
                    if (listViewAttributes.Columns.Count == 0)
                        listViewAttributes.Columns.Add(Properties.Resources.AttributeOfFType + FeatureTypeItem.Name, 300, HorizontalAlignment.Left);
                    else
                    {
                        listViewAttributes.Columns[0].Text = Properties.Resources.AttributeOfFType + FeatureTypeItem.Name; 
                    }
                    m_nFeatureIdSel = FeatureTypeItem.FeatureTypeId;
                    m_nIndexSel = ItemFeature.Index;
                }

                // With DefaultAttributeInclude set, every attribute type that passes
                // IsAtypeIncludedByValueType is shown in the feature type's own order; the move,
                // add and remove handlers clear the flag, after which the stored priorities
                // decide.
                if (obj.Value.DefaultAttributeInclude)
                {
                    int nMaxAttrCount = FeatureTypeItem.AttributeTypes.Count;
                    for (int i = 0; i < nMaxAttrCount; i++)
                    {
                        QuadriAttributeType attr = FeatureTypeItem.AttributeTypes[i];
                        
                        if (!EditorSettings.IsAtypeIncludedByValueType(attr))
                            continue;

                        ListViewItem it = new ListViewItem(attr.Name);
                        it.Tag = attr;
                        listViewAttributes.Items.Add(it);
                    }
                }
                else
                {
                    // Priorities are sorted ascending and each is mapped back to its attribute id.
                    // Example: {7: 1, 3: 0} sorts to 0, 1 and shows Id 3 then Id 7. As written by
                    // UpdateAttribute the priorities are distinct row positions; ids not found in
                    // the feature type are skipped.
                    var LstKeyPriority = obj.Value.IncludedAttributeTypes.Values.ToList();
                    LstKeyPriority.Sort();
                    foreach (int nValuePriority in LstKeyPriority)
                    {
                        int nKeyAttrType = FindKeyByValueOfDic(nValuePriority, obj.Value.IncludedAttributeTypes);
                        if (nKeyAttrType < 0)
                            continue;
                        QuadriAttributeType attr = FeatureTypeItem.AttributeTypes.Find(nKeyAttrType);
                        if (attr == null)
                            continue;
                        ListViewItem it = new ListViewItem(attr.Name);
                        it.Tag = attr;
                        listViewAttributes.Items.Add(it);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected attribute one row up. DefaultAttributeInclude is cleared first, even
        /// when nothing moves, so the next display uses the priorities UpdateAttribute writes from
        /// the new row order. OnSelChangeFeature disables this button while the link row is
        /// selected.
        /// </summary>
        private void OnMoveAttributeUp(object sender, EventArgs e)
        {
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;

            var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemFeature.Tag;
            if (obj.Value == null)
                return;
            obj.Value.DefaultAttributeInclude = false;
            if (listViewAttributes.SelectedItems.Count == 0)
                return;
            var ItemAttr = listViewAttributes.SelectedItems[0];
            if (ItemAttr.Tag == null)
                return;
            int itemIndex = ItemAttr.Index;
            if (ItemAttr.Index == 0)
                return;
            // A row already in the list cannot be inserted at a second index, so both rows are
            // cloned and the clones written into each other's slots; the selection then follows
            // the moved row. Example: selected row 2 swaps with row 1, and row 1 becomes selected.
            var prevItem = (ListViewItem)listViewAttributes.Items[itemIndex - 1].Clone();
            var curItem = (ListViewItem)listViewAttributes.Items[itemIndex].Clone();
            listViewAttributes.Items[itemIndex - 1] = curItem;
            listViewAttributes.Items[itemIndex] = prevItem;
            listViewAttributes.SelectedIndices.Remove(itemIndex);
            listViewAttributes.SelectedIndices.Add(itemIndex - 1);
            listViewAttributes.Focus();
        }

        /// <summary>
        /// Same swap as OnMoveAttributeUp, toward the bottom, with the same clearing of
        /// DefaultAttributeInclude.
        /// </summary>
        private void OnMoveAttributeDown(object sender, EventArgs e)
        {
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;

            var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemFeature.Tag;
            if (obj.Value == null)
                return;
            obj.Value.DefaultAttributeInclude = false;
            if (listViewAttributes.SelectedItems.Count == 0)
                return;
            var ItemAttr = listViewAttributes.SelectedItems[0];
            if (ItemAttr.Tag == null)
                return;
            int itemIndex = ItemAttr.Index;
            // For 4 rows the indexes are 0 to 3, so only rows 0 to 2 can move down.
            if (ItemAttr.Index >= listViewAttributes.Items.Count - 1)
                return;
            ListViewItem nextItem = (ListViewItem)listViewAttributes.Items[itemIndex + 1].Clone();
            ListViewItem curItem = (ListViewItem)listViewAttributes.Items[itemIndex].Clone();
            listViewAttributes.Items[itemIndex + 1] = curItem;
            listViewAttributes.Items[itemIndex] = nextItem;
            listViewAttributes.SelectedIndices.Remove(itemIndex);
            listViewAttributes.SelectedIndices.Add(itemIndex + 1);
            listViewAttributes.Focus();
        }

        /// <summary>
        /// Moves the selected left row up by the same clone-and-swap; only the display changes
        /// here, and UpdateFeatureTypeOrder or OnSave turns the row order into Order values.
        /// </summary>
        private void OnMoveFeatureTypeUp(object sender, EventArgs e)
        {
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;

            int itemIndex = ItemFeature.Index;
            if (ItemFeature.Index == 0)
                return;
            ListViewItem prevItem = (ListViewItem)listViewFeatureTypes.Items[itemIndex - 1].Clone();
            ListViewItem curItem = (ListViewItem)listViewFeatureTypes.Items[itemIndex].Clone();
            listViewFeatureTypes.Items[itemIndex - 1] = curItem;
            listViewFeatureTypes.Items[itemIndex] = prevItem;
            listViewFeatureTypes.SelectedIndices.Remove(itemIndex);
            listViewFeatureTypes.SelectedIndices.Add(itemIndex - 1);
            listViewFeatureTypes.Focus();
        }

        /// <summary>
        /// Moves the selected left row down by the same clone-and-swap, leaving FeatureSettingList
        /// untouched until it is rebuilt from the rows.
        /// </summary>
        private void OnMoveFeatureTypeDown(object sender, EventArgs e)
        {
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;

            int itemIndex = ItemFeature.Index;
            if (ItemFeature.Index >= listViewFeatureTypes.Items.Count - 1)
                return;
            ListViewItem nextItem = (ListViewItem)listViewFeatureTypes.Items[itemIndex + 1].Clone();
            ListViewItem curItem = (ListViewItem)listViewFeatureTypes.Items[itemIndex].Clone();
            listViewFeatureTypes.Items[itemIndex + 1] = curItem;
            listViewFeatureTypes.Items[itemIndex] = nextItem;
            listViewFeatureTypes.SelectedIndices.Remove(itemIndex);
            listViewFeatureTypes.SelectedIndices.Add(itemIndex + 1);
            listViewFeatureTypes.Focus();
        }

        /** Click to add a new FeatureType */
        private void OnAddFeatureType(object sender, EventArgs e)
        {
            // Pending attribute edits and the current row order are written into m_curSetting
            // first, because the left list is rebuilt from the setting below.
            UpdateAttribute();
            UpdateFeatureTypeOrder();

            // The feature query dialog works on a copy: its selection is built from the copy and
            // loaded back into it after the dialog closes, whatever the dialog result.
            EditorSettings SelectEditorSetting = new EditorSettings();
            CopySetting(ref SelectEditorSetting, m_curSetting);

            FeatureQueryForm FeatForm = new FeatureQueryForm();
            FeatureQuerySetupArgs setupArgs = new FeatureQuerySetupArgs(null, null, false, false, null);
            var param = SelectEditorSetting.CreateSelection(false);
            FeatForm.Initialize(m_curModel, param, setupArgs);
            FeatForm.StartPosition = FormStartPosition.CenterParent;
            FeatForm.ShowDialog(ApplicationBase.Instance.UI.MainForm);
            SelectEditorSetting.Load(param); // Lưu trữ trạng thái mới vào

            // Xóa featuretype hiện có không còn được chọn
            for (int i = m_curSetting.FeatureSettingList.Count - 1; i >= 0; i--)
            {
                // Entries no longer selected are removed; the loop runs from the end so a removal
                // does not shift the entries still to visit.
                var setting = m_curSetting.FeatureSettingList.ElementAt(i);
                if (!SelectEditorSetting.FeatureSettingList.ContainsKey(setting.Key))
                {
                    m_curSetting.FeatureSettingList.Remove(setting.Key);
                }
            }

            // Thêm mới featuretype mới được chọn vào
            foreach(var feature in SelectEditorSetting.FeatureSettingList)
            {
                // Only new feature ids are added, at the end; existing entries keep their own
                // FeatureSettings, so their attribute choices survive the dialog.
                if(!m_curSetting.FeatureSettingList.ContainsKey(feature.Key))
                {
                    EditorSettings.FeatureSettings setting = new EditorSettings.FeatureSettings();
                    m_curSetting.FeatureSettingList.Add(feature.Key, feature.Value);
                }
            }

            // Cập nhật lại UI quản lý featuretype
            // items dinh dang theo thư tự lưu trữ

            listViewFeatureTypes.Items.Clear();
            // The left list is rebuilt from the setting by the same rules as LoadForm, with the
            // link row last.
            foreach (var obj in m_curSetting.FeatureSettingList)
            {
                if (!m_curModel.Project.FeatureTypes.ContainsKey(obj.Key))
                    continue;
                var FeatureTypeItem = m_curModel.Project.FeatureTypes[obj.Key];
                if (FeatureTypeItem == null)
                    continue;

                ListViewItem it = new ListViewItem(FeatureTypeItem.Name);
                it.Tag = obj;
                listViewFeatureTypes.Items.Add(it);
            }
            ListViewItem itLink = new ListViewItem("Link settings");
            itLink.Tag = m_nLinkSetting;
            listViewFeatureTypes.Items.Add(itLink);
        }

        // Remove one feature setting
        private void OnRemoveFeatureType(object sender, EventArgs e)
        {
            // Removes the selected feature row and its entry in FeatureSettingList at once; the
            // link row is refused.
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature == null)
                return;
            if (ItemFeature.Tag.GetType() == typeof(int))// Ko remove link's setting
                return;

            var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemFeature.Tag;
            m_curSetting.FeatureSettingList.Remove(obj.Key);
            int index = ItemFeature.Index;
            listViewFeatureTypes.Items.RemoveAt(index);
            // The selection moves to the row that took the removed one's place, or else to the new
            // last row. Example: with rows 0 to 2, removing row 2 leaves 2 rows, so row 1 is
            // selected; with no rows left the right list is cleared and its header loses the
            // feature name.
            if (index < listViewFeatureTypes.Items.Count)
            {
                listViewFeatureTypes.SelectedIndices.Add(index);
                listViewFeatureTypes.Focus();
            }
            else
            {
                index--;
                if (index < listViewFeatureTypes.Items.Count && index >= 0)
                {
                    listViewFeatureTypes.SelectedIndices.Add(index);
                    listViewFeatureTypes.Focus();
                }
                else
                {
                    listViewAttributes.Items.Clear();
                    if (listViewAttributes.Columns.Count > 0)
                        listViewAttributes.Columns[0].Text = Properties.Resources.AttributeOfFType; 
                }
            }
        }

        /**
         * Lấy ra list attribute of link chưa được ref đến
         */
        private List<KeyValuePair<int, string>> GetListLinkNotSelect()
        {
            // Returns the reference link attributes whose ids are not yet shown in the right list,
            // or null unless the link row is selected. Shown ids come from int tags; string tags
            // for fixed fields are skipped.
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return null;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return null;
            if (ItemFeature.Tag.GetType() != typeof(int))
                return null;
            List<KeyValuePair<int, string>> lstAttrValue = UtilFunc.GetRefLinkPartAttributeTypeSet(m_curModel);
            List<KeyValuePair<int, string>> res = new List<KeyValuePair<int, string>>();
            List<int> lstAttr = new List<int>();
            for (int i = 0; i < listViewAttributes.Items.Count; i++)
            {
                if (listViewAttributes.Items[i].Tag == null || listViewAttributes.Items[i].Tag.GetType() == typeof(string))
                    continue;
                int nValue = (int)listViewAttributes.Items[i].Tag;
                lstAttr.Add(nValue);
            }

            // When the reference set is null the result is an empty list rather than null.
            if (lstAttrValue != null)
            {
                foreach (var one in lstAttrValue)
                {
                    if (!lstAttr.Contains(one.Key))
                    {
                        // day la link thiet lap
                        KeyValuePair<int, string> attrTmp = new KeyValuePair<int, string>(one.Key, one.Value);
                        res.Add(attrTmp);
                    }

                }
            }
            return res;
        }

        // Add one new attribute setting
        private void OnAddAttribute(object sender, EventArgs e)
        {
            // Adds attributes to the selected row through SelectAttributeTypesForm; the link and
            // feature cases differ in where the result goes.
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;
            if (ItemFeature.Tag.GetType() == typeof(int))// Add link's setting
            {
                // The shown list is saved first, because after the dialog LoadLinkSequenceByOrder
                // rebuilds the list from m_curSetting.
                UpdateAttribute();
                List<KeyValuePair<int, string>> lstAttrValue = GetListLinkNotSelect();
                SelectAttributeTypesForm formAttr = new SelectAttributeTypesForm(m_curSetting, lstAttrValue);
                if (formAttr.ShowDialog(this) == DialogResult.OK)
                {
                    // Each chosen fixed field only turns its flag on; fields already on stay on.
                    for (int j = 0; j < formAttr.ListFixedLinkValue.Count; j++)
                    {
                        string attrName = formAttr.ListFixedLinkValue[j];
                        if (attrName.CompareTo("From") == 0)
                            m_curSetting.IncludeLinkFrom = true;
                        if (attrName.CompareTo("To") == 0)
                            m_curSetting.IncludeLinkTo = true;
                        if (attrName.CompareTo("Length") == 0)
                            m_curSetting.IncludeLinkLength = true;
                        if (attrName.CompareTo("Lane") == 0)
                            m_curSetting.IncludeLinkLane = true;
                        if (attrName.CompareTo("Measure Method") == 0)
                            m_curSetting.IncludeLinkMea = true;
                        if (attrName.CompareTo("DateOfMeasurement") == 0)
                            m_curSetting.IncludeLinkMeaDate = true;
                        if (attrName.CompareTo("StartDate") == 0)
                            m_curSetting.IncludeLinkStartDate = true;
                        if (attrName.CompareTo("EndDate") == 0)
                            m_curSetting.IncludeLinkEndDate = true;
                    }
                    // New link attribute ids are appended after the stored ones, so they appear at
                    // the bottom; an empty result is stored as null, as in UpdateAttribute.
                    List<int> lstRes = new List<int>();
                    if( m_curSetting.IncludeLinkAttrs != null)
                        lstRes = m_curSetting.IncludeLinkAttrs.ToList();;
                    if (formAttr.ListLinkSelected.Count > 0)
                    {
                        for (int j = 0; j < formAttr.ListLinkSelected.Count; j++)
                        {
                            lstRes.Add(formAttr.ListLinkSelected[j].Key);
                        }
                    }
                    if (lstRes.Count > 0)
                        m_curSetting.ReplaceLinkAttr(lstRes);
                    else
                        m_curSetting.ReplaceLinkAttr(null);
                    LoadLinkSequenceByOrder();
                }
            }
            else
            {
                var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemFeature.Tag;
                if (obj.Value == null)
                    return;
                var FeatureTypeItem = m_curModel.Project.FeatureTypes[obj.Key];
                if (FeatureTypeItem == null)
                {
                    MessageBox.Show(Properties.Resources.UnknowError, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                // DefaultAttributeInclude is cleared before the dialog, so even a cancelled dialog
                // switches the feature to its stored priorities.
                obj.Value.DefaultAttributeInclude = false;
                List<int> lstRes = new List<int>();
                // Ids already shown are gathered so the dialog offers only the rest; a row without
                // a Tag ends the handler.
                for (int i=0;i < listViewAttributes.Items.Count; i++)
                {
                    var curListItem = listViewAttributes.Items[i];
                    if (curListItem.Tag == null)
                        return;
                    var attrTag = curListItem.Tag as QuadriAttributeType;
                    lstRes.Add(attrTag.Id);
                }

                List<QuadriAttributeType> lstAttr = new List<QuadriAttributeType>();
                int nMaxAttrCount = FeatureTypeItem.AttributeTypes.Count;
                // Offered attributes are those not yet shown that pass IsAtypeIncludedByValueType,
                // in the feature type's order.
                for (int i = 0; i < nMaxAttrCount; i++)
                {
                    QuadriAttributeType attr = FeatureTypeItem.AttributeTypes[i];
                    
                    if (lstRes.Contains(attr.Id))
                        continue;
                    // Ko lay attribute trùng với các attribute trong list attribute đã add
                    if (!EditorSettings.IsAtypeIncludedByValueType(attr))
                        continue;
                    lstAttr.Add(attr);
                }

                if (lstAttr.Count == 0)
                {
                    MessageBox.Show("All attributes of this feature type have added", "Information", MessageBoxButtons.OK);
                    return;
                }
                SelectAttributeTypesForm formAttr = new SelectAttributeTypesForm( lstAttr, false );
                // Chosen attributes are appended as rows only; they reach the setting when
                // UpdateAttribute next runs, on a selection change, on adding feature types or on
                // save.
                if (formAttr.ShowDialog(this) == DialogResult.OK)
                {
                    for (int i = 0; i < formAttr.ListAttributeTypesSelected.Count; i++)
                    {
                        ListViewItem it = new ListViewItem(formAttr.ListAttributeTypesSelected[i].Name);
                        it.Tag = formAttr.ListAttributeTypesSelected[i];
                        listViewAttributes.Items.Add(it);
                    }
                }
            }

        }

        /// <summary>
        /// Removes the selected attribute row, but never the last remaining one, so the list keeps
        /// at least one row.
        /// </summary>
        private void OnRemoveAttribute(object sender, EventArgs e)
        {
            if (listViewAttributes.Items.Count <= 1)// 1 featuretype co ít nhất 1 attribute
                return;
            if (listViewAttributes.SelectedItems.Count == 0)
                return;
            if (listViewFeatureTypes.SelectedItems.Count == 0)
                return;
            var ItemFeature = listViewFeatureTypes.SelectedItems[0];
            if (ItemFeature.Tag == null)
                return;

            // For the link row only the row goes; UpdateAttribute later turns the removed fixed
            // field off or drops the removed id, and no new row is selected.
            if (ItemFeature.Tag.GetType() == typeof(int))// Remove link's attribute
            {
                var ItemAttr = listViewAttributes.SelectedItems[0];
                if (ItemAttr == null)
                    return;
                int index = ItemAttr.Index;
                listViewAttributes.Items.RemoveAt(index);
            }
            else
            {
                var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)ItemFeature.Tag;
                if (obj.Value == null)
                    return;
                // For a feature row the flag is cleared so the shortened list is used, and the
                // selection moves to the next row or the new last row, as in OnRemoveFeatureType.
                obj.Value.DefaultAttributeInclude = false;
                var ItemAttr = listViewAttributes.SelectedItems[0];
                if (ItemAttr == null)
                    return;
                int index = ItemAttr.Index;
                listViewAttributes.Items.RemoveAt(index);
                if (index < listViewAttributes.Items.Count)
                {
                    listViewAttributes.SelectedIndices.Add(index);
                    listViewAttributes.Focus();
                }
                else
                {
                    index--;
                    if (index < listViewAttributes.Items.Count && index >= 0)
                    {
                        listViewAttributes.SelectedIndices.Add(index);
                        listViewAttributes.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Saves and closes; an empty left list is refused with an error and the dialog stays open.
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            if (listViewFeatureTypes.Items.Count == 0)
            {
                MessageBox.Show(Properties.Resources.SaveEmptySettingError, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            

            // The shown attributes are saved, then FeatureSettingList is rebuilt from the rows
            // with Order 0, 1, 2 and so on by position; unlike UpdateFeatureTypeOrder this skips
            // the link row and carries on. Example: rows F1, Link, F2 give F1 Order 0 and F2 Order
            // 1.
            UpdateAttribute();
            m_curSetting.FeatureSettingList.Clear();
            int nPriority = 0;
            foreach (ListViewItem Item in listViewFeatureTypes.Items)
            {
                if (Item.Tag == null)
                    return;
                if (Item.Tag.GetType() == typeof(int))// Skip link's setting
                    continue;

                var obj = (KeyValuePair<int, EditorSettings.FeatureSettings>)Item.Tag;

                obj.Value.Order = nPriority;

                m_curSetting.FeatureSettingList.Add(obj.Key, obj.Value);
                nPriority++;
            }

            // A checked global option clears TaskTagInfo before the dialog closes.
            if ( m_isGlobalSetting.Checked )
            {
                m_curSetting.TaskTagInfo = string.Empty;
            }

            // The caller reads CurrentSetting when the result is OK.
            Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only closes with Cancel; m_curSetting is not reset, so CurrentSetting still holds any
        /// edits already written.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Double-clicking a feature row removes it, exactly as the remove button does.
        /// </summary>
        private void OnDoubleClickListViewFeatureType(object sender, EventArgs e)
        {
            OnRemoveFeatureType(null, null);
        }

        /// <summary>
        /// Double-clicking an attribute row removes it, with the same checks as the remove button.
        /// </summary>
        private void OnDoubleClickListViewAttributeType(object sender, EventArgs e)
        {
            OnRemoveAttribute(null, null);
        }
    }
}
