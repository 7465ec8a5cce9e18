using System.Windows.Forms;
using Cyvovo.Novapoint.Core.PresentAs;

namespace Cyvovo.Beldalio.WindowPlugin
{
    /// <summary>
    /// The export options page of the field code editor: whether objects no field code classifies are left out of the
    /// DWG (<see cref="PresentAsDwgOptions.DoesNotExportUnClassifiedObject"/>).
    /// </summary>
    public class FieldCodeExportOptionEditor : UserControl
    {
        private readonly PresentAsDwgOptions m_options;
        private readonly CheckBox m_doesNotExportUnClassified;

        public FieldCodeExportOptionEditor(PresentAsDwgOptions options)
        {
            m_options = options;
            m_doesNotExportUnClassified = new CheckBox
            {
                Text = "Do not export objects without a field code",
                AutoSize = true,
                Location = new System.Drawing.Point(12, 12),
                Checked = options.DoesNotExportUnClassifiedObject
            };
            Controls.Add(m_doesNotExportUnClassified);
        }

        /// <summary>
        /// Writes the page's choice into the options.
        /// </summary>
        public void SaveToOptions()
        {
            m_options.DoesNotExportUnClassifiedObject = m_doesNotExportUnClassified.Checked;
        }
    }
}
