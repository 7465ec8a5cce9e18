using System.Net;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Asks the user for the port the Novapoint server (which client programs connect to) listens on.
    /// </summary>
    public class PortSelectionForm : Form
    {
        private readonly NumericUpDown m_PortUpDown = new NumericUpDown { Minimum = 1, Maximum = IPEndPoint.MaxPort, Value = 49152, Width = 100 };

        public PortSelectionForm()
        {
            Text = "Server Port";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = "No free port was found for the server. Port to listen on:" }, 0, 0);
            layout.SetColumnSpan(layout.GetControlFromPosition(0, 0), 2);
            layout.Controls.Add(m_PortUpDown, 0, 1);
            layout.Controls.Add(new FlowLayoutPanel { AutoSize = true, Controls = { okButton, cancelButton } }, 1, 2);
            Controls.Add(layout);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The port the user chose.
        /// </summary>
        public int Port
        {
            get { return (int)m_PortUpDown.Value; }
        }
    }
}
