/*
 * Builds a modal settings dialog with three pages in fixed order: spatial metadata, method, and
 * file version. Initialize creates the pages one after another, and a shared page counter gives
 * each button the same index as its page. Clicking a page button switches to the matching page.
 * Save copies the method and file-version controls into their option objects, sets DialogResult to
 * OK and closes the dialog. Callers then read the results through the getter methods. Phase and
 * medium are read directly from the metadata control, while the TIN flag and file version come
 * from the option objects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Beldalio.Extensions.SketchUp.Properties;
using Cyvovo.Novapoint.ImportExport;
using Version = Cyvovo.Novapoint.ImportExport.Version;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools.UI
{
    public class SettingsMainForm : TaskSettingDialogBase
    {
        #region Private member

        /// <summary>
        /// The getters read phase and medium straight from this control, since it has no option
        /// object.
        /// </summary>
        private SpatialMetaData m_SpatialMetaDataCtrl;

        private MethodImportControl m_methodImportControl;
        /// <summary>
        /// MethodImportControl writes into this object only when UpdateToOptions is called on Save.
        /// </summary>
        private MethodOption m_methodOption;

        private FileInfoControl m_fileInfoControl;
        /// <summary>
        /// Holds the version as an int, and FileVersion() converts it back to Version.
        /// </summary>
        private FileInfoOption m_fileInfoOption;


        #endregion

        #region Constructor

        /// <summary>
        /// This constructor opens on page 0, the spatial metadata page.
        /// </summary>
        public SettingsMainForm(string phase, bool doCreateAllSurfacePatchesWithTin, int fileVersion, QuadriModel currentModel)
        {
            InitializeComponent();

            Initialize(phase, doCreateAllSurfacePatchesWithTin, fileVersion, 0, currentModel);
        }

        /// <summary>
        /// activePageNo selects the starting page: 0 is metadata, 1 is method, 2 is file version.
        /// </summary>
        public SettingsMainForm(string phase, bool doCreateAllSurfacePatchesWithTin, int fileVersion, int activePageNo, QuadriModel currentModel)
        {
            InitializeComponent();

            Initialize(phase, doCreateAllSurfacePatchesWithTin, fileVersion, activePageNo, currentModel);
        }
        private void Initialize(string phase, bool doCreateAllSurfacePatchesWithTin, int fileVersion, int activePageNo,
            QuadriModel currentModel)
        {
            // Each Init*Page call adds one button and one page, then increments this counter. The
            // call order therefore fixes each page's index.
            int pageNo = 0;

            InitializeMetaDataPage(ref pageNo, phase, currentModel);
            InitializeMethodPage(ref pageNo, doCreateAllSurfacePatchesWithTin);
            InitializeFileVersionPage(ref pageNo, fileVersion);

            // The starting page can only be switched to after all three pages exist.
            SwitchToPage(activePageNo);
            // This size replaces the 1179x821 set in InitializeComponent.
            SetClientSizeCore(634, 540);

            this.Text = Resources.Setting;
        }

        private void InitializeMetaDataPage(ref int pageNr, string phase, QuadriModel currentModel)
        {
            MediumWrapper mediumWrapper = new MediumWrapper();
            // Zero preselects the first medium in the list built from the model.
            int selectedMedium = 0;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.SpatialMetaData));

            m_SpatialMetaDataCtrl =
                new SpatialMetaData(mediumWrapper.GetEnums(currentModel), selectedMedium, phase, false);
            m_SpatialMetaDataCtrl.Dock = DockStyle.Fill;
            // The page is added right after its button, so both lists share index pageNr.
            TaskSettingPages.Add(AddPage(TaskSettingButtons[pageNr], Resources.SpatialMetaData, m_SpatialMetaDataCtrl));

            TaskSettingButtons[pageNr].Visible = true;

            TaskSettingButtons[pageNr].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);

            ++pageNr;
        }

        private void InitializeMethodPage(ref int pageNr, bool doCreateAllSurfacePatchesWithTin)
        {
            m_methodOption = new MethodOption
            {
                DoCreateAllSurfacePatchesWithTin = doCreateAllSurfacePatchesWithTin
            };

            m_methodImportControl = new MethodImportControl(m_methodOption) { Dock = DockStyle.Fill };

            TaskSettingButtons.Add(new TaskSettingButton(Resources.Method));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[pageNr], Resources.Method, m_methodImportControl));

            TaskSettingButtons[pageNr].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);

            ++pageNr;
        }

        private void InitializeFileVersionPage(ref int pageNr, int fileVersion)
        {
            m_fileInfoOption = new FileInfoOption
            {
                FileVersion = fileVersion,
            };
            m_fileInfoControl = new FileInfoControl(m_fileInfoOption)
            {
                Dock = DockStyle.Fill
            };

            TaskSettingButtons.Add(new TaskSettingButton(Resources.FileVersion));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[pageNr], Resources.FileVersion, m_fileInfoControl));

            TaskSettingButtons[pageNr].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);

            ++pageNr;
        }

        #endregion

        #region Private Events
        void SettingsButton_MouseClick(object sender, MouseEventArgs e)
        {
            TaskSettingButton button = sender as TaskSettingButton;
            if (button == null)
            {
                return;
            }

            foreach (TaskSettingButton item in TaskSettingButtons)
            {
                // Any enabled button whose text matches the clicked one leads to SwitchToPage with
                // that button's index. For example, clicking the Method button gives IndexOf 1, so
                // the dialog switches to page 1.
                if (button.ButtonText == item.ButtonText && button.Enabled)
                {
                    SwitchToPage(TaskSettingButtons.IndexOf(item));
                }
            }
        }

        private void m_buttonSavetoTask_Click_1(object sender, EventArgs e)
        {
            // DialogResult is set before the copy steps, and the later Close returns it from
            // ShowDialog.
            DialogResult = DialogResult.OK;

            //save to Method UC
            m_methodImportControl.UpdateToOptions();

            // The metadata page needs no copy step, since its values are read live from the
            // control.
            m_fileInfoControl.UpdateToOptions();

            Close();
        }

        #endregion
        public string GetPhase()
        {
            // This reads the metadata control's current selection directly.
            return m_SpatialMetaDataCtrl.SelectedPhase;
        }
        public int GetMedium()
        {
            return m_SpatialMetaDataCtrl.SelectedMedium;
        }
        public string GetMediumText()
        {
            return m_SpatialMetaDataCtrl.SelectedMediumText;
        }

        public bool DoCreateAllSurfacePathcesWithTin()
        {
            // This value reflects the control's state only after Save has run UpdateToOptions;
            // until then it holds the value passed to the constructor.
            return m_methodOption.DoCreateAllSurfacePatchesWithTin;
        }

        public Version FileVersion()
        {
            // The int stored from the constructor, or updated on Save, is converted back to
            // Version.
            return (Version)m_fileInfoOption.FileVersion;
        }
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {

        }

        #region windows generate code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Size = new System.Drawing.Size(140, 740);
            // 
            // m_buttonSavetoTask
            // 
            this.m_buttonSavetoTask.Click += new System.EventHandler(this.m_buttonSavetoTask_Click_1);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // SettingsMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1179, 821);
            this.Name = "SettingsMainForm";
            this.Text = "SettingsMainForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
