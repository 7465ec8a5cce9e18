namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    partial class VolumeTaskWizardPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VolumeTaskWizardPage));
            this.comboBoxTaskSelection = new System.Windows.Forms.ComboBox();
            this.comboBoxVolumeDefination = new System.Windows.Forms.ComboBox();
            this.comboBoxCalMethod = new System.Windows.Forms.ComboBox();
            this.comboBoxGridSize = new System.Windows.Forms.ComboBox();
            this.comboBoxStep = new System.Windows.Forms.ComboBox();
            this.labelTask = new System.Windows.Forms.Label();
            this.labelAlignment = new System.Windows.Forms.Label();
            this.labelVolumeDef = new System.Windows.Forms.Label();
            this.labelCalMethod = new System.Windows.Forms.Label();
            this.labelGridSize = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.labelStep = new System.Windows.Forms.Label();
            this.textBoxStart = new System.Windows.Forms.TextBox();
            this.textBoxEnd = new System.Windows.Forms.TextBox();
            this.textBoxAlignment = new System.Windows.Forms.TextBox();
            this.radioButtonFullLength = new System.Windows.Forms.RadioButton();
            this.radioButtonIntervalTask = new System.Windows.Forms.RadioButton();
            this.radioButtonIntervalManual = new System.Windows.Forms.RadioButton();
            this.buttonSegmentsPreview = new System.Windows.Forms.Button();
            this.layoutPanelTask = new System.Windows.Forms.TableLayoutPanel();
            this.layoutPanelVolume = new System.Windows.Forms.TableLayoutPanel();
            this.layoutPanelSegment = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxTask = new System.Windows.Forms.GroupBox();
            this.groupBoxVolume = new System.Windows.Forms.GroupBox();
            this.groupBoxSegment = new System.Windows.Forms.GroupBox();
            this.components = new System.ComponentModel.Container();
            this.layoutPanelTask.SuspendLayout();
            this.layoutPanelVolume.SuspendLayout();
            this.layoutPanelSegment.SuspendLayout();
            this.groupBoxTask.SuspendLayout();
            this.groupBoxVolume.SuspendLayout();
            this.groupBoxSegment.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanelTask
            // 
            resources.ApplyResources(this.layoutPanelTask, "layoutPanelTask");
            this.layoutPanelTask.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.layoutPanelTask.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.layoutPanelTask.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.layoutPanelTask.Controls.Add(this.labelTask, 0, 0);
            this.layoutPanelTask.Controls.Add(this.comboBoxTaskSelection, 1, 0);
            this.layoutPanelTask.Controls.Add(this.textBoxAlignment, 1, 1);
            this.layoutPanelTask.Controls.Add(this.labelAlignment, 0, 1);
            this.layoutPanelTask.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelTask.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // layoutPanelVolume
            // 
            resources.ApplyResources(this.layoutPanelVolume, "layoutPanelVolume");
            this.layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.layoutPanelVolume.Controls.Add(this.labelGridSize, 2, 1);
            this.layoutPanelVolume.Controls.Add(this.labelVolumeDef, 0, 0);
            this.layoutPanelVolume.Controls.Add(this.comboBoxVolumeDefination, 1, 0);
            this.layoutPanelVolume.Controls.Add(this.labelCalMethod, 0, 1);
            this.layoutPanelVolume.Controls.Add(this.comboBoxCalMethod, 1, 1);
            this.layoutPanelVolume.Controls.Add(this.comboBoxGridSize, 3, 1);
            this.layoutPanelVolume.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelVolume.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // layoutPanelSegment
            // 
            resources.ApplyResources(this.layoutPanelSegment, "layoutPanelSegment");
            this.layoutPanelSegment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.layoutPanelSegment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.layoutPanelSegment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.layoutPanelSegment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.layoutPanelSegment.Controls.Add(this.radioButtonFullLength, 0, 0);
            this.layoutPanelSegment.Controls.Add(this.radioButtonIntervalTask, 0, 1);
            this.layoutPanelSegment.Controls.Add(this.radioButtonIntervalManual, 0, 2);
            this.layoutPanelSegment.Controls.Add(this.buttonSegmentsPreview, 1, 1);
            this.layoutPanelSegment.Controls.Add(this.labelStart, 0, 3);
            this.layoutPanelSegment.Controls.Add(this.textBoxStart, 1, 3);
            this.layoutPanelSegment.Controls.Add(this.labelEnd, 2, 3);
            this.layoutPanelSegment.Controls.Add(this.textBoxEnd, 3, 3);
            this.layoutPanelSegment.Controls.Add(this.labelStep, 0, 4);
            this.layoutPanelSegment.Controls.Add(this.comboBoxStep, 1, 4);
            this.layoutPanelSegment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelSegment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelSegment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelSegment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelSegment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // groupBoxTask
            // 
            resources.ApplyResources(this.groupBoxTask, "groupBoxTask");
            this.groupBoxTask.Controls.Add(this.layoutPanelTask);
            // 
            // groupBoxVolume
            // 
            resources.ApplyResources(this.groupBoxVolume, "groupBoxVolume");
            this.groupBoxVolume.Controls.Add(this.layoutPanelVolume);
            // 
            // groupBoxSegment
            // 
            resources.ApplyResources(this.groupBoxSegment, "groupBoxSegment");
            this.groupBoxSegment.Controls.Add(this.layoutPanelSegment);
            // 
            // labelTask
            // 
            resources.ApplyResources(this.labelTask, "labelTask");
            // 
            // comboBoxTaskSelection
            // 
            resources.ApplyResources(this.comboBoxTaskSelection, "comboBoxTaskSelection");
            this.layoutPanelTask.SetColumnSpan(this.comboBoxTaskSelection, 2);
            this.comboBoxTaskSelection.SelectedIndexChanged += new System.EventHandler(this.SelectedTaskChanged);
            // 
            // labelAlignment
            // 
            resources.ApplyResources(this.labelAlignment, "labelAlignment");
            // 
            // textBoxAlignment
            // 
            resources.ApplyResources(this.textBoxAlignment, "textBoxAlignment");
            this.layoutPanelTask.SetColumnSpan(this.textBoxAlignment, 2);
            // 
            // labelVolumeDef
            // 
            resources.ApplyResources(this.labelVolumeDef, "labelVolumeDef");
            // 
            // comboBoxVolumeDefination
            // 
            resources.ApplyResources(this.comboBoxVolumeDefination, "comboBoxVolumeDefination");
            this.layoutPanelVolume.SetColumnSpan(this.comboBoxVolumeDefination, 3);
            this.comboBoxVolumeDefination.SelectedIndexChanged += new System.EventHandler(this.VolumeDefinitionChanged);
            // 
            // labelCalMethod
            // 
            resources.ApplyResources(this.labelCalMethod, "labelCalMethod");
            // 
            // comboBoxCalMethod
            // 
            resources.ApplyResources(this.comboBoxCalMethod, "comboBoxCalMethod");
            this.comboBoxCalMethod.SelectedIndexChanged += new System.EventHandler(this.CalculationMethodChanged);
            // 
            // labelGridSize
            // 
            resources.ApplyResources(this.labelGridSize, "labelGridSize");
            // 
            // comboBoxGridSize
            // 
            resources.ApplyResources(this.comboBoxGridSize, "comboBoxGridSize");
            this.comboBoxGridSize.SelectedIndexChanged += new System.EventHandler(this.GridSizeChanged);
            // 
            // radioButtonFullLength
            // 
            resources.ApplyResources(this.radioButtonFullLength, "radioButtonFullLength");
            this.radioButtonFullLength.CheckedChanged += new System.EventHandler(this.SegmentCheckedChanged);
            // 
            // radioButtonIntervalTask
            // 
            resources.ApplyResources(this.radioButtonIntervalTask, "radioButtonIntervalTask");
            this.radioButtonIntervalTask.CheckedChanged += new System.EventHandler(this.SegmentCheckedChanged);
            // 
            // radioButtonIntervalManual
            // 
            resources.ApplyResources(this.radioButtonIntervalManual, "radioButtonIntervalManual");
            this.radioButtonIntervalManual.CheckedChanged += new System.EventHandler(this.SegmentCheckedChanged);
            // 
            // buttonSegmentsPreview
            // 
            resources.ApplyResources(this.buttonSegmentsPreview, "buttonSegmentsPreview");
            this.buttonSegmentsPreview.Image = global::Cyvovo.Novapoint.Extensions.Design.Properties.Resources.Preview;
            this.buttonSegmentsPreview.Click += new System.EventHandler(this.SegmentPreviewClicked);
            // 
            // labelStart
            // 
            resources.ApplyResources(this.labelStart, "labelStart");
            // 
            // textBoxStart
            // 
            resources.ApplyResources(this.textBoxStart, "textBoxStart");
            this.textBoxStart.Validated += new System.EventHandler(this.StartTextValidated);
            this.textBoxStart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxKeyPress);
            // 
            // labelEnd
            // 
            resources.ApplyResources(this.labelEnd, "labelEnd");
            // 
            // textBoxEnd
            // 
            resources.ApplyResources(this.textBoxEnd, "textBoxEnd");
            this.textBoxEnd.Validated += new System.EventHandler(this.EndTextValidated);
            this.textBoxEnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxKeyPress);
            // 
            // labelStep
            // 
            resources.ApplyResources(this.labelStep, "labelStep");
            // 
            // comboBoxStep
            // 
            resources.ApplyResources(this.comboBoxStep, "comboBoxStep");
            this.comboBoxStep.SelectedIndexChanged += new System.EventHandler(this.StepChanged);
            // 
            // VolumeTaskWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTask);
            this.Controls.Add(this.groupBoxVolume);
            this.Controls.Add(this.groupBoxSegment);
            this.Name = "VolumeTaskWizardPage";
            this.layoutPanelTask.ResumeLayout(false);
            this.layoutPanelTask.PerformLayout();
            this.layoutPanelVolume.ResumeLayout(false);
            this.layoutPanelVolume.PerformLayout();
            this.layoutPanelSegment.ResumeLayout(false);
            this.layoutPanelSegment.PerformLayout();
            this.groupBoxVolume.ResumeLayout(false);
            this.groupBoxTask.ResumeLayout(false);
            this.groupBoxSegment.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxTaskSelection;
        private System.Windows.Forms.ComboBox comboBoxVolumeDefination;
        private System.Windows.Forms.ComboBox comboBoxCalMethod;
        private System.Windows.Forms.ComboBox comboBoxGridSize;
        private System.Windows.Forms.ComboBox comboBoxStep;
        private System.Windows.Forms.Label labelTask;
        private System.Windows.Forms.Label labelAlignment;
        private System.Windows.Forms.Label labelVolumeDef;
        private System.Windows.Forms.Label labelCalMethod;
        private System.Windows.Forms.Label labelGridSize;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelEnd;
        private System.Windows.Forms.Label labelStep;
        private System.Windows.Forms.TextBox textBoxStart;
        private System.Windows.Forms.TextBox textBoxEnd;
        private System.Windows.Forms.TextBox textBoxAlignment;
        private System.Windows.Forms.RadioButton radioButtonFullLength;
        private System.Windows.Forms.RadioButton radioButtonIntervalTask;
        private System.Windows.Forms.RadioButton radioButtonIntervalManual;
        private System.Windows.Forms.Button buttonSegmentsPreview;
        private System.Windows.Forms.TableLayoutPanel layoutPanelTask;
        private System.Windows.Forms.TableLayoutPanel layoutPanelVolume;
        private System.Windows.Forms.TableLayoutPanel layoutPanelSegment;
        private System.Windows.Forms.GroupBox groupBoxTask;
        private System.Windows.Forms.GroupBox groupBoxVolume;
        private System.Windows.Forms.GroupBox groupBoxSegment;
    }
}
