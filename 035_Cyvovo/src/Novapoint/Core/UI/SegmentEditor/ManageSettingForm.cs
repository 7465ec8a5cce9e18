/*
 * Shows editor settings in a dialog and lets the user add, rename, edit, clone and remove them
 * through LinkSeqSettingManager.Instance. LoadSettins fills the list once, at construction. Each
 * list item holds its EditorSettings in Tag, and a null Tag marks an entry made by New that is not
 * stored yet. New and Clone add an item and start in-place label editing. OnAfterLabelEdit then
 * turns the committed label into a new stored setting or a rename. Edit, Remove and the creation
 * of a new setting write changes with Save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class ManageSettingForm : Form
    {
        /// <summary>
        /// Background for the item whose setting IsCurrent reports as the active one.
        /// </summary>
        private static readonly System.Drawing.Color CurrentItemBkColor = System.Drawing.Color.LightGreen;

        private System.Windows.Forms.Button m_btnRemove;
        private System.Windows.Forms.Button m_btnEdit;
        private System.Windows.Forms.Button m_btnNew;
        private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.ListView m_lstSettings;
        private System.Windows.Forms.ColumnHeader m_settingName;
        private System.Windows.Forms.Button m_btnClone;
        private IContainer components = null;

        public ManageSettingForm()
        {
            InitializeComponent();
            LoadSettins();
        }

        /// <summary>
        /// With no active model the list stays empty. Predefined settings are added without a
        /// filter. A stored setting is skipped only when its ModelInfoStandard or TaskTagInfo is
        /// non-empty and differs from the active model's standard or the active tool tag, so an
        /// empty value matches anything. For example, a setting with an empty standard and tag "X"
        /// appears only while the active tool tag is "X".
        /// </summary>
        private void LoadSettins()
        {
            var ptrModel = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;
            if (ptrModel == null)
                return;

            var modelInfo = ptrModel.Information;
            var currentModelInfo = new Cyvovo.Core.Model.ModelInfo(modelInfo.FeatureCatalogueStandard, modelInfo.FeatureCatalogueVersion);

            m_lstSettings.SuspendLayout();
            m_lstSettings.Items.Clear();
            foreach (var kvp in LinkSeqSettingManager.Instance.PredefinedSettings)
            {
                var item = m_lstSettings.Items.Add(kvp.Key);
                item.Tag = kvp.Value;

                if (LinkSeqSettingManager.Instance.IsCurrent(kvp.Value))
                {
                    item.Selected = true;
                    item.BackColor = CurrentItemBkColor;
                }
            }
            foreach (var kvp in LinkSeqSettingManager.Instance.Settings)
            {
                if (!string.IsNullOrEmpty(kvp.Value.ModelInfoStandard) &&
                  !string.Equals(kvp.Value.ModelInfoStandard, modelInfo.FeatureCatalogueStandard))
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(kvp.Value.TaskTagInfo) &&
              !string.Equals(kvp.Value.TaskTagInfo, NetworkToolIntegrator.Ins.FindActiveToolTag()))
                {
                    continue;
                }

                var item = m_lstSettings.Items.Add(kvp.Key);
                item.Tag = kvp.Value;

                if (LinkSeqSettingManager.Instance.IsCurrent(kvp.Value))
                {
                    item.Selected = true;
                    item.BackColor = CurrentItemBkColor;
                }
            }
            m_lstSettings.ResumeLayout();
        }

        /// <summary>
        /// Adds a placeholder item with a null Tag and opens its label for editing. Nothing is
        /// stored until OnAfterLabelEdit runs, and no item is added without an active model.
        /// </summary>
        private void m_btnNew_Click(object sender, EventArgs e)
        {
            var tooltag = NetworkToolIntegrator.Ins.FindActiveToolTag();

            var ptrModel = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;
            if (ptrModel != null)
            {
                var item = m_lstSettings.Items.Add("New settings");
                item.BeginEdit();
            }
        }

        /// <summary>
        /// Runs when an in-place edit is committed, whether the item came from New, Clone or a
        /// rename of an existing entry.
        /// </summary>
        private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A blank label cancels the edit. A placeholder with no setting is removed outright,
            // so the list keeps no unnamed entries.
            if (string.IsNullOrWhiteSpace(e.Label))
            {
                e.CancelEdit = true;
                if (m_lstSettings.Items[e.Item].Text.Length > 0)
                {
                    var item = m_lstSettings.Items[e.Item];
                    if (item.Tag == null)
                    {
                        m_lstSettings.Items.RemoveAt(e.Item);
                        return;
                    }
                }
            }

            ListViewItem currentItem = m_lstSettings.Items[e.Item];
            EditorSettings currentSetting = currentItem.Tag as EditorSettings;
            // A null Tag means the item came from New. A label that is already a key in Settings
            // discards the item instead of creating a duplicate.
            if (currentSetting == null)
            {
                if (LinkSeqSettingManager.Instance.Settings.ContainsKey(e.Label))
                {
                    e.CancelEdit = true;
                    m_lstSettings.Items.RemoveAt(e.Item);
                }
                else
                {
                    var activeModel = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;

                    // For select from model
                    var dlg = new Core.Tools.FeatureQueryForm();
                    // The same selection object goes to the query dialog and then to
                    // AddNewSetting, so the new setting is built from whatever the dialog leaves
                    // in it.
                    FeatureQuerySetupArgs args = new FeatureQuerySetupArgs(null, null, false, false);
                    QuadriSelection selection = new QuadriSelection();

                    dlg.Initialize(activeModel, selection, args);
                    dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    dlg.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);

                    // The new setting is stamped with the active model's standard and tool tag, so
                    // LoadSettins lists it again only under that same standard and tag.
                    currentSetting = LinkSeqSettingManager.Instance.AddNewSetting(
                      e.Label, selection, false, 
                      activeModel.Information.FeatureCatalogueStandard,
                      NetworkToolIntegrator.Ins.FindActiveToolTag());
                    // Tag is set before the editor opens, so the item stays tied to the stored
                    // setting even if the editor is cancelled.
                    currentItem.Tag = currentSetting;
                    var form = new EditorSettingsForm(activeModel, currentSetting);
                    form.StartPosition = FormStartPosition.CenterParent;
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        // Edits are copied back into the stored instance and saved only when the
                        // editor returns OK.
                        EditorSettingsForm.CopySetting(ref currentSetting, form.CurrentSetting);
                        LinkSeqSettingManager.Instance.Save();
                    }
                }
            }
            else
            {
                // A clone is not in Settings yet, so any setting missing from it is registered
                // under its current name before the rename. A false result from ChangeName rejects
                // the new label.
                if (!LinkSeqSettingManager.Instance.Settings.ContainsKey(currentSetting.Name))
                    LinkSeqSettingManager.Instance.Settings.Add(currentSetting.Name, currentSetting);
                e.CancelEdit = !LinkSeqSettingManager.Instance.ChangeName(currentSetting, e.Label);
            }
        }

        /// <summary>
        /// Acts only when exactly one item is selected and a model is active. On OK, the changes
        /// are copied into the setting held in the item's Tag and saved.
        /// </summary>
        private void m_btnEdit_Click(object sender, EventArgs e)
        {
            if (m_lstSettings.SelectedItems.Count != 1)
                return;

            var ptrModel = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;
            if (ptrModel == null)
                return;

            var item = m_lstSettings.SelectedItems[0];
            EditorSettings setting = item.Tag as EditorSettings;
            var form = new EditorSettingsForm(ptrModel, setting);
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                EditorSettingsForm.CopySetting(ref setting, form.CurrentSetting);
                LinkSeqSettingManager.Instance.Save();
            }
        }

        /// <summary>
        /// Indices are sorted in descending order so that removing one item never shifts those
        /// still to be handled. For example, with items 1 and 3 selected, 3 is removed before 1. An
        /// item with no setting is dropped from the list only. A setting that RemoveSetting refuses
        /// stays in the list and a warning is logged. Save runs once, after the loop.
        /// </summary>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            System.Collections.Generic.SortedList<int, int> indices =
              new System.Collections.Generic.SortedList<int, int>(
                System.Collections.Generic.Comparer<int>.Create((x, y) => y.CompareTo(x)));
            foreach (int index in m_lstSettings.SelectedIndices)
                indices.Add(index, index);

            foreach (System.Collections.Generic.KeyValuePair<int, int> i in indices)
            {
                EditorSettings setting = m_lstSettings.Items[i.Key].Tag as EditorSettings;
                if (setting != null && !LinkSeqSettingManager.Instance.RemoveSetting(setting))
                {
                    SegmentEditorControl.UserLog.Warn(Properties.Resources.CannotDeleteCurrentTemplate);
                }
                else
                    m_lstSettings.Items.RemoveAt(i.Key);
            }

            LinkSeqSettingManager.Instance.Save();
        }

        /// <summary>
        /// Gives the list keyboard focus when the form opens.
        /// </summary>
        private void LoadForm(object sender, EventArgs e)
        {
            m_lstSettings.Focus();
            m_lstSettings.Select();
        }

        /// <summary>
        /// Copies the selected setting into a new, non-predefined one bound to the active model's
        /// standard and, if one exists, the active tool tag. It is named by GenerateSettingName.
        /// The clone is only added to the list and put into label editing; it reaches Settings
        /// through OnAfterLabelEdit.
        /// </summary>
        private void m_btnClone_Click(object sender, EventArgs e)
        {
            if (m_lstSettings.SelectedItems.Count != 1)
                return;

            var ptrModel = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel;
            if (ptrModel == null)
                return;

            var currentModelInfo = ptrModel.Information;
            var toolTag = NetworkToolIntegrator.Ins.FindActiveToolTag();

            var item = m_lstSettings.SelectedItems[0];
            EditorSettings setting = item.Tag as EditorSettings;
            if (setting == null)
                return;
            EditorSettings clonedSettings = new EditorSettings();
            EditorSettingsForm.CopySetting(ref clonedSettings, setting);
            clonedSettings.IsPredefinedSetting = false;
            clonedSettings.ModelInfoStandard = currentModelInfo.FeatureCatalogueStandard;
            if (!string.IsNullOrEmpty(toolTag))
                clonedSettings.TaskTagInfo = toolTag;
            clonedSettings.Name = GenerateSettingName(setting.Name);

            var item2 = m_lstSettings.Items.Add(clonedSettings.Name);
            item2.Tag = clonedSettings;
            item2.BeginEdit();
        }

        /// <summary>
        /// Predefined settings can only be cloned, while user settings can be edited and removed
        /// but not cloned. The buttons change only when exactly one item that has a setting is
        /// selected; otherwise they keep their last state.
        /// </summary>
        private void m_lstSettings_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (m_lstSettings.SelectedItems.Count != 1)
                return;

            var item = m_lstSettings.SelectedItems[0];
            EditorSettings setting = item.Tag as EditorSettings;
            if (setting == null)
                return;

            m_btnEdit.Enabled = !setting.IsPredefinedSetting;
            m_btnRemove.Enabled = !setting.IsPredefinedSetting;
            m_btnClone.Enabled = setting.IsPredefinedSetting;
        }

        /// <summary>
        /// Tries "name_copy", then "name_copy (2)", "name_copy (3)" and so on until the key is free
        /// in Settings. For example, if "A_copy" exists, the result is "A_copy (2)". Only the keys
        /// in Settings are checked, not the list items.
        /// </summary>
        private string GenerateSettingName(string name)
        {
            string clonedSettingName = string.Empty;
            int index = 1;
            while (true)
            {
                if (index == 1)
                    clonedSettingName = string.Format("{0}_copy", name);
                else
                    clonedSettingName = string.Format("{0}_copy ({1})", name, index);

                if (!LinkSeqSettingManager.Instance.Settings.ContainsKey(clonedSettingName))
                {
                    break;
                }
                ++index;
            }
            return clonedSettingName;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Scoped Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageSettingForm));
            m_btnRemove = new System.Windows.Forms.Button();
            m_btnEdit = new System.Windows.Forms.Button();
            m_btnNew = new System.Windows.Forms.Button();
            m_btnClose = new System.Windows.Forms.Button();
            m_lstSettings = new System.Windows.Forms.ListView();
            m_settingName = new System.Windows.Forms.ColumnHeader();
            m_btnClone = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(m_btnRemove, "m_btnRemove");
            m_btnRemove.Name = "m_btnRemove";
            m_btnRemove.UseVisualStyleBackColor = true;
            m_btnRemove.Click += new EventHandler(m_btnRemove_Click);
            resources.ApplyResources(m_btnEdit, "m_btnEdit");
            m_btnEdit.Name = "m_btnEdit";
            m_btnEdit.UseVisualStyleBackColor = true;
            m_btnEdit.Click += new EventHandler(m_btnEdit_Click);
            resources.ApplyResources(m_btnNew, "m_btnNew");
            m_btnNew.Name = "m_btnNew";
            m_btnNew.UseVisualStyleBackColor = true;
            m_btnNew.Click += new EventHandler(m_btnNew_Click);
            resources.ApplyResources(m_btnClose, "m_btnClose");
            m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_btnClose.Name = "m_btnClose";
            m_btnClose.UseVisualStyleBackColor = true;
            m_lstSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            m_settingName});
            m_lstSettings.FullRowSelect = true;
            m_lstSettings.GridLines = true;
            m_lstSettings.HideSelection = false;
            m_lstSettings.LabelEdit = true;
            resources.ApplyResources(m_lstSettings, "m_lstSettings");
            m_lstSettings.Name = "m_lstSettings";
            m_lstSettings.UseCompatibleStateImageBehavior = false;
            m_lstSettings.View = System.Windows.Forms.View.Details;
            m_lstSettings.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(OnAfterLabelEdit);
            m_lstSettings.ItemSelectionChanged +=
              new ListViewItemSelectionChangedEventHandler(m_lstSettings_ItemSelectionChanged);
            resources.ApplyResources(m_settingName, "m_settingName");
            resources.ApplyResources(m_btnClone, "m_btnClone");
            m_btnClone.Name = "m_btnClone";
            m_btnClone.UseVisualStyleBackColor = true;
            m_btnClone.Click += new EventHandler(m_btnClone_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = m_btnClose;
            this.Controls.Add(m_btnClone);
            this.Controls.Add(m_lstSettings);
            this.Controls.Add(m_btnClose);
            this.Controls.Add(m_btnNew);
            this.Controls.Add(m_btnEdit);
            this.Controls.Add(m_btnRemove);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageSettingForm";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(LoadForm);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
