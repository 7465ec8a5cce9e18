using System;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Tools
{
    public class ReaderSettingsEditor : TaskSettingDialogBase, IContextHelp
    {
        #region Fields 
        ReadOptionsBase m_ReadOptions;

        LifeCycleStateControl m_LifeCycleControl;
        FormatDependentControl m_FormatDependentControl;
        ReImportOptionsControl m_ReImportControl;
        UnitSelectionControl m_UnitSelectionControl;
        protected int buttonNo;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox m_CheckBoxPreview;

        #endregion

        #region Constructors

        public ReaderSettingsEditor(ReadOptionsBase generalReadOptions, ShapeAttributeValueLists valueLists)
        {
            InitializeComponent();

            m_ReadOptions = generalReadOptions;
            PopulateToSubOptions();

            m_buttonSavetoTask.Text = Cyvovo.Novapoint.Properties.Resources.ReadFilesButtonText;
            m_CheckBoxPreview.Checked = m_ReadOptions.Preview;

            this.Text = $"{m_ReadOptions.DisplayName} {Cyvovo.Novapoint.Properties.Resources.ReaderSettingsText}";

            buttonNo = 0;

            m_LifeCycleControl = new LifeCycleStateControl(m_ReadOptions.LifeCycleStateOption) { Location = new System.Drawing.Point(0, 0), Dock = DockStyle.Fill};
            this.TaskSettingButtons.Add(new Cyvovo.Core.UI.TaskSettingButton(Cyvovo.Novapoint.Properties.Resources.SettingsPageButtonLifeCycle));
            this.TaskSettingButtons[buttonNo].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
            this.TaskSettingButtons[buttonNo].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TaskSettingPages.Add(this.CreatePage(TaskSettingButtons[buttonNo++], Cyvovo.Novapoint.Properties.Resources.SettingsPageHeadingLifeCycle, m_LifeCycleControl));

            UndefinedElevationControl ElevationControl = new UndefinedElevationControl(m_ReadOptions.UndefinedElevationOption) { Location = new System.Drawing.Point(0, 0), Dock = DockStyle.Fill };
            this.TaskSettingButtons.Add(new Cyvovo.Core.UI.TaskSettingButton(Cyvovo.Novapoint.Properties.Resources.SettingsPageButtonUndefinedElevation));
            this.TaskSettingButtons[buttonNo].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
            this.TaskSettingButtons[buttonNo].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TaskSettingPages.Add(this.CreatePage(TaskSettingButtons[buttonNo++], Cyvovo.Novapoint.Properties.Resources.SettingsPageHeadingElevationSettings, ElevationControl));

            m_FormatDependentControl = new FormatDependentControl(m_ReadOptions.FormatDependentOption, valueLists) { Location = new System.Drawing.Point(0, 0), Dock = DockStyle.Fill };
            this.TaskSettingButtons.Add(new Cyvovo.Core.UI.TaskSettingButton(Cyvovo.Novapoint.Properties.Resources.SettingsPageButtonFormatDependent));
            this.TaskSettingButtons[buttonNo].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
            this.TaskSettingButtons[buttonNo].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TaskSettingPages.Add(this.CreatePage(TaskSettingButtons[buttonNo++], Cyvovo.Novapoint.Properties.Resources.SettingsPageHeadingFormatDependent, m_FormatDependentControl));

            if (m_ReadOptions.UseReImportOptions)
            {
                m_ReImportControl = new ReImportOptionsControl(m_ReadOptions.ReImportOption) { Location = new System.Drawing.Point(0, 0), Dock = DockStyle.Fill };
                this.TaskSettingButtons.Add(new Cyvovo.Core.UI.TaskSettingButton(Cyvovo.Novapoint.Properties.Resources.SettingsPageButtonReImport));
                this.TaskSettingButtons[buttonNo].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
                this.TaskSettingButtons[buttonNo].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.TaskSettingPages.Add(this.CreatePage(TaskSettingButtons[buttonNo++], Cyvovo.Novapoint.Properties.Resources.SettingPageHeadingReImport, m_ReImportControl));
            }

            if (m_ReadOptions.EnableReaderUnitSelection)
            {
                m_UnitSelectionControl = new UnitSelectionControl(m_ReadOptions.AdapterUnitSettings, m_ReadOptions.SelectedAdapterUnits);
                m_UnitSelectionControl.Dock = DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Properties.Resources.SettingsPageButtonUnits));
                TaskSettingPages.Add(this.CreatePage(TaskSettingButtons[buttonNo], Cyvovo.Novapoint.Properties.Resources.SettingsPageHeadingUnits, m_UnitSelectionControl));

                TaskSettingButtons[buttonNo].Visible = true;
                TaskSettingButtons[buttonNo].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
                TaskSettingButtons[buttonNo++].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular);
            }

            ButtonPanel.EnableButton(0, true);
            ButtonPanel.EnableButton(1, true);
            ButtonPanel.EnableButton(2, true);
            if (m_ReadOptions.UseReImportOptions)
            {
                ButtonPanel.EnableButton(3, true);
            }

            if (m_ReadOptions.EnableReaderUnitSelection)
            {
                ButtonPanel.EnableButton(4, true);
            }

            this.SwitchToPage(0);
        }

        #endregion

        #region IContextHelp Members

        public string ContextHelpID { get { return this.GetType().FullName; } }

        #endregion


        #region Protected/Internal Methods
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;

            base.OnHelpButtonClicked(e);

            Cyvovo.Core.Configuration.HelpUtility.ProcessHelpRequest(this);
        }

        protected void PopulateToSubOptions()
        {
            m_ReadOptions.LifeCycleStateOption.FeatureExistance = m_ReadOptions.FeatureExistance;
            m_ReadOptions.LifeCycleStateOption.Phase = m_ReadOptions.Phase;
            m_ReadOptions.LifeCycleStateOption.StartDate = m_ReadOptions.StartDate;

            m_ReadOptions.UndefinedElevationOption.UndefinedElevation = m_ReadOptions.UndefinedElevation;
            m_ReadOptions.UndefinedElevationOption.ElevationDelta = m_ReadOptions.ElevationDelta;

            m_ReadOptions.FormatDependentOption.AttributeOrign = m_ReadOptions.AttributeOrign;
            m_ReadOptions.FormatDependentOption.Medium = m_ReadOptions.Medium;
            m_ReadOptions.FormatDependentOption.HeightReference = m_ReadOptions.HeightReference;
            m_ReadOptions.FormatDependentOption.HorizontalMeasureMethod = m_ReadOptions.HorizontalMeasureMethod;
            m_ReadOptions.FormatDependentOption.HorizontalAccuracy = m_ReadOptions.HorizontalAccuracy;
            m_ReadOptions.FormatDependentOption.Visibility = m_ReadOptions.Visibility;
            m_ReadOptions.FormatDependentOption.VerticalSameAsHorizontal = m_ReadOptions.VerticalSameAsHorizontal;
            m_ReadOptions.FormatDependentOption.VerticalMeasureMethod = m_ReadOptions.VerticalMeasureMethod;
            m_ReadOptions.FormatDependentOption.VerticalAccuracy = m_ReadOptions.VerticalAccuracy;
            m_ReadOptions.FormatDependentOption.Tolerance = m_ReadOptions.Tolerance;

            m_ReadOptions.ReImportOption.ReImportMethod = m_ReadOptions.ReImportMethod;
        }

        protected void SettingsButton_MouseClick(object sender, MouseEventArgs e)
        {
            TaskSettingButton btn = sender as TaskSettingButton;

            if (btn == null)
            {
                return;
            }

            foreach (TaskSettingButton button in this.TaskSettingButtons)
            {
                if (btn.ButtonText == button.ButtonText && btn.Enabled)
                {
                    this.SwitchToPage(this.TaskSettingButtons.IndexOf(button));
                }
            }
        }

        protected void SettingsButton_MouseClickDisabled(object sender, MouseEventArgs e)
        {
            TaskSettingButton btn = sender as TaskSettingButton;

            if (btn == null)
            {
                return;
            }

            foreach (TaskSettingButton button in this.TaskSettingButtons)
            {
                if (btn.ButtonText == button.ButtonText)
                {
                    button.ForeColor = System.Drawing.Color.LightGray;
                }
            }
        }
        #endregion

        public override void SavetoTask()
        { 
        }

        public virtual void PopulatePages()
        {
            m_LifeCycleControl.PopulatePage();
        }

        protected void OnSelectGroupsChanged(object sender, EventArgs e)
        {
        }

        private void m_buttonSavetoTask_Click_1(object sender, EventArgs e)
        {
            if(!CanSaveSettings(true))
            {
                return;
            }

            m_ReadOptions.UpdateSettingsFromSubOptions();

            Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatAdapterOptionsBase setting = m_ReadOptions;
            if (setting.EnableReaderUnitSelection)
            {
                m_UnitSelectionControl.UpdateToOptions(ref setting);
            }
            m_ReadOptions.Preview = m_CheckBoxPreview.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        public ReadOptionsBase GeneralReadOptionsSettings
        {
            get { return m_ReadOptions; }
        }

        protected virtual bool CanSaveSettings(bool showError = false)
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReaderSettingsEditor));
            this.m_CheckBoxPreview = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.ButtonPanel, "ButtonPanel");
            resources.ApplyResources(this.m_buttonSavetoTask, "m_buttonSavetoTask");
            this.m_buttonSavetoTask.Click += new System.EventHandler(this.m_buttonSavetoTask_Click_1);
            resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            resources.ApplyResources(this.m_CheckBoxPreview, "m_CheckBoxPreview");
            this.m_CheckBoxPreview.Name = "m_CheckBoxPreview";
            this.m_CheckBoxPreview.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_CheckBoxPreview);
            this.Name = "ReaderSettingsEditor";
            this.Controls.SetChildIndex(this.m_buttonSavetoTask, 0);
            this.Controls.SetChildIndex(this.m_CheckBoxPreview, 0);
            this.Controls.SetChildIndex(this.m_buttonCancel, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
