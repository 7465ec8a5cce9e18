using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// A form that shows a description text for a dialog.
    /// </summary>
    public partial class ReadMoreForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadMoreForm"/> class.
        /// </summary>
        public ReadMoreForm(string showForForm)
        {
            InitializeComponent();
            m_MoreTextBox.Text = "Description for dialog " + showForForm + " is not implemented.";
        }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        private void m_CloseButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The context help ID.
        /// </summary>
        public string ContextHelpID
        {
            get
            {
                // The ID is the full type name, so renaming or moving this class changes it.
                return this.GetType().FullName;
            }
        }

        /// <summary>
        /// Shows the help for this form when the help button is clicked.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            // Cancelling before the base call stops Windows Forms from entering its default
            // question-mark help mode, so only the help request below runs.
            e.Cancel = true;

            base.OnHelpButtonClicked(e);

            HelpUtility.ProcessHelpRequest(this);
        }
    }
}
