using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI;
using System.Drawing;

namespace Cyvovo.Novapoint.TcConnect.TcUi
{
    /// <summary>
    /// Hosts one file-picking control that fills the content panel. It is an output-file control
    /// when the view model asks for an output file, otherwise an input-file control. The dialog
    /// closes when the view model raises FileControlOpen or FileControlCancel.
    /// </summary>
    public class SelectFileFromConnectDialog : Form
    {
        int m_Width = 1135;
        int m_Height = 641;

        ProjectRoot m_ProjectRoot;
        SelectFileControlBase m_SelectFileControl;
        SelectFileViewModel m_SelectFileViewModel;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel contentPanel;

        public SelectFileFromConnectDialog(string serviceClientName, ProjectRoot projectRoot, SelectFileViewModel selectFileViewModel, bool hasPreselection, bool doOpen = false)
        {
            int devicedpi = ApplicationBase.Instance.MainForm.DeviceDpi;
            int width = ScaleHelper.ScaleValue(m_Width, devicedpi);
            int height = ScaleHelper.ScaleValue(m_Height, devicedpi);
            
            // The layout is built at the unscaled base size, so the panel starts at 1113 x 619
            // with an 11-pixel margin on every side. Setting Size to the DPI-scaled value
            // afterwards stretches the panel through its four-side anchors.
            InitializeComponent(m_Width, m_Height);

            Size = new System.Drawing.Size(width, height);
            // This must come after InitializeComponent, which sets CenterScreen.
            StartPosition = FormStartPosition.CenterParent;
            SetDialogHeader(serviceClientName);
            // This is an exact, case-sensitive match on the service name.
            bool isProjectWise = serviceClientName.Equals("ProjectWise") ? true : false;

            m_ProjectRoot = projectRoot;
            m_SelectFileViewModel = selectFileViewModel;

            //Set up the user control
            if (m_SelectFileViewModel.DoSelectOutputFile)
            {
                m_SelectFileControl = new SelectOutputFileControl(isProjectWise, projectRoot, selectFileViewModel, hasPreselection)
                { Dock = DockStyle.Fill, Visible = true };
            }
            else
            {
                m_SelectFileControl = new SelectFileControl(projectRoot, selectFileViewModel, hasPreselection, doOpen)
                { Dock = DockStyle.Fill, Visible = true };         
            }
            contentPanel.Controls.Add(m_SelectFileControl);
        }

        /// <summary>
        /// This constructor has no preselection. The output control gets false, and the input
        /// control is built without the preselection and open flags.
        /// </summary>
        public SelectFileFromConnectDialog(string serviceClientName, ProjectRoot projectRoot, SelectFileViewModel selectFileViewModel)
        {
            int devicedpi = ApplicationBase.Instance.MainForm.DeviceDpi;
            int width = ScaleHelper.ScaleValue(m_Width, devicedpi);
            int height = ScaleHelper.ScaleValue(m_Height, devicedpi);

            InitializeComponent(m_Width, m_Height);

            Size = new System.Drawing.Size(width, height);
            StartPosition = FormStartPosition.CenterParent;
            SetDialogHeader(serviceClientName);
            bool isProjectWise = serviceClientName.Equals("ProjectWise") ? true : false;

            m_ProjectRoot = projectRoot;
            m_SelectFileViewModel = selectFileViewModel;

            //Set up the user control
            if (m_SelectFileViewModel.DoSelectOutputFile)
            {
                m_SelectFileControl = new SelectOutputFileControl(isProjectWise, projectRoot, selectFileViewModel, false)
                { Dock = DockStyle.Fill, Visible = true };

            }
            else
            {
                m_SelectFileControl = new SelectFileControl(projectRoot, selectFileViewModel)
                { Dock = DockStyle.Fill, Visible = true };
            }
            contentPanel.Controls.Add(m_SelectFileControl);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Because this subscribes on load, property changes raised before the dialog is shown
            // do not set its result.
            m_SelectFileViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FileControlCancel")
            {
                // Setting DialogResult closes a modal dialog. On cancel the hosted control is
                // removed first; on open it is left in place.
                contentPanel.Controls.Clear();
                DialogResult = DialogResult.Cancel;
                return;
            }

            if (e.PropertyName == "FileControlOpen")
            {

                DialogResult = DialogResult.OK;
                return;
            }

        }

        private void SetDialogHeader(string serviceClientName)
        {
            // A null or empty name keeps the designer title.
            if (serviceClientName != null && serviceClientName.Length > 0)
            {
                Text = serviceClientName;
            }
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        #region Dispose and InitializeComponents
        // Overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent(int width, int height)
        {
            contentPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            contentPanel.Anchor = (
                System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right);
            contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            contentPanel.Location = new System.Drawing.Point(11, 11);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new System.Drawing.Size(width - 22, height - 22);
            contentPanel.TabIndex = 0;
            // 
            // SelectFileFromConnectDialog
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(width, height);
            this.Controls.Add(contentPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "SelectFileFromConnectDialog";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "BRIMETO CONNECT";
            TransparencyKey = System.Drawing.Color.LightSkyBlue;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
