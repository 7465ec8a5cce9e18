/*
 * Options panel for general settings: it shows the UI culture and country code read-only and lets
 * the user change several settings. Most checkboxes are data-bound to the settings object with
 * OnPropertyChanged, so a click is written to the setting at once. The purge, left-hand-traffic
 * and enum-presentation controls are filled by InitPanel and written back by CheckedChanged
 * handlers that skip writes while isInInit is set. StartupInit and Reset both reload these
 * controls through InitPanel, and the Load handler rescales the layout once per instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeneralPanel : Cyvovo.Core.UI.OptionsPanel
    {
        public GeneralPanel() : base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            InitializeComponent();
            // Hooked after InitializeComponent so the controls it moves already exist when Load
            // fires.
            Load += GeneralPanel_Load;
        }

        /// <summary>
        /// Guarded by m_HasScaledPanel so that a second Load does not scale sizes and positions
        /// again, which would compound the factor.
        /// </summary>
        void GeneralPanel_Load(object sender, EventArgs e)
        {
            if (!m_HasScaledPanel)
            {
                ScaleHelper.ScaleSize( this );
                this.Height = ScaleHelper.ScaleValue( this.Height, this );

                this.tableLayoutPanel1.Height = ScaleHelper.ScaleValue( this.tableLayoutPanel1.Height, this );

                // Every control below is pinned to the table's left edge and only its Y is scaled;
                // e.g. with a factor of 1.5 a checkbox at Y 120 moves to Y 180 while X stays at
                // the table's X.
                int xLocation = this.tableLayoutPanel1.Location.X;

                this.AlwaysOpenModelActivePresentations_checkBox.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.AlwaysOpenModelActivePresentations_checkBox.Location.Y, this ) );


                this.AutoOpenPresentationsAfterFinish_checkBox.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.AutoOpenPresentationsAfterFinish_checkBox.Location.Y, this ) );


                this.AutoOpenNewWindow.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.AutoOpenNewWindow.Location.Y, this ) );


                this.ShowStatusbarCheckbox.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.ShowStatusbarCheckbox.Location.Y, this ) );


                this.ShowToolTipModelExplorer.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.ShowToolTipModelExplorer.Location.Y, this ) );


                this.PropView_ShowAttributeWithoutValue.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.PropView_ShowAttributeWithoutValue.Location.Y, this ) );


                this.LeftHandTraffic.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.LeftHandTraffic.Location.Y, this ) );


                this.propView_AllowEditInPropView.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.propView_AllowEditInPropView.Location.Y, this ) );


                this.propView_PurgeOnLoad.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.propView_PurgeOnLoad.Location.Y, this ) );


                this.PresentationForEnumLabel.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.PresentationForEnumLabel.Location.Y, this ) );


                this.EnumPresentation_Code_Description.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.EnumPresentation_Code_Description.Location.Y, this ) );


                this.EnumPresentation_Description_Code.Location =
                    new Point( xLocation, ScaleHelper.ScaleValue( this.EnumPresentation_Description_Code.Location.Y, this ) );

                // Set last, so scaling runs again on a later Load if any step above throws.
                m_HasScaledPanel = true;
            }
        }
        /// <summary>
        /// Fills the unbound controls from current values and reports success.
        /// </summary>
        public override bool StartupInit()
        {
            InitPanel();
            return true;
        }
        /// <summary>
        /// Reloads the unbound controls from stored values before the base reset runs.
        /// </summary>
        public override bool Reset()
        {
            InitPanel();
            return base.Reset();
        }

        /// <summary>
        /// The two text boxes are written before isInInit is raised; they have no change handlers.
        /// </summary>
        private void InitPanel()
        {
            LanguageTextbox.Text = ApplicationBase.Instance.Environment.UiCulture.ToString();
            CurrentConfigTextbox.Text = ApplicationBase.Instance.Environment.CountryCode;

            // Assigning Checked below fires the CheckedChanged handlers, and the flag stops them
            // from writing the just-loaded values back.
            isInInit = true;

            propView_PurgeOnLoad.Checked = Cyvovo.Novapoint.Core.NovapointConfiguration.PurgeQuadriDatabaseOnLoad;
            LeftHandTraffic.Checked = Cyvovo.Novapoint.Core.NovapointConfiguration.LeftHandTraffic;

            // One bool drives both radio buttons: true checks Code_Description, false checks
            // Description_Code.
            EnumPresentation_Description_Code.Checked = !(Cyvovo.Novapoint.Properties.Settings.Default.PresentEnumWith_Code_Description);
            EnumPresentation_Code_Description.Checked = Cyvovo.Novapoint.Properties.Settings.Default.PresentEnumWith_Code_Description;


            // Handlers write through to the stored values again from here on.
            isInInit = false;
        }
       
        private void propView_PurgeOnLoad_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
                Cyvovo.Novapoint.Core.NovapointConfiguration.PurgeQuadriDatabaseOnLoad = propView_PurgeOnLoad.Checked;
        }
        /// <summary>
        /// Switching radios fires this handler and the other one; both derive the same value, e.g.
        /// choosing Description_Code makes this one write false and the other write !true, also
        /// false.
        /// </summary>
        private void EnumPresentation_Code_Description_CheckedChanged(object sender,EventArgs e)
        {
            if (!isInInit)
                Cyvovo.Novapoint.Properties.Settings.Default.PresentEnumWith_Code_Description = EnumPresentation_Code_Description.Checked;
        }
        private void EnumPresentation_Description_Code_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
                Cyvovo.Novapoint.Properties.Settings.Default.PresentEnumWith_Code_Description = !EnumPresentation_Description_Code.Checked ;
        }

        private void LeftHandTraffic_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
                Cyvovo.Novapoint.Core.NovapointConfiguration.LeftHandTraffic = LeftHandTraffic.Checked;
        }

        /// <summary>
        /// Frees the components container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls bound with DataBindings need no handler here, because OnPropertyChanged pushes
        /// every Checked or Text change straight into the settings object.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralPanel));
            this.DefaultSeletionWindowLabel = new System.Windows.Forms.Label();
            this.CurrentConfigLabel = new System.Windows.Forms.Label();
            this.LanguageLabel = new System.Windows.Forms.Label();
            this.CurrentConfigTextbox = new System.Windows.Forms.TextBox();
            this.LanguageTextbox = new System.Windows.Forms.TextBox();
            this.propView_PurgeOnLoad = new System.Windows.Forms.CheckBox();
            this.EnumPresentation_Code_Description = new System.Windows.Forms.RadioButton();
            this.EnumPresentation_Description_Code = new System.Windows.Forms.RadioButton();
            this.PresentationForEnumLabel = new System.Windows.Forms.Label();
            this.propView_AllowEditInPropView = new System.Windows.Forms.CheckBox();
            this.PropView_ShowAttributeWithoutValue = new System.Windows.Forms.CheckBox();
            this.ShowToolTipModelExplorer = new System.Windows.Forms.CheckBox();
            this.ShowStatusbarCheckbox = new System.Windows.Forms.CheckBox();
            this.DefaultSelectionWindowTextbox = new System.Windows.Forms.TextBox();
            this.AutoOpenNewWindow = new System.Windows.Forms.CheckBox();
            this.LeftHandTraffic = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.AlwaysOpenModelActivePresentations_checkBox = new System.Windows.Forms.CheckBox();
            this.AutoOpenPresentationsAfterFinish_checkBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DefaultSeletionWindowLabel
            // 
            resources.ApplyResources(this.DefaultSeletionWindowLabel, "DefaultSeletionWindowLabel");
            this.DefaultSeletionWindowLabel.Name = "DefaultSeletionWindowLabel";
            // 
            // CurrentConfigLabel
            // 
            resources.ApplyResources(this.CurrentConfigLabel, "CurrentConfigLabel");
            this.CurrentConfigLabel.Name = "CurrentConfigLabel";
            // 
            // LanguageLabel
            // 
            resources.ApplyResources(this.LanguageLabel, "LanguageLabel");
            this.LanguageLabel.Name = "LanguageLabel";
            // 
            // CurrentConfigTextbox
            // 
            resources.ApplyResources(this.CurrentConfigTextbox, "CurrentConfigTextbox");
            this.CurrentConfigTextbox.Name = "CurrentConfigTextbox";
            this.CurrentConfigTextbox.ReadOnly = true;
            // 
            // LanguageTextbox
            // 
            resources.ApplyResources(this.LanguageTextbox, "LanguageTextbox");
            this.LanguageTextbox.Name = "LanguageTextbox";
            this.LanguageTextbox.ReadOnly = true;
            // 
            // propView_PurgeOnLoad
            // 
            resources.ApplyResources(this.propView_PurgeOnLoad, "propView_PurgeOnLoad");
            this.propView_PurgeOnLoad.Name = "propView_PurgeOnLoad";
            this.propView_PurgeOnLoad.UseVisualStyleBackColor = true;
            this.propView_PurgeOnLoad.CheckedChanged += new System.EventHandler(this.propView_PurgeOnLoad_CheckedChanged);
            // 
            // EnumPresentation_Code_Description
            // 
            resources.ApplyResources(this.EnumPresentation_Code_Description, "EnumPresentation_Code_Description");
            this.EnumPresentation_Code_Description.Name = "EnumPresentation_Code_Description";
            this.EnumPresentation_Code_Description.TabStop = true;
            this.EnumPresentation_Code_Description.UseVisualStyleBackColor = true;
            this.EnumPresentation_Code_Description.CheckedChanged += new System.EventHandler(this.EnumPresentation_Code_Description_CheckedChanged);
            // 
            // EnumPresentation_Description_Code
            // 
            resources.ApplyResources(this.EnumPresentation_Description_Code, "EnumPresentation_Description_Code");
            this.EnumPresentation_Description_Code.Name = "EnumPresentation_Description_Code";
            this.EnumPresentation_Description_Code.TabStop = true;
            this.EnumPresentation_Description_Code.UseVisualStyleBackColor = true;
            this.EnumPresentation_Description_Code.CheckedChanged += new System.EventHandler(this.EnumPresentation_Description_Code_CheckedChanged);
            // 
            // PresentationForEnumLabel
            // 
            resources.ApplyResources(this.PresentationForEnumLabel, "PresentationForEnumLabel");
            this.PresentationForEnumLabel.Name = "PresentationForEnumLabel";
            // 
            // propView_AllowEditInPropView
            // 
            resources.ApplyResources(this.propView_AllowEditInPropView, "propView_AllowEditInPropView");
            this.propView_AllowEditInPropView.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.AllowEditingInPropertyView;
            this.propView_AllowEditInPropView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.propView_AllowEditInPropView.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "AllowEditingInPropertyView", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.propView_AllowEditInPropView.Name = "propView_AllowEditInPropView";
            this.propView_AllowEditInPropView.UseVisualStyleBackColor = true;
            // 
            // PropView_ShowAttributeWithoutValue
            // 
            resources.ApplyResources(this.PropView_ShowAttributeWithoutValue, "PropView_ShowAttributeWithoutValue");
            this.PropView_ShowAttributeWithoutValue.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.ShowAttributeWithoutValue;
            this.PropView_ShowAttributeWithoutValue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PropView_ShowAttributeWithoutValue.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "ShowAttributeWithoutValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.PropView_ShowAttributeWithoutValue.Name = "PropView_ShowAttributeWithoutValue";
            this.PropView_ShowAttributeWithoutValue.UseVisualStyleBackColor = true;
            // 
            // ShowToolTipModelExplorer
            // 
            resources.ApplyResources(this.ShowToolTipModelExplorer, "ShowToolTipModelExplorer");
            this.ShowToolTipModelExplorer.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.ShowToolTipsModelExplorer;
            this.ShowToolTipModelExplorer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowToolTipModelExplorer.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "ShowToolTipsModelExplorer", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ShowToolTipModelExplorer.Name = "ShowToolTipModelExplorer";
            this.ShowToolTipModelExplorer.UseVisualStyleBackColor = true;
            // 
            // ShowStatusbarCheckbox
            // 
            resources.ApplyResources(this.ShowStatusbarCheckbox, "ShowStatusbarCheckbox");
            this.ShowStatusbarCheckbox.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.ShowStatusbar;
            this.ShowStatusbarCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowStatusbarCheckbox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "ShowStatusbar", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ShowStatusbarCheckbox.Name = "ShowStatusbarCheckbox";
            this.ShowStatusbarCheckbox.UseVisualStyleBackColor = true;
            // 
            // DefaultSelectionWindowTextbox
            // 
            resources.ApplyResources(this.DefaultSelectionWindowTextbox, "DefaultSelectionWindowTextbox");
            this.DefaultSelectionWindowTextbox.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Cyvovo.Novapoint.Properties.Settings.Default, "DefaultSelectionWindow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DefaultSelectionWindowTextbox.Name = "DefaultSelectionWindowTextbox";
            this.DefaultSelectionWindowTextbox.Text = global::Cyvovo.Novapoint.Properties.Settings.Default.DefaultSelectionWindow;
            // 
            // AutoOpenNewWindow
            // 
            resources.ApplyResources(this.AutoOpenNewWindow, "AutoOpenNewWindow");
            this.AutoOpenNewWindow.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.AutomaticallyOpenNewWinow;
            this.AutoOpenNewWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoOpenNewWindow.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "AutomaticallyOpenNewWinow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AutoOpenNewWindow.Name = "AutoOpenNewWindow";
            this.AutoOpenNewWindow.UseVisualStyleBackColor = true;
            // 
            // LeftHandTraffic
            // 
            resources.ApplyResources(this.LeftHandTraffic, "LeftHandTraffic");
            this.LeftHandTraffic.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.AutomaticallyOpenNewWinow;
            this.LeftHandTraffic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LeftHandTraffic.Name = "LeftHandTraffic";
            this.LeftHandTraffic.UseVisualStyleBackColor = true;
            this.LeftHandTraffic.CheckedChanged += new System.EventHandler(this.LeftHandTraffic_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.LanguageLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.CurrentConfigLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.DefaultSeletionWindowLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.LanguageTextbox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.CurrentConfigTextbox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.DefaultSelectionWindowTextbox, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // AlwaysOpenModelActivePresentations_checkBox
            // 
            resources.ApplyResources(this.AlwaysOpenModelActivePresentations_checkBox, "AlwaysOpenModelActivePresentations_checkBox");
            this.AlwaysOpenModelActivePresentations_checkBox.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.AlwaysOpenActivePresentations;
            this.AlwaysOpenModelActivePresentations_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AlwaysOpenModelActivePresentations_checkBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "AlwaysOpenActivePresentations", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AlwaysOpenModelActivePresentations_checkBox.Name = "AlwaysOpenModelActivePresentations_checkBox";
            this.AlwaysOpenModelActivePresentations_checkBox.UseVisualStyleBackColor = true;
            // 
            // AutoOpenPresentationsAfterFinish_checkBox
            // 
            resources.ApplyResources(this.AutoOpenPresentationsAfterFinish_checkBox, "AutoOpenPresentationsAfterFinish_checkBox");
            this.AutoOpenPresentationsAfterFinish_checkBox.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.AutoOpenPresentations;
            this.AutoOpenPresentationsAfterFinish_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoOpenPresentationsAfterFinish_checkBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "AutoOpenPresentations", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AutoOpenPresentationsAfterFinish_checkBox.Name = "AutoOpenPresentationsAfterFinish_checkBox";
            this.AutoOpenPresentationsAfterFinish_checkBox.UseVisualStyleBackColor = true;
            // 
            // GeneralPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.AlwaysOpenModelActivePresentations_checkBox);
            this.Controls.Add(this.AutoOpenPresentationsAfterFinish_checkBox);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.PresentationForEnumLabel);
            this.Controls.Add(this.EnumPresentation_Description_Code);
            this.Controls.Add(this.EnumPresentation_Code_Description);
            this.Controls.Add(this.propView_PurgeOnLoad);
            this.Controls.Add(this.propView_AllowEditInPropView);
            this.Controls.Add(this.PropView_ShowAttributeWithoutValue);
            this.Controls.Add(this.ShowToolTipModelExplorer);
            this.Controls.Add(this.ShowStatusbarCheckbox);
            this.Controls.Add(this.AutoOpenNewWindow);
            this.Controls.Add(this.LeftHandTraffic);
            this.HeaderText = global::Cyvovo.Novapoint.Properties.Resources.HeaderText_General_Panel;
            this.MenuText = global::Cyvovo.Novapoint.Properties.Resources.MenuText_Environment;
            this.Name = "GeneralPanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// True only while InitPanel loads values; read by every CheckedChanged handler.
        /// </summary>
        private bool isInInit;
        /// <summary>
        /// Becomes true after the first scaled Load and is never reset.
        /// </summary>
        private bool m_HasScaledPanel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox LeftHandTraffic;
        private System.Windows.Forms.CheckBox AutoOpenNewWindow;
        private System.Windows.Forms.TextBox DefaultSelectionWindowTextbox;
        private System.Windows.Forms.Label DefaultSeletionWindowLabel;
        private System.Windows.Forms.CheckBox ShowStatusbarCheckbox;
        private System.Windows.Forms.CheckBox ShowToolTipModelExplorer;
        private System.Windows.Forms.Label CurrentConfigLabel;
        private System.Windows.Forms.Label LanguageLabel;
        private System.Windows.Forms.TextBox CurrentConfigTextbox;
        private System.Windows.Forms.TextBox LanguageTextbox;
        private System.Windows.Forms.CheckBox PropView_ShowAttributeWithoutValue;
        private System.Windows.Forms.CheckBox propView_AllowEditInPropView;
        private System.Windows.Forms.CheckBox propView_PurgeOnLoad;
        private System.Windows.Forms.RadioButton EnumPresentation_Code_Description;
        private System.Windows.Forms.RadioButton EnumPresentation_Description_Code;
        private System.Windows.Forms.Label PresentationForEnumLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox AlwaysOpenModelActivePresentations_checkBox;
        private System.Windows.Forms.CheckBox AutoOpenPresentationsAfterFinish_checkBox;
    }
}
