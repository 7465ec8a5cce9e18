/*
 * Shows two check boxes for volume tool options: whether to use conversion rules, and whether to
 * convert to proxy features. The rule box is built in code by InitializeComponent2 and placed in
 * the designer's group box. SetValues stores the options object and sets both boxes from it and
 * from the feature count. After that, each toggle of the rule box writes straight into that
 * object, enables or disables the proxy box, and notifies a hosting VolumeSettingDialog.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Beldalio.Extensions.Design.Properties;
namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    public partial class VolumeGeneralSettingControl : UserControl
    {
        CheckBox UseConversionRuleCheckBox;
        private FreeformSurfacesVolumeToolOptions m_Options;
        private CheckBox convertToProxyCheckBox;
        private GroupBox SettingGroupBox;
       
        public VolumeGeneralSettingControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it adds to the group box created there.
            InitializeComponent2();

            convertToProxyCheckBox.Text = "Create unable converted features to be Proxy Features";
        }

        public void SetValues(FreeformSurfacesVolumeToolOptions options,QuadriFeatureSet featureSet)
        {
            // Stored before any Checked change below, because those changes raise the handler,
            // which writes into m_Options.
            m_Options = options;

            // With fewer than two features both boxes are disabled and rules are turned off, while
            // the proxy box keeps its current state.
            if (featureSet.Count < 2)
            {
                UseConversionRuleCheckBox.Enabled = false;
                convertToProxyCheckBox.Enabled = false;
                UseConversionRuleCheckBox.Checked = false;
            }
            else
            {
                convertToProxyCheckBox.Checked = options.DoConvertToProxy;
                UseConversionRuleCheckBox.Checked = options.DoUseConversionRules;
                convertToProxyCheckBox.Enabled = options.DoUseConversionRules;
            }

            // Read-only is applied after the branch above, so it overrides any enabling done
            // there.
            if (m_Options.IsReadOnly)
            {
                UseConversionRuleCheckBox.Enabled = false;
                convertToProxyCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Writes into the passed object, which need not be the one given to SetValues.
        /// </summary>
        public void GetSettings(FreeformSurfacesVolumeToolOptions options)
        {
            options.DoConvertToProxy = convertToProxyCheckBox.Checked;
            options.DoUseConversionRules = UseConversionRuleCheckBox.Checked;
        }
        private void InitializeComponent2()
        {
            this.UseConversionRuleCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            //
            // UseConversionRuleCheckBox
            // 
            this.UseConversionRuleCheckBox.AutoSize = true;
            this.UseConversionRuleCheckBox.Location = new System.Drawing.Point(22, 10);
            this.UseConversionRuleCheckBox.Name = "UseConversionRuleCheckBox";
            this.UseConversionRuleCheckBox.Size = new System.Drawing.Size(169, 17);
            this.UseConversionRuleCheckBox.TabIndex = 0;
            this.UseConversionRuleCheckBox.Text = "Use Conversion Rule";
            this.UseConversionRuleCheckBox.UseVisualStyleBackColor = true;
            
            this.SettingGroupBox.Controls.Add(this.UseConversionRuleCheckBox);
            this.SettingGroupBox.Size = new System.Drawing.Size(357, 60);
            
            this.Name = "VolumeGeneralSettingControl";

            
            this.ResumeLayout(false);
            this.PerformLayout();

            // Wired last, so building the control raises no change before SetValues supplies
            // m_Options.
            UseConversionRuleCheckBox.CheckedChanged += new EventHandler(useconversionRule_CheckedChange);
        }

        private void useconversionRule_CheckedChange(object sender, EventArgs e)
        {
            m_Options.DoUseConversionRules = UseConversionRuleCheckBox.Checked;
            convertToProxyCheckBox.Enabled = UseConversionRuleCheckBox.Checked;
            // Only a parent form of type VolumeSettingDialog is notified.
            if (this.ParentForm != null)
            {
                VolumeSettingDialog tmp = this.ParentForm as VolumeSettingDialog;
                if (tmp != null)
                    tmp.useConversionRuleChecked(UseConversionRuleCheckBox.Checked);
            }
        }
    }
}
