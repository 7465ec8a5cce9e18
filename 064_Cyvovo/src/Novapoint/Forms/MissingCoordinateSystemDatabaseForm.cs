/*
 * Dialog telling the user that coordinate system files are missing. It offers a link label that
 * opens its own text through the shell, and an Ignore button that closes it. On load it picks its
 * message based on whether ModelName was set, then scales its height to the main form's DPI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Forms
{
    public partial class MissingCoordinateSystemDatabaseForm : Form
    {
        /// <summary>
        /// Set this before the form is shown, because the Load handler reads it to choose the
        /// message.
        /// </summary>
        public string ModelName { get; set; } = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public MissingCoordinateSystemDatabaseForm()
        {
            InitializeComponent();
        }

        private void m_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link label's text is passed straight to the shell, so that text is what gets
            // opened.
            System.Diagnostics.Process.Start(m_LinkLabel.Text);
        }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MissingCoordinateSystemDatabaseForm_Load(object sender, EventArgs e)
        {
            this.m_OkButton.Text = Properties.Resources.Ignore;

            if (!string.IsNullOrEmpty(ModelName))
            {
                // Only the file name part of ModelName is shown, so a full path is shortened to
                // its last segment.
                m_Label.Text = "The model \"" + System.IO.Path.GetFileName(ModelName) + "\" uses a coordinate\r\n" +
                    "system that requires files from the Brimeto Coordinate System Database.";
            }
            else
            {
                m_Label.Text = "Can not open the Brimeto Coordinate System Database.\r\n" +
                    "Is the Brimeto Coordinate System Manager installed?";
            }

            // Only the height is scaled, and it uses the main form's DPI, so
            // ApplicationBase.Instance.MainForm must exist when this runs.
            int deviceDpi = ApplicationBase.Instance.MainForm.DeviceDpi;
            int height = ScaleHelper.ScaleValue(this.Height, deviceDpi);
            this.Size = new Size(this.Width, height);
        }
    }
}
