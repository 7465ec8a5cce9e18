/*
 * Asks the user whether to continue with an input of a given size or stop, using two gradient
 * buttons built in code. The constructor wraps each button's description to about 70 characters
 * with MakeMultiline and docks the buttons into their panels. Clicking continue closes the modal
 * dialog with DialogResult.Yes, and the other button closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using log4net;
using Cyvovo.Core.Application;
using System.Reflection;
using GradientBackgroundUserControl2 = Cyvovo.Novapoint.GradientBackgroundUserControl3;

namespace Cyvovo.Novapoint.Tools
{
    public partial class InputSizeValidationForm : Form, IContextHelp
    {
        /// <summary>
        /// The using alias makes GradientBackgroundUserControl2 the same type as
        /// GradientBackgroundUserControl3.
        /// </summary>
        private GradientBackgroundUserControl2 m_ContinueButton;
        private GradientBackgroundUserControl2 m_CancelButton;
        private DialogResult m_Result;
        private Int64 m_Size;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Size"></param>
        public InputSizeValidationForm(Int64 Size)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;

            m_Size = Size;

            m_ContinueButton = new GradientBackgroundUserControl2();
            m_ContinueButton.HeadingText = Properties.Resources.FileSizeContinueButtonHeader;

            m_ContinueButton.Description1Text = MakeMultiline(Properties.Resources.FileSizeContinueButtonDescription);
            m_ContinueButton.Dock = DockStyle.Fill;
            m_ContinuePanel.Controls.Add(m_ContinueButton);
            m_ContinueButton.Click += new EventHandler(m_ContinueButton_Click);

            m_CancelButton = new GradientBackgroundUserControl2();
            m_CancelButton.HeadingText = Properties.Resources.FileSizeCancelButtonHeader;

            m_CancelButton.Description1Text = MakeMultiline(Properties.Resources.FileSizeCancelButtonDescription);
            m_CancelButton.Dock = DockStyle.Fill;
            // The cancel button is placed in m_PreviewPanel.
            m_PreviewPanel.Controls.Add(m_CancelButton);
            m_CancelButton.Click += new EventHandler(m_CancelButton_Click);
        }

        public DialogResult Result
        {
            get
            {
                return m_Result;
            }
        }

        private void F1Clicked(object sender, HelpEventArgs hlpevent)
        {
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            // Continuing yields Yes rather than OK, so callers must test for DialogResult.Yes.
            DialogResult = DialogResult.Yes;
        }

        private void FileValidationHelpRequested(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The designer file attaches this to HelpButtonClicked, so it logs an error each time
            // the help button is pressed.
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Help is not yet implemented.");
        }

        /// <summary>
        /// Breaks at the last space at or before index 70 and drops that space; every piece after
        /// the first, including the final remainder, gets a leading newline, so "abc" becomes a
        /// newline followed by "abc" and an empty string returns empty. Each chunk longer than 70
        /// characters needs a space within its first 71 characters, or the backward scan passes
        /// index 0 and throws IndexOutOfRangeException.
        /// </summary>
        private string MakeMultiline(string line)
        {
            string left = line;
            string result = "";
            bool irst = true;
            int charsPerLine = 70;

            while (left.Length > 0)
            {
                if (left.Length <= charsPerLine)
                {
                    return result + Environment.NewLine + left;
                }
                int i = charsPerLine;
                while (left[i] != ' ')
                {
                    i--;
                }
                if (irst)
                {
                    irst = false;
                }
                else
                {
                    result += Environment.NewLine;
                }

                // Example: a 100-character text whose last space at or before index 70 is at 65
                // gives a first line of 65 characters and leaves 34, which the next pass returns
                // after a newline.
                result += left.Substring(0, i);
                left = left.Substring(i + 1);
                i = 0;
            }
            return result;
        }

        #region IContextHelp

        /// <summary>
        /// Gets the topic ID used to access the help system resources.
        /// </summary>
        public string ContextHelpID
        {
            get
            {
                return GetType().FullName;
            }
        }

        /// <summary>
        /// Called by the system when a help button is pressed.  
        /// </summary>
        /// <param name="e">A System.ComponentModel.CancelEventArgs that contains information related to the help event and allows any listeners to cancel the event so that it is not processed by the application.</param>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            // Cancel is set first to suppress the default help cursor; the base call then raises
            // HelpButtonClicked, so the logging handler above runs before HelpUtility.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        #endregion IContextHelp
    }
}
