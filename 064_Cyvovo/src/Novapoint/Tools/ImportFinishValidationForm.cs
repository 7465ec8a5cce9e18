using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Asked when an import's conversion dropped objects: go on with what was converted (OK), look at the
    /// converted objects first (Retry), or drop the import (Cancel).
    /// </summary>
    public class ImportFinishValidationForm : Form
    {
        /// <summary>
        /// Tells the user that some of the <paramref name="readCount"/> objects read were not converted.
        /// </summary>
        public ImportFinishValidationForm(int readCount)
        {
            Text = Resources.PreviewConverted;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 130);

            var message = new Label
            {
                Text = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", Resources.AllObjectsNotConverted, readCount),
                Location = new Point(12, 12),
                Size = new Size(436, 60)
            };
            var continueButton = new Button { Text = Resources.NovapointDeleteSupport_DisconnectFeaturesFromNetwork_Continue, DialogResult = DialogResult.OK, Location = new Point(130, 90), Size = new Size(100, 26) };
            var previewButton = new Button { Text = Resources.PreviewConverted, DialogResult = DialogResult.Retry, Location = new Point(238, 90), Size = new Size(100, 26) };
            var cancelButton = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(346, 90), Size = new Size(100, 26) };
            Controls.AddRange(new Control[] { message, continueButton, previewButton, cancelButton });
            AcceptButton = continueButton;
            CancelButton = cancelButton;
        }
    }
}
