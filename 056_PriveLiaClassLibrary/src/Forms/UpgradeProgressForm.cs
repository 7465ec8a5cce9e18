using System.Drawing;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Shown while a tunnel task is upgraded to this program's version; closed by the caller when the
    /// upgrade is done.
    /// </summary>
    public class UpgradeProgressForm : Form
    {
        public UpgradeProgressForm()
        {
            Label label = new Label();
            ProgressBar bar = new ProgressBar();
            SuspendLayout();
            label.Text = "Upgrading the tunnel task to the current version...";
            label.Location = new Point(12, 12);
            label.Size = new Size(360, 20);
            bar.Style = ProgressBarStyle.Marquee;
            bar.Location = new Point(12, 40);
            bar.Size = new Size(360, 20);
            ClientSize = new Size(384, 74);
            Controls.Add(label);
            Controls.Add(bar);
            Text = "Version upgrade";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
