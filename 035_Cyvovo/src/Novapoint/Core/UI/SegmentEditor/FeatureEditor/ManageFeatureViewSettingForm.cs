/*
 * Lists the feature editor settings that fit the active model's feature catalogue standard and the
 * active tool tag, and lets the user create, rename, edit and remove them. Settings come from
 * FeatureEditorSettingManager.Ins, and each list item carries its settings object in Tag; an item
 * with no Tag is a new entry still being named. Creating works through label editing: the New
 * button adds an untagged item and starts an edit, and OnAfterLabelEdit then runs the group
 * selection and settings dialogs before registering the setting. Creating, editing and removing
 * all end with a call to the manager's Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public partial class ManageFeatureViewSettingForm : Form
    {
        /// <summary>
        /// Background that marks the item the manager reports as current.
        /// </summary>
        static readonly Color CurrentItemBkColor = Color.LightGreen;

        public ManageFeatureViewSettingForm()
        {
            InitializeComponent();

            // The list is filled before the form is shown; with no active model it stays empty.
            LoadSettings();
        }

        void LoadSettings()
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            if (model == null)
                return;

            QuadriModel.Info mInfo = model.Information;

            m_lstSettings.SuspendLayout();
            m_lstSettings.Items.Clear();

            foreach (var KVP in FeatureEditorSettingManager.Ins.Settings)
            {
                // A setting bound to a standard is hidden unless that standard equals the model's;
                // an empty ModelInfoStandard shows it for any standard.
                if (!string.IsNullOrEmpty(KVP.Value.ModelInfoStandard) && !string.Equals(KVP.Value.ModelInfoStandard, mInfo.FeatureCatalogueStandard))
                    continue;

                // The same rule for the tool tag: an empty TaskTagInfo matches any active tool.
                if (!string.IsNullOrEmpty(KVP.Value.TaskTagInfo) && !string.Equals(KVP.Value.TaskTagInfo, NetworkToolIntegrator.Ins.FindActiveToolTag()))
                    continue;

                // The dictionary key is the shown text, and Tag holds the settings object, which
                // later handlers use to tell existing entries from new ones.
                ListViewItem item = m_lstSettings.Items.Add(KVP.Key);
                item.Tag = KVP.Value;

                // HideSelection is off, so the current setting stays visibly selected as well as
                // highlighted.
                if (FeatureEditorSettingManager.Ins.IsCurrent(KVP.Value))
                {
                    item.Selected = true;
                    item.BackColor = CurrentItemBkColor;
                }
            }

            m_lstSettings.ResumeLayout();
        }


        private void m_btnNew_Click(object sender, EventArgs e)
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            if (model == null)
                return;

            // The item has no Tag, so when its label edit ends OnAfterLabelEdit treats it as a
            // setting to create.
            ListViewItem newItem = m_lstSettings.Items.Add("New settings");
            newItem.BeginEdit();
        }

        void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A null label (edit cancelled) or a blank one cancels the edit, and an untagged item
            // with text, such as a fresh "New settings" entry, is dropped from the list.
            if(string.IsNullOrWhiteSpace(e.Label))
            {
                e.CancelEdit = true;

                if (m_lstSettings.Items[e.Item].Text.Length > 0)
                {
                    ListViewItem item = m_lstSettings.Items[e.Item];
                    if (item.Tag == null)
                    {
                        m_lstSettings.Items.RemoveAt(e.Item);
                        return;
                    }
                }                    
            }

            ListViewItem listItem = m_lstSettings.Items[e.Item];
            FeatureEditorSettings setting = listItem.Tag as FeatureEditorSettings;
            if (setting == null)
            {
                // let's try to create a new setting

                // check for setting's name duplication
                if (FeatureEditorSettingManager.Ins.Settings.ContainsKey(e.Label))
                {
                    e.CancelEdit = true;

                    m_lstSettings.Items.RemoveAt(e.Item);
                    return;
                }

                QuadriModel model = Binder.Current?.ActiveModel;
                if (model == null)
                    return;

                List<QuadriAttributeTypeGroup> attrTypeGrpSource = new List<QuadriAttributeTypeGroup>();
                foreach (var attrTypeGroup in model.Project.AttributeTypeGroups)
                    attrTypeGrpSource.Add(attrTypeGroup);

                SelectAttributeTypeGroupsForm selectForm = new SelectAttributeTypeGroupsForm(attrTypeGrpSource);
                selectForm.StartPosition = FormStartPosition.CenterParent;
                if (selectForm.ShowDialog(ApplicationBase.Instance.UI.MainForm) == DialogResult.OK)
                {
                    FeatureEditorSettings newSetting = new FeatureEditorSettings();
                    newSetting.Name = e.Label;
                    newSetting.TaskTagInfo = NetworkToolIntegrator.Ins.FindActiveToolTag();

                    // Each chosen group gets its position as Order, keyed by group ID; picking
                    // three groups gives orders 0, 1 and 2.
                    int seq = 0;
                    foreach (QuadriAttributeTypeGroup attrTypeGrp in selectForm.ListAttributeTypeGroupsSelected)
                    {
                        AttributeGroupSettings attrGroupSetting = new AttributeGroupSettings();
                        attrGroupSetting.Order = seq;
                        attrGroupSetting.GroupId = attrTypeGrp.ID;

                        newSetting.IncludedAttributeTypeGroups.Add(attrTypeGrp.ID, attrGroupSetting);
                        // increase order
                        seq++;
                    }

                    FeatureEditorSettingsForm editForm = new FeatureEditorSettingsForm(model, newSetting);
                    editForm.StartPosition = FormStartPosition.CenterParent;
                    if (editForm.ShowDialog(this) == DialogResult.OK)
                    {
                        // The manager creates the registered setting with the model's standard and
                        // the active tool tag, and the edited values are copied into it;
                        // newSetting only served as the dialog's draft.
                        setting = FeatureEditorSettingManager.Ins.AddNewSetting(e.Label, false, model.Information.FeatureCatalogueStandard, NetworkToolIntegrator.Ins.FindActiveToolTag());
                        FeatureEditorSettingsForm.CopySetting(ref setting, editForm.CurrentSetting);

                        FeatureEditorSettingManager.Ins.Save();

                        // Setting Tag turns the item into an existing entry, so later label edits
                        // rename it instead of creating another.
                        listItem.Tag = setting;
                    }
                    else
                    {
                        // Cancelling the settings dialog removes the item, so no entry without a
                        // setting stays in the list.
                        e.CancelEdit = true;

                        m_lstSettings.Items.RemoveAt(e.Item);
                    }

                }
                else
                {
                    // Cancelling the group selection removes the item the same way.
                    e.CancelEdit = true;

                    m_lstSettings.Items.RemoveAt(e.Item);
                }
            }
            else
            {
                // For an existing setting the new label is kept only if the manager accepts the
                // rename.
                e.CancelEdit = (!FeatureEditorSettingManager.Ins.ChangeName(setting, e.Label));
            }
        }

        private void m_btnEdit_Click(object sender, EventArgs e)
        {
            // Edit acts only when exactly one item is selected.
            if (m_lstSettings.SelectedItems.Count != 1)
                return;

            QuadriModel model = Binder.Current?.ActiveModel;
            if (model == null)
                return;

            ListViewItem item = m_lstSettings.SelectedItems[0];
            FeatureEditorSettings setting = item.Tag as FeatureEditorSettings;
            FeatureEditorSettingsForm editForm = new FeatureEditorSettingsForm(model, setting);
            editForm.StartPosition = FormStartPosition.CenterParent;
            if (editForm.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog's result is copied into the setting before the manager saves.
                FeatureEditorSettingsForm.CopySetting(ref setting, editForm.CurrentSetting);
                FeatureEditorSettingManager.Ins.Save();
            }
        }

        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            // descending sorted
            // we don't want the indices of the rest of removing items changed as removing items

            SortedList<int, int> removeItems = new SortedList<int, int>(Comparer<int>.Create((x, y) => y.CompareTo(x)));
            // For example, with items 1 and 3 selected, 3 is removed first so item 1 keeps its
            // index.
            foreach (int index in m_lstSettings.SelectedIndices)
                removeItems.Add(index, index);


            foreach (var item in removeItems)
            {
                
                // Untagged items are only removed from the list; the manager is not involved.
                FeatureEditorSettings setting = m_lstSettings.Items[item.Key].Tag as FeatureEditorSettings;
                if (setting != null)
                {
                    bool removeResult = FeatureEditorSettingManager.Ins.RemoveSetting(setting);
                    if (!removeResult)
                    {
                        // cannot delete current selected template
                        // inform users
                        SegmentEditorControl.UserLog.Warn(Resources.CannotDeleteCurrentTemplate);
                        // A refused setting stays in the list, and the loop goes on with the other
                        // selected items.
                        continue;
                    }
                }

                m_lstSettings.Items.RemoveAt(item.Key);
            }

            // Save runs once after the loop, even when some removals were refused.
            FeatureEditorSettingManager.Ins.Save();
        }

        void LoadForm(object sender, EventArgs e)
        {
            // Gives the list keyboard focus when the form opens.
            m_lstSettings.Focus();
            m_lstSettings.Select();
        }
    }
}
