using System.Windows.Forms;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    partial class DesignCurveConverterSettingsEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor of the settings editor
        /// </summary>
        /// <param name="designCurveConverterToolOptions"></param>
        public DesignCurveConverterSettingsEditor(DesignCurveConverterToolOptions designCurveConverterToolOptions)
        {
            InitializeComponent();
            m_DesignCurveConverterToolOptions = designCurveConverterToolOptions;
            int buttonIndex = 0;

            m_ConversionSettingsUserControl = new ConversionSettingsUserControl(designCurveConverterToolOptions.ConversionOptions) { Dock = DockStyle.Fill };

            TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_TranformToolSettingsButtonText));
            TaskSettingButtons[buttonIndex].MouseClick += ConversionOptionsButton_MouseClick;
            TaskSettingPages.Add(AddPage(TaskSettingButtons[buttonIndex++], RibbonResources.SettingsForm_TranformToolSettingsPageTitle, m_ConversionSettingsUserControl));

            SetClientSizeCore(634, 540);
            SwitchToPage(0);
        }
        private void ConversionOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(1);
        }

        /// <summary>
        /// Save all options to the task
        /// </summary>
        public override void SavetoTask()
        {
            bool isOk = m_ConversionSettingsUserControl.IsOk();
            m_ConversionSettingsUserControl.UpdateToOptions();

            if (isOk)
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Retry;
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


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignCurveConverterSettingsEditor));
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // DesignCurveConverterSettingsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DesignCurveConverterSettingsEditor";
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
