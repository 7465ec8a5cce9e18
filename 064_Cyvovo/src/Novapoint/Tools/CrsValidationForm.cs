using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Tells that the model read could not be copied into the destination model because their coordinate
    /// systems do not go together: the input CRS is to be mapped to the model's by hand.
    /// </summary>
    public class CrsValidationForm : Form
    {
        /// <summary>
        /// Names the source model's and the destination model's projected CRS.
        /// </summary>
        public CrsValidationForm(string sourceCrs, string destinationCrs)
        {
            Text = Resources.CrsValidationDialogGHeading;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 110);

            var message = new Label
            {
                Text = string.Format(CultureInfo.CurrentCulture, "{0}\n{1} -> {2}", Resources.CrsValidationDialogGDescription, sourceCrs, destinationCrs),
                Location = new Point(12, 12),
                Size = new Size(376, 50)
            };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(288, 72), Size = new Size(100, 26) };
            Controls.AddRange(new Control[] { message, okButton });
            AcceptButton = okButton;
            CancelButton = okButton;
        }
    }
}
