/*
 * Options panel that wraps a geodetic parameters selector set to vertical parameters and passes
 * the panel's lifecycle calls on to it. StartupInit and Reset refresh the selector's display, and
 * UpdateAppSettings saves its options before the base update runs.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeodeticVerticalParametersSelectorOptionPanel : Cyvovo.Core.UI.OptionsPanel
    {
        private System.ComponentModel.IContainer components;
        private GeodeticParametersSelectorUserControl geodeticParametersSelectorUserControl1;

        /// <summary>
        /// Runs after InitializeComponent, so the resource strings here replace the literal header
        /// and menu text set there.
        /// </summary>
        public GeodeticVerticalParametersSelectorOptionPanel():base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            InitializeComponent();
            PopUpCandidate = true;
            ProxyDescription = Cyvovo.Novapoint.Properties.Resources.GeodeticVerticalParametersSelectorOptionPanel_Description;
            HeaderText = Cyvovo.Novapoint.Properties.Resources.GeodeticVerticalParametersSelectorOptionPanel_HeaderText;
            MenuText = Cyvovo.Novapoint.Properties.Resources.OptionsCategory_SpatialReferenceSystem;
        }

        public override bool StartupInit()
        {
            geodeticParametersSelectorUserControl1.UpdateUI();
            return base.StartupInit();
        }

        public override bool Reset()
        {
            geodeticParametersSelectorUserControl1.UpdateUI();
            return base.Reset();
        }

        /// <summary>
        /// The selector saves first, so the base update sees its stored options.
        /// </summary>
        public override bool UpdateAppSettings()
        {
            geodeticParametersSelectorUserControl1.SaveOptions();
            return base.UpdateAppSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeodeticVerticalParametersSelectorOptionPanel));
            this.SuspendLayout();
            this.geodeticParametersSelectorUserControl1 = new GeodeticParametersSelectorUserControl();
            // 
            // geodeticParametersSelectorUserControl1
            // 
            this.geodeticParametersSelectorUserControl1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.geodeticParametersSelectorUserControl1, "geodeticParametersSelectorUserControl1");
            this.geodeticParametersSelectorUserControl1.GeodeticParameterType = Quadri.GeodeticParameters.GeodeticParameterTypes.Vertical;
            this.geodeticParametersSelectorUserControl1.Name = "geodeticParametersSelectorUserControl1";
            // 
            // GeodeticVerticalParametersSelectorOptionPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.geodeticParametersSelectorUserControl1);
            this.HeaderText = "Vertical CRS";
            this.MenuText = "Spatial reference system";
            this.Name = "GeodeticVerticalParametersSelectorOptionPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
    }
}
