using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    /// <summary>
    /// The quantity take-off tool's settings (its definition file, segmentation and report feature types)
    /// shown for editing; what is changed goes straight into the options.
    /// </summary>
    public class QuantityTakeoffSettingsEditor : Form
    {
        public QuantityTakeoffSettingsEditor(QuantityTakeoffToolOptions options)
        {
            Text = "Quantity Take-off Settings";
            ClientSize = new Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = options };
            var close = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(close);
            AcceptButton = close;
        }
    }
}
