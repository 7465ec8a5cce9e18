/*
 * A WinForms user control that edits a NewRoadobjectOptions object through one checkbox and holds
 * that object by reference. The constructor copies GetDateFromTopology into the checkbox, and
 * UpdateToOptions copies it back, so the caller must call UpdateToOptions to commit what the user
 * changed. IsValidation reads and writes the checkbox directly without touching the options.
 * Helper methods parse TextBox text as a double and show parse errors through the error provider,
 * and ChangedNetworkType relays events to subscribers.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// User control for editing new road object options
    /// </summary>
    public class NewRoadobjectSettingUserControl : UserControl
    {
        #region Constructor and destructor
        /// <summary>
        /// Default constructor - keeps a reference to the options
        /// </summary>
        /// <param name="options">Settings for the user control</param>
        public NewRoadobjectSettingUserControl(NewRoadobjectOptions options)
        {
            // The check runs before InitializeComponent, so a null argument fails before any child
            // controls are created.
            if (options == null)
                throw new ArgumentNullException("options");

            // This must run before the checkbox is used below, because the checkbox is created
            // here.
            InitializeComponent();

            //store options
            m_options = options;

            //cache control values
            m_chkGetDateFromTopology.Checked = m_options.GetDateFromTopology;

            //enable/disable controls - based on value of checkbox
            EnableControls(m_chkGetDateFromTopology.Checked);
        }
        #endregion

        #region General methods
        /// <summary>
        /// Update settings - based on user control gui
        /// </summary>
        public void UpdateToOptions()
        {
            // cache parameters
            m_options.GetDateFromTopology = m_chkGetDateFromTopology.Checked;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the date is taken from the topology
        /// </summary>
        public Boolean IsValidation
        {
            // Reads the live checkbox state, which can differ from m_options until UpdateToOptions
            // is called.
            get { return m_chkGetDateFromTopology.Checked; }
            // Assigning a different value raises the checkbox's CheckedChanged event.
            set { m_chkGetDateFromTopology.Checked = value; }
        }
        #endregion

        #region Event methods
        private void m_chkValidateFromTo_CheckedChanged(object sender, EventArgs e)
        {
            //set enabled/disabled
            EnableControls(IsValidation);
        }
        #endregion

        #region Internal and private methods
        private void EnableControls(bool bEnable)
        {

        }

        private void OnChangedNetworkType(object sender, EventArgs e)
        {
            // The null test skips raising when nothing is subscribed; subscribers receive this
            // control as sender and the original event args.
            if (ChangedNetworkType != null)
                ChangedNetworkType(this, e);
        }

        private void FloatEditValidated(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the handler is attached to anything other
            // than a TextBox.
            var tb = (TextBox)sender;
            ValidateFloatEdit(tb, true);
        }

        private bool ValidateFloatEdit(TextBox tb, bool setError)
        {
            double v;
            // The parsed number is discarded; only the success flag is returned.
            return ValidateFloatEdit(tb, setError, out v);
        }

        private bool ValidateFloatEdit(TextBox tb, bool setError, out double value)
        {
            if (tb == null)
                throw new ArgumentNullException("tb");

            // Double.TryParse uses the current culture, so "1,5" can parse differently on
            // different machines; on failure, value is 0.
            var ret = Double.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, ret ? String.Empty : String.Format("'{0}' is not a valid floaValidationg point value.", tb.Text));
            return ret;
        }

        private void m_chkEnableValidation_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region Events
        /// <summary>
        /// Event triggered when network changed
        /// </summary>
        public event EventHandler ChangedNetworkType;
        #endregion

        #region Internal fields
        /// <summary>
        /// The caller's object is shared, so UpdateToOptions changes it in place.
        /// </summary>
        private readonly NewRoadobjectOptions m_options;
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewRoadobjectSettingUserControl));
            this.m_chkGetDateFromTopology = new System.Windows.Forms.CheckBox();
            this.panelHeadingTypeOfSurface = new System.Windows.Forms.Panel();
            this.labelDate = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelHeadingTypeOfSurface.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_chkGetDateFromTopology
            // 
            this.tableLayoutPanel.SetColumnSpan(this.m_chkGetDateFromTopology, 2);
            resources.ApplyResources(this.m_chkGetDateFromTopology, "m_chkGetDateFromTopology");
            this.m_chkGetDateFromTopology.Name = "m_chkGetDateFromTopology";
            this.m_chkGetDateFromTopology.UseVisualStyleBackColor = true;
            this.m_chkGetDateFromTopology.CheckedChanged += new System.EventHandler(this.m_chkEnableValidation_CheckedChanged);
            // 
            // panelHeadingTypeOfSurface
            // 
            resources.ApplyResources(this.panelHeadingTypeOfSurface, "panelHeadingTypeOfSurface");
            this.panelHeadingTypeOfSurface.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel.SetColumnSpan(this.panelHeadingTypeOfSurface, 4);
            this.panelHeadingTypeOfSurface.Controls.Add(this.labelDate);
            this.panelHeadingTypeOfSurface.Name = "panelHeadingTypeOfSurface";
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panelHeadingTypeOfSurface, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.m_chkGetDateFromTopology, 1, 7);
           this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // NewRoadobjectSettingUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "NewRoadobjectSettingUserControl";
            this.panelHeadingTypeOfSurface.ResumeLayout(false);
            this.panelHeadingTypeOfSurface.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox m_chkGetDateFromTopology;
        private System.Windows.Forms.Panel panelHeadingTypeOfSurface;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label labelDate;
    }
}
