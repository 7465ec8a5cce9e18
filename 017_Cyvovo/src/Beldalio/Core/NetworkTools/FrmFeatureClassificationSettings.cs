/*
 * Builds a settings dialog with one page that hosts the running-number control for feature
 * classification, created from the tool options. Clicks on the page's button go to
 * SettingsButton_MouseClick, which switches pages. SavetoTask runs the base save before the
 * control's own save, and only closes with OK when the control also succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.NetworkTools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class FrmFeatureClassificationSettings : TaskSettingDialogBase, IContextHelp
    {
        #region private members
        private FeatureClassificationRunningNumberControl m_rnCtrl;
        #endregion private members

        #region public functions
        public FrmFeatureClassificationSettings(FeatureClassificationToolOptions options)
        {
            // Reading the count before adding makes btnIdx the index the new button will get, so
            // the lookups below stay correct whatever buttons the base already holds.
            int btnIdx = TaskSettingButtons.Count;

            m_rnCtrl = new FeatureClassificationRunningNumberControl(options);
            m_rnCtrl.Location = new Point(0, 0);
            m_rnCtrl.Dock = DockStyle.Fill;

            TaskSettingButtons.Add(new TaskSettingButton(Resources.FeatureClassificationRunningNumber_ButtonText));
            TaskSettingButtons[btnIdx].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
            TaskSettingButtons[btnIdx].ButtonText.Font = new Font("Segoe UI Semibold", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // AddPage pairs the button, heading and control; the post-increment happens after the
            // button is read.
            TaskSettingPages.Add(AddPage(TaskSettingButtons[btnIdx++], Resources.FeatureClassificationRunningNumber_Heading, m_rnCtrl));

            SwitchToPage(0);
        }

        #endregion public functions

        #region IContextHelp Members

        public string ContextHelpID
        {
            // Uses the runtime type, so a derived dialog reports its own full name as its help ID.
            get { return this.GetType().FullName; }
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
                if (senderButton.ButtonText == button.ButtonText)
                {
                    // A disabled sender never switches pages, even when its text matches.
                    if (senderButton.Enabled)
                    {
                        SwitchToPage(TaskSettingButtons.IndexOf(button));
                    }
                }
            }
        }
        #endregion protected functions

        public override void SavetoTask()
        {
            // The base save runs before the control is checked, so it has already run even when
            // the control then rejects its values and the dialog stays on the first page without
            // OK.
            base.SavetoTask();
            if (!m_rnCtrl.SaveToTask())
            {
                this.SwitchToPage(0);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
