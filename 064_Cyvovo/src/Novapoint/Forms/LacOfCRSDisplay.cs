/*
 * Shows caller-supplied text in a rich text box; SetText replaces all of it, and the close button
 * shuts the form.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms
{
    public partial class LacOfCRSDisplay : Form
    {
        public LacOfCRSDisplay()
        {
            InitializeComponent();
        }

        public void SetText(string text)
        {
            m_TextBox_CRSText.Text = text;
        }

        private void m_button_close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
