/*
 * Asks the user how to proceed with features relative to an area of interest and reports the
 * choice through the form's DialogResult. The constructor fills the message with the feature count
 * and creates three gradient buttons, each docked into a designer panel, with a heading and a
 * description wrapped by MakeMultiline. Each button's click handler sets a different DialogResult:
 * Yes for continue-and-remove, Ignore for continue-with-outside, Retry for the preview button. The
 * caption help button routes to the shared help utility, with the type's full name as the help id.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GradientBackgroundUserControl2 = Cyvovo.Novapoint.GradientBackgroundUserControl3;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Form for validating features against an area of interest.
    /// </summary>
    public class AreaOfInterestInsertValidationForm : System.Windows.Forms.Form, Cyvovo.Core.Configuration.IContextHelp
    {
        /// <summary>
        /// Button for continuing with removal
        /// </summary>
        private GradientBackgroundUserControl2 m_ContinueRemoveButton;
        /// <summary>
        /// Button for continuing with features outside
        /// </summary>
        private GradientBackgroundUserControl2 m_ContinueOutsideButton;
        /// <summary>
        /// Button for cancelling
        /// </summary>
        private GradientBackgroundUserControl2 m_PreviewButton;
        /// <summary>
        /// Indicates result of user action
        /// </summary>
        private DialogResult m_Result;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_FormPanel;

        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Kept only to format label1 in the constructor.
        /// </summary>
        private long m_NumberOfFeatures;
        private System.Windows.Forms.Panel m_PreviewPanel;
        private System.Windows.Forms.Panel m_ContinueRemovePanel;
        private System.Windows.Forms.Panel panel1;
        private Label label2;
        private Panel m_ContinueOutsidePanel;

        public AreaOfInterestInsertValidationForm(long numberOfFeatures)
        {
            // Must run first: it creates label1 and the panels that the following lines fill.
            this.InitializeComponent();

            m_NumberOfFeatures = numberOfFeatures;
            // The count is passed as the first format argument of the resource text.
            this.label1.Text = string.Format(Cyvovo.Novapoint.Properties.Resources.AOIValidation, m_NumberOfFeatures);

            this.m_ContinueRemoveButton = new GradientBackgroundUserControl2();
            this.m_ContinueRemoveButton.HeadingText = Cyvovo.Novapoint.Properties.Resources.AOIContinueRemoveButtonHeader;
            // Descriptions are wrapped to lines of at most 70 characters before display.
            this.m_ContinueRemoveButton.Description1Text = MakeMultiline(Cyvovo.Novapoint.Properties.Resources.AOIContinueRemoveButtonDescription);
            this.m_ContinueRemoveButton.Dock = DockStyle.Fill;
            this.m_ContinueRemovePanel.Controls.Add(m_ContinueRemoveButton);
            this.m_ContinueRemoveButton.Click += new System.EventHandler(this.m_ContinueRemoveButton_Click);

            // This button shows the cancel resource texts, while its click handler sets Retry.
            this.m_PreviewButton = new GradientBackgroundUserControl2();
            this.m_PreviewButton.HeadingText = Cyvovo.Novapoint.Properties.Resources.AOICancelButtonHeader;
            this.m_PreviewButton.Description1Text = MakeMultiline(Cyvovo.Novapoint.Properties.Resources.AOICancelButtonDescription);
            this.m_PreviewButton.Dock = DockStyle.Fill;
            this.m_PreviewPanel.Controls.Add(m_PreviewButton);
            this.m_PreviewButton.Click += new System.EventHandler(this.m_PreviewButton_Click);

            this.m_ContinueOutsideButton = new GradientBackgroundUserControl2();
            this.m_ContinueOutsideButton.HeadingText = Cyvovo.Novapoint.Properties.Resources.AOIContinueOutsideButtonHeader;
            this.m_ContinueOutsideButton.Description1Text = MakeMultiline(Cyvovo.Novapoint.Properties.Resources.ContinueOutsideButtonDescription);
            this.m_ContinueOutsideButton.Dock = DockStyle.Fill;
            this.m_ContinueOutsidePanel.Controls.Add(m_ContinueOutsideButton);
            this.m_ContinueOutsideButton.Click += new System.EventHandler(this.m_ContinueOutsideButton_Click);
        }

        #region Properties

        /// <summary>
        /// Use this property to determine what the user did.
        /// </summary>
        public DialogResult Result
        {
            get
            {
                return m_Result;
            }
        }

        #endregion
        #region Private Methods
        private void F1Clicked(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
        }

        private void m_CancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void m_ContinueRemoveButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and makes this value
            // the return of ShowDialog.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
        }

        private void m_ContinueOutsideButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        }

        private void m_PreviewButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;
        }

        /// <summary>
        /// Splits text into lines of at most 70 characters, breaking at the last space at or before
        /// index 70 and dropping that space. Example: 100 characters whose last such space is at
        /// index 65 give the first 65 characters, a line break, then the remaining 34. Text of 70
        /// characters or fewer comes back with a line break in front of it, and an empty string
        /// returns empty.
        /// </summary>
        private string MakeMultiline(string line)
        {
            string source = line;
            string result = "";
            bool first = true;

            int maxLength = 70;

            while (source.Length > 0)
            {
                if (source.Length <= maxLength)
                {
                    return result + Environment.NewLine + source;
                }

                int i = maxLength;

                // Scans back from index 70 to the nearest space, so the chunk taken is the text
                // before that space.
                while (source[i] != ' ')
                {
                    i--;
                }

                // Line breaks go between chunks, not before the first one.
                if (first)
                {
                    first = false;
                }
                else
                {
                    result += Environment.NewLine;
                }

                result += source.Substring(0, i);
                // Skips the space itself; if it was the last character, source becomes empty and
                // the loop ends returning the chunks gathered so far.
                source = source.Substring(i + 1);
            }

            return result;
        }


        #endregion
        #region IContextHelp Members

        public string ContextHelpID
        {
            // Uses the runtime type name, which does not depend on the Name value set in
            // InitializeComponent.
            get { return this.GetType().FullName; }
        }

        #endregion
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            // This line is needed to hide the little help icon on the form caption bar
            e.Cancel = true;
            // With Cancel set, the base handler does not switch the cursor into help mode; the
            // request goes straight to the help utility with this form as its IContextHelp source.
            base.OnHelpButtonClicked(e);
            Cyvovo.Core.Configuration.HelpUtility.ProcessHelpRequest(this);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container; the gradient buttons live in
            // their panels' Controls collections and are disposed with the form's control tree.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyvovo.Novapoint.Tools.AreaOfInterestInsertValidationForm));
            this.m_FormPanel = new System.Windows.Forms.Panel();
            this.m_ContinueOutsidePanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_PreviewPanel = new System.Windows.Forms.Panel();
            this.m_ContinueRemovePanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_FormPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FormPanel
            // 
            resources.ApplyResources(this.m_FormPanel, "m_FormPanel");
            this.m_FormPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_FormPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FormPanel.Controls.Add(this.m_ContinueOutsidePanel);
            this.m_FormPanel.Controls.Add(this.panel1);
            this.m_FormPanel.Controls.Add(this.m_PreviewPanel);
            this.m_FormPanel.Controls.Add(this.m_ContinueRemovePanel);
            this.m_FormPanel.Controls.Add(this.label1);
            this.m_FormPanel.Name = "m_FormPanel";
            // 
            // m_ContinueOutsidePanel
            // 
            resources.ApplyResources(this.m_ContinueOutsidePanel, "m_ContinueOutsidePanel");
            this.m_ContinueOutsidePanel.Name = "m_ContinueOutsidePanel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // m_PreviewPanel
            // 
            resources.ApplyResources(this.m_PreviewPanel, "m_PreviewPanel");
            this.m_PreviewPanel.Name = "m_PreviewPanel";
            // 
            // m_ContinueRemovePanel
            // 
            resources.ApplyResources(this.m_ContinueRemovePanel, "m_ContinueRemovePanel");
            this.m_ContinueRemovePanel.Name = "m_ContinueRemovePanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // AreaOfInterestInsertValidationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_FormPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AreaOfInterestValidationForm";
            this.ShowIcon = false;
            this.m_FormPanel.ResumeLayout(false);
            this.m_FormPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
