/*
 * Builds a settings dialog with one page that hosts the customized-feature control for the
 * classification location tool, created from the given options and config. The page's button sends
 * clicks to SettingsButton_MouseClick, which switches pages. SavetoTask asks the control to save
 * first, and only runs the base save and closes with OK when the control accepts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class FrmClassificationLocationToolSettings : TaskSettingDialogBase, Cyvovo.Core.Configuration.IContextHelp
    {
        #region private members
        private ClassificationLocationCustomizedFeatureSettings m_customizedFeatureSettingsCtrl;
        #endregion private members

        #region public functions

        public FrmClassificationLocationToolSettings(ClassificationLocationToolOptions options, ClassificationConfig config)
        {
            // Reading the count before adding makes btnIdx the index the new button will get, so
            // the lookups below stay correct whatever buttons the base already holds.
            int btnIdx = TaskSettingButtons.Count;

            m_customizedFeatureSettingsCtrl = new ClassificationLocationCustomizedFeatureSettings(options, config);
            m_customizedFeatureSettingsCtrl.Location = new Point(0, 0);
            m_customizedFeatureSettingsCtrl.Dock = DockStyle.Fill;

            TaskSettingButtons.Add(new TaskSettingButton(Resources.CustomizedFeature_BtnText));
            TaskSettingButtons[btnIdx].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
            TaskSettingButtons[btnIdx].ButtonText.Font = new Font("Segoe UI Semibold", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // The post-increment happens after the button is read, so the page is paired with the
            // button just added.
            TaskSettingPages.Add(AddPage(TaskSettingButtons[btnIdx++], Resources.CustomizedFeature_Header, m_customizedFeatureSettingsCtrl));

            SwitchToPage(0);
        }

        #endregion public functions

        #region Configuration.IContextHelp Members

        public string ContextHelpID
        {
            // Uses the runtime type, so a derived dialog reports its own full name as its help ID.
            get { return this.GetType().FullName; }
        }

        public override void SavetoTask()
        {
            // If the control rejects its values, the dialog shows the first page and returns
            // before the base save and before DialogResult is set, so the dialog stays open.
            if (!m_customizedFeatureSettingsCtrl.SaveToTask())
            {
                SwitchToPage(0);
                return;
            }
            base.SavetoTask();
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region protected functions

        protected void SettingsButton_MouseClick(object sender, MouseEventArgs e)
        {
            TaskSettingButton senderButton = sender as TaskSettingButton;
            if (senderButton == null)
                return;

            foreach (TaskSettingButton button in TaskSettingButtons)
            {
                // A disabled sender never switches pages; a matching button switches to the page
                // at that button's index in the list.
                if (senderButton.ButtonText == button.ButtonText && senderButton.Enabled)
                {
                    SwitchToPage(TaskSettingButtons.IndexOf(button));
                }
            }
        }
        #endregion protected functions
    }
}
