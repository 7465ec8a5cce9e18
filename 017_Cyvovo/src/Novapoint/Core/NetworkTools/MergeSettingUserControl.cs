/*
 * Shows the three integer settings of a MergeOptions instance in text boxes and writes edited
 * values back into that same instance. The constructor copies each option into its box, and each
 * box's Validated event runs a TryParse that sets or clears an error marker beside the box.
 * Nothing is stored until UpdateToOptions is called, so the expected order is: construct with the
 * options, let the user edit, then call UpdateToOptions to commit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// The Options user control for the Merge tool
    /// </summary>
    public class MergeSettingUserControl : UserControl
    {
        #region -- Non-Public Members - Instance ---------------------------------
        /// <summary>
        /// Holds the caller's own object, so writes in UpdateToOptions are visible to whoever
        /// passed it in.
        /// </summary>
        private readonly Cyvovo.Novapoint.Core.NetworkTools.MergeOptions m_options;

        #endregion -- Non-Public Members - Instance ------------------------------

        #region -- Construction/Destruction --------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeSettingUserControl"/> class.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <exception cref="ArgumentNullException">options</exception>
        public MergeSettingUserControl(MergeOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Must run before the text boxes are filled, because it is what creates them.
            InitializeComponent();
            m_options = options;
            m_txtGeometrySearchDistance.Text = m_options.GeometrySearchDistance.ToString();
            m_txtMaxConnectionPointVariance.Text = m_options.MaxConnectionPointVariance.ToString();
            m_chkQualityCorrectionAlertDistance.Text = m_options.QualityCorrectionAlertDistance.ToString();
        }

        #endregion -- Construction/Destruction -----------------------------------

        #region -- Public Methods ------------------------------------------------

        /// <summary>
        /// Update the the options from the current selection.
        /// </summary>
        public void UpdateToOptions()
        {
            // Convert.ToInt32 throws on empty, non-numeric or out-of-range text, and the error
            // markers are not consulted here. Earlier assignments stay applied when a later one
            // throws: if the second box holds "abc", GeometrySearchDistance has already been
            // changed when the exception leaves.
            m_options.GeometrySearchDistance = Convert.ToInt32(m_txtGeometrySearchDistance.Text);
            m_options.MaxConnectionPointVariance = Convert.ToInt32(m_txtMaxConnectionPointVariance.Text);
            m_options.QualityCorrectionAlertDistance = Convert.ToInt32(m_chkQualityCorrectionAlertDistance.Text);
        }

        #endregion -- Public Methods ---------------------------------------------

        #region -- Non-Public Methods --------------------------------------------

        /// <summary>
        /// Shared handler for all three boxes; the cast relies on it being attached only to TextBox
        /// controls.
        /// </summary>
        private void IntEditValidated(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;

            ValidateIntEdit(tb, true);
        }

        private bool ValidateIntEdit(TextBox tb, bool setError)
        {
            int value;

            return ValidateIntEdit(tb, setError, out value);
        }

        /// <summary>
        /// The value overload reports the parsed number, while the two-argument overload discards
        /// it and keeps only the success flag.
        /// </summary>
        private bool ValidateIntEdit(TextBox tb, bool setError, out int value)
        {
            if (tb == null)
            {
                throw new ArgumentNullException("tb");
            }

            // "12" gives true and 12; "7.5" or "" gives false and 0.
            bool success = Int32.TryParse(tb.Text, out value);

            if (setError)
            {
                // An empty string removes any earlier marker; on failure the box's text is passed
                // as the format argument of the combined resource message.
                errorProvider.SetError(tb, success ? String.Empty : String.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Int, tb.Text));
            }

            return success;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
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
        /// Initialize all components in the view
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeSettingUserControl));
            this.panelHeadingBuilding = new System.Windows.Forms.Panel();
            this.labelMergeGeometry = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_labelGeometrySearchDistance = new System.Windows.Forms.Label();
            this.m_labelMaxConnectionPointVariance = new System.Windows.Forms.Label();
            this.m_labelQualityCorrectionAlertDistance = new System.Windows.Forms.Label();
            this.m_txtGeometrySearchDistance = new System.Windows.Forms.TextBox();
            this.m_txtMaxConnectionPointVariance = new System.Windows.Forms.TextBox();
            this.m_chkQualityCorrectionAlertDistance = new System.Windows.Forms.TextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelHeadingBuilding.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeadingBuilding
            // 
            resources.ApplyResources(this.panelHeadingBuilding, "panelHeadingBuilding");
            this.panelHeadingBuilding.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel.SetColumnSpan(this.panelHeadingBuilding, 4);
            this.panelHeadingBuilding.Controls.Add(this.labelMergeGeometry);
            this.panelHeadingBuilding.Name = "panelHeadingBuilding";
            // 
            // labelMergeGeometry
            // 
            resources.ApplyResources(this.labelMergeGeometry, "labelMergeGeometry");
            this.labelMergeGeometry.BackColor = System.Drawing.Color.Transparent;
            this.labelMergeGeometry.Name = "labelMergeGeometry";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panelHeadingBuilding, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.m_labelGeometrySearchDistance, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.m_labelMaxConnectionPointVariance, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.m_labelQualityCorrectionAlertDistance, 2, 6);
            this.tableLayoutPanel.Controls.Add(this.m_txtGeometrySearchDistance, 3, 4);
            this.tableLayoutPanel.Controls.Add(this.m_txtMaxConnectionPointVariance, 3, 5);
            this.tableLayoutPanel.Controls.Add(this.m_chkQualityCorrectionAlertDistance, 3, 6);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // m_labelGeometrySearchDistance
            // 
            resources.ApplyResources(this.m_labelGeometrySearchDistance, "m_labelGeometrySearchDistance");
            this.m_labelGeometrySearchDistance.Name = "m_labelGeometrySearchDistance";
            // 
            // m_labelMaxConnectionPointVariance
            // 
            resources.ApplyResources(this.m_labelMaxConnectionPointVariance, "m_labelMaxConnectionPointVariance");
            this.m_labelMaxConnectionPointVariance.Name = "m_labelMaxConnectionPointVariance";
            // 
            // m_labelQualityCorrectionAlertDistance
            // 
            resources.ApplyResources(this.m_labelQualityCorrectionAlertDistance, "m_labelQualityCorrectionAlertDistance");
            this.m_labelQualityCorrectionAlertDistance.Name = "m_labelQualityCorrectionAlertDistance";
            // 
            // m_txtGeometrySearchDistance
            // 
            resources.ApplyResources(this.m_txtGeometrySearchDistance, "m_txtGeometrySearchDistance");
            this.m_txtGeometrySearchDistance.Name = "m_txtGeometrySearchDistance";
            this.m_txtGeometrySearchDistance.Validated += new System.EventHandler(this.IntEditValidated);
            // 
            // m_txtMaxConnectionPointVariance
            // 
            resources.ApplyResources(this.m_txtMaxConnectionPointVariance, "m_txtMaxConnectionPointVariance");
            this.m_txtMaxConnectionPointVariance.Name = "m_txtMaxConnectionPointVariance";
            this.m_txtMaxConnectionPointVariance.Validated += new System.EventHandler(this.IntEditValidated);
            // 
            // m_chkQualityCorrectionAlertDistance
            // 
            resources.ApplyResources(this.m_chkQualityCorrectionAlertDistance, "m_chkQualityCorrectionAlertDistance");
            this.m_chkQualityCorrectionAlertDistance.Name = "m_chkQualityCorrectionAlertDistance";
            this.m_chkQualityCorrectionAlertDistance.Validated += new System.EventHandler(this.IntEditValidated);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // MergeSettingUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "MergeSettingUserControl";
            this.panelHeadingBuilding.ResumeLayout(false);
            this.panelHeadingBuilding.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelHeadingBuilding;
        private System.Windows.Forms.Label labelMergeGeometry;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label m_labelGeometrySearchDistance;
        private System.Windows.Forms.Label m_labelMaxConnectionPointVariance;
        private System.Windows.Forms.Label m_labelQualityCorrectionAlertDistance;
        private System.Windows.Forms.TextBox m_txtGeometrySearchDistance;
        private System.Windows.Forms.TextBox m_txtMaxConnectionPointVariance;
        /// <summary>
        /// Despite its prefix this is a TextBox carrying QualityCorrectionAlertDistance, validated
        /// like the other two.
        /// </summary>
        private System.Windows.Forms.TextBox m_chkQualityCorrectionAlertDistance;
        #endregion -- Non-Public Methods -----------------------------------------
    }
}
