/*
 * Settings panel for what happens after a model is uploaded to a server, built on the shared 3D
 * and plan layout. StartupInit and Reset both copy the UploadedToServer settings into the controls
 * through InitPanel before calling the base. UpdateAppSettings copies the control values back into
 * the same eight settings and always reports success.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

using DefaultRules = Cyvovo.Novapoint.Properties.Settings;

namespace Cyvovo.Novapoint.Core.UI {
    public class DefaultDrawingRulesServerUploadedPanel : DefaultDrawingRulesServerActivities {
        /// <summary>
        /// Runs after the base constructor, so the menu and header texts set here replace the ones
        /// the base layout set.
        /// </summary>
        public DefaultDrawingRulesServerUploadedPanel() {
            MenuText = Cyvovo.Novapoint.Properties.Resources.MenuText_Server;
            HeaderText = Cyvovo.Novapoint.Properties.Resources.HeaderText_Sharing_Tools;

            InitializeComponent();

            // Combo widths and button sizes come from the resources in pixels and are scaled here
            // for the control's display.
            comboBox3dPresentationStyles.Width = ScaleHelper.ScaleValue(comboBox3dPresentationStyles.Width, comboBox3dPresentationStyles);
            comboBoxPlanPresentationStyles.Width = ScaleHelper.ScaleValue(comboBoxPlanPresentationStyles.Width, comboBoxPlanPresentationStyles);
            ScaleHelper.ScaleSize(button3dBackgroundColour);
            ScaleHelper.ScaleSize(buttonPlanBackgroundColour);
        }

        public override bool StartupInit() {
            InitPanel();
            return base.StartupInit();
        }

        public override bool Reset() {
            InitPanel();
            return base.Reset();
        }

        /// <summary>
        /// A style setting that is not among the configured rules selects the first one in the
        /// list, so it is not kept until UpdateAppSettings saves the new choice.
        /// </summary>
        void InitPanel() {
            BackgroundColour3D = DefaultRules.Default.UploadedToServer_3D_BackgroundColour_Argb;
            PresentationStyle3D = DefaultRules.Default.UploadedToServer_3D_PresentationStyle;
            AutoOpen3D = DefaultRules.Default.UploadedToServer_3D_AutoOpen;
            checkBox3dZoomChanges.Checked = DefaultRules.Default.UploadedToServer_3D_ZoomChanges;

            BackgroundColourPlan = DefaultRules.Default.UploadedToServer_PlanWindow_BackgroundColour_Argb;
            PresentationStylePlan = DefaultRules.Default.UploadedToServer_PlanWindow_PresentationStyle;
            AutoOpenPlan = DefaultRules.Default.UploadedToServer_PlanWindow_AutoOpen;
            checkBoxPlanZoomChanges.Checked = DefaultRules.Default.UploadedToServer_PlanWindow_ZoomChanges;
        }

        /// <summary>
        /// The style values come from PresentationStyle3D and PresentationStylePlan, so an empty
        /// list saves the combo Text.
        /// </summary>
        public override bool UpdateAppSettings() {
            DefaultRules.Default.UploadedToServer_3D_BackgroundColour_Argb = BackgroundColour3D;
            DefaultRules.Default.UploadedToServer_3D_PresentationStyle = PresentationStyle3D;
            DefaultRules.Default.UploadedToServer_3D_AutoOpen = AutoOpen3D;
            DefaultRules.Default.UploadedToServer_3D_ZoomChanges = checkBox3dZoomChanges.Checked;

            DefaultRules.Default.UploadedToServer_PlanWindow_BackgroundColour_Argb = BackgroundColourPlan;
            DefaultRules.Default.UploadedToServer_PlanWindow_PresentationStyle = PresentationStylePlan;
            DefaultRules.Default.UploadedToServer_PlanWindow_AutoOpen = AutoOpenPlan;
            DefaultRules.Default.UploadedToServer_PlanWindow_ZoomChanges = checkBoxPlanZoomChanges.Checked;

            return true;
        }

        /// <summary>
        /// Applies this panel's own resources over the base layout, changing only the zoom
        /// checkboxes and the panel itself.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultDrawingRulesServerUploadedPanel));
            this.SuspendLayout();
            // 
            // checkBox3dZoomChanges
            // 
            resources.ApplyResources(this.checkBox3dZoomChanges, "checkBox3dZoomChanges");
            this.checkBox3dZoomChanges.Name = "checkBox3dZoomChanges";
            this.checkBox3dZoomChanges.UseVisualStyleBackColor = true;
            // 
            // checkBoxPlanZoomChanges
            // 
            resources.ApplyResources(this.checkBoxPlanZoomChanges, "checkBoxPlanZoomChanges");
            this.checkBoxPlanZoomChanges.Name = "checkBoxPlanZoomChanges";
            this.checkBoxPlanZoomChanges.UseVisualStyleBackColor = true;
            // 
            // DefaultDrawingRulesServerUploadedPanel
            // 
            this.Name = "DefaultDrawingRulesServerUploadedPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
