/*
 * Shows a modal warning that displays a caller-supplied message, a "don't show again" checkbox and
 * two buttons. Both buttons share one click handler: if the checkbox is ticked it saves the
 * suppression setting, then closes the form, and the options button also opens the options
 * afterwards. The message box grows its height to fit the text it holds.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Actions;

namespace Cyvovo.Novapoint.Forms
{
    public partial class MessageBoxPathTooLongForm : Form
    {
        public MessageBoxPathTooLongForm(string message)
        {
            InitializeComponent();
            // The message is shown in a read-only, borderless rich text box so it can be selected
            // but not edited.
            this.richTextBoxWarningMessage.Text = message;
            this.checkBoxToggleWarningMessageBox.Text = Properties.Resources.MessageBoxPathWarningCheckBoxText;
            this.m_CloseButton.Click += new EventHandler(this.Form_EventHandlerButtonClick);
            this.m_ShowOptionsButton.Click += new EventHandler(this.Form_EventHandlerButtonClick);
            this.richTextBoxWarningMessage.ContentsResized += new ContentsResizedEventHandler(this.Rtb_ContentResized);

            this.richTextBoxWarningMessage.TabStop = false;
            m_CloseButton.Focus();
        }

        private void Form_EventHandlerButtonClick(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                if (checkBoxToggleWarningMessageBox.Checked)
                {
                    // Saved at once so the choice persists even if the options that open next are
                    // cancelled.
                    Properties.Settings.Default.DontShowWorksetPathTooLongWarning = true;
                    Properties.Settings.Default.Save();
                }
                // Buttons are told apart by their Name; the form is closed before the options are
                // opened.
                if (button.Name == m_ShowOptionsButton.Name)
                {
                    Close();
                    OptionActions.ShowOptions();
                }
                else
                    Close();
            }
        }

        private void Rtb_ContentResized(object sender, ContentsResizedEventArgs e)
        {
            RichTextBox richtb = (RichTextBox)sender;
            // Sizes the box to its content plus a 5 pixel margin, e.g. a 40 pixel text block gives
            // a 45 pixel box.
            richtb.Height = e.NewRectangle.Height + 5;
        }
    }
}
