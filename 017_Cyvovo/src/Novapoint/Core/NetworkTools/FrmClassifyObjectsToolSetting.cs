/*
 * Builds a settings dialog with four pages, for link sequence connection, classification mapping,
 * tag attribute mapping and dummy code tag mapping, all built from one ClassifyObjectsToolOptions
 * instance. Each page has a navigation button whose click handler switches to that page. The
 * attribute mapping and dummy code controls also receive the classification mapping control, so
 * those pages work against that shared control. Saving pushes every control's values into the task
 * and completes the dialog only when the classification mapping accepts its update.
 */
using System.Windows.Forms;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.NetworkTools.ClassifyObjects;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public partial class FrmClassifyObjectsToolSetting : TaskSettingDialogBase, IContextHelp
    {
        private ConnectToLinkSequenceControl m_connect2NetworkCtrl;
        private ClassificationMappingControl m_classifyMappingCtrl;
        private CoClassTagAttributeMappingControl m_coClassAttrMappingCtrl;
        private CodeClassTagDummyCodeControl m_coClassTagDummyCodeCtrl;


        public FrmClassifyObjectsToolSetting(ClassifyObjectsToolOptions options)
        {
            // Pages are addressed by position, so i starts at the count of buttons already present
            // and is advanced by each i++ passed to AddPage, keeping button index and page index
            // in step.
            var i = TaskSettingButtons.Count;

            // Setting for Connect2Network
            m_connect2NetworkCtrl = new ConnectToLinkSequenceControl(options);
            m_connect2NetworkCtrl.Location = new System.Drawing.Point(0, 0);
            m_connect2NetworkCtrl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(NetworkTools.Resources.Connect2LinkSeq));
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[i].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[i++], NetworkTools.Resources.Connect2LinkSeqHeader, m_connect2NetworkCtrl));

            // Setting for coclassification
            m_classifyMappingCtrl = new ClassificationMappingControl(options);
            m_classifyMappingCtrl.Location = new System.Drawing.Point(0, 0);
            m_classifyMappingCtrl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(NetworkTools.Resources.CoClassClassifyMappingBtn));
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[i].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[i++], NetworkTools.Resources.CoClassClassifyMappingBtnHeading, m_classifyMappingCtrl));

            // Setting for co classification code class tag attribute mapping
            m_coClassAttrMappingCtrl = new CoClassTagAttributeMappingControl(options, m_classifyMappingCtrl);
            m_coClassAttrMappingCtrl.Location = new System.Drawing.Point(0, 0);
            m_coClassAttrMappingCtrl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(NetworkTools.Resources.CoClassTagAttributeMappingButton));
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[i].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[i++], NetworkTools.Resources.CoClassTagAttributeMappingButtonHeading, m_coClassAttrMappingCtrl));

            // Setting for co classification dummy code class tag mapping
            m_coClassTagDummyCodeCtrl = new CodeClassTagDummyCodeControl(options, m_classifyMappingCtrl);
            m_coClassTagDummyCodeCtrl.Location = new System.Drawing.Point(0, 0);
            m_coClassTagDummyCodeCtrl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(NetworkTools.Resources.CoClassTagDummyButton));
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[i].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[i++], NetworkTools.Resources.CoClassTagDummyHeading, m_coClassTagDummyCodeCtrl));

            // Widens the dialog by a fixed 70 units on top of the size the base class gives it.
            Width += 70;

            // switch to first tab page
            SwitchToPage(0);
        }

        /// <summary>
        /// The help identifier is the dialog's full type name, for example
        /// Cyvovo.Novapoint.Core.NetworkTools.FrmClassifyObjectsToolSetting.
        /// </summary>
        public string ContextHelpID
        {
            get { return this.GetType().FullName; }
        }

        /// <summary>
        /// The attribute mapping, dummy code and connection controls are written to the task first,
        /// whatever happens next. Only the classification mapping's result decides whether the base
        /// save runs and the dialog closes with OK.
        /// </summary>
        public override void SavetoTask()
        {
            m_coClassAttrMappingCtrl.UpdateToTask();
            m_coClassTagDummyCodeCtrl.UpdateToTask();
            m_connect2NetworkCtrl.UpdateToTask();
            if (m_classifyMappingCtrl.UpdateToTask()== false)
            {
                // On failure the dialog stays open and shows page index 1. That is the
                // classification mapping page when no buttons existed before the constructor added
                // its own.
                SwitchToPage(1);
                return;
            }
           
            base.SavetoTask();
            this.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Ignores senders that are not TaskSettingButtons. Otherwise it finds the button whose
        /// ButtonText equals the clicked one's and, if the clicked button is enabled, shows the
        /// page at that button's index.
        /// </summary>
        protected void SettingsButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TaskSettingButton btn = sender as TaskSettingButton;
            if (btn == null)
                return;
            foreach (TaskSettingButton b in TaskSettingButtons)
            {
                if (btn.ButtonText == b.ButtonText && btn.Enabled)
                {
                    SwitchToPage(TaskSettingButtons.IndexOf(b));
                }
            }
        }
    }
}
