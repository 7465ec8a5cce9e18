/*
 * Lets the user choose the schema a GeoPackage is written by: an installed catalogue from a
 * drop-down list, or a template file that is typed in or browsed for. The constructor builds a
 * three-column table of two radio buttons, the list and the file box, fills the list from the
 * global type registries and preselects everything from the options. SaveToTask writes the chosen
 * alternative back into the same WriteOptions object and clears the other one. It then returns the
 * options' own IsSettingsOk verdict.
 */
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.ImportExport.GPKG.Properties;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    /// <summary>
    /// The writer settings' schema page: the feature catalogue the GeoPackage is written by, either one of the
    /// installed GeoPackage catalogues or a template GeoPackage file whose catalogue is installed for it.
    /// </summary>
    public class WriteSchemaEditorControl : UserControl
    {
        private readonly WriteOptions m_options;
        private readonly RadioButton m_installed = new RadioButton { Text = Resources.InstalledCatalogue, AutoSize = true };
        private readonly RadioButton m_template = new RadioButton { Text = Resources.TemplateFile, AutoSize = true };
        private readonly ComboBox m_catalogues = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox m_templateFile = new TextBox { Dock = DockStyle.Fill };
        private readonly Button m_browse = new Button { Text = Resources.Browse, AutoSize = true };

        public WriteSchemaEditorControl(WriteOptions options)
        {
            m_options = options;
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, RowCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.Controls.Add(m_installed, 0, 0);
            layout.Controls.Add(m_catalogues, 1, 0);
            layout.Controls.Add(m_template, 0, 1);
            layout.Controls.Add(m_templateFile, 1, 1);
            layout.Controls.Add(m_browse, 2, 1);
            Controls.Add(layout);

            m_catalogues.DisplayMember = "Name";
            m_catalogues.Items.AddRange(GlobalSettings.GetAvailableTypeRegistries().Cast<object>().ToArray());
            // Selects the listed catalogue with the same PersistentId as the options' catalogue.
            // With no catalogue in the options, or no match, the result is null and the list shows
            // nothing.
            m_catalogues.SelectedItem = m_catalogues.Items.Cast<FeatureCatalogueInfo>().FirstOrDefault(fc => options.SelectedFeatureCatalog != null && fc.PersistentId == options.SelectedFeatureCatalog.PersistentId);
            m_templateFile.Text = options.TemplateGpkgFile;
            // A stored catalogue wins over a template file. When neither is set, for example both
            // are null, the installed choice is checked by default.
            m_installed.Checked = options.SelectedFeatureCatalog != null || string.IsNullOrEmpty(options.TemplateGpkgFile);
            m_template.Checked = !m_installed.Checked;
            m_browse.Click += (sender, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = Resources.GpkgFilter })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        m_templateFile.Text = dialog.FileName;
                        // Both radio buttons share the layout panel as parent, so checking this
                        // one unchecks the installed one.
                        m_template.Checked = true;
                    }
                }
            };
        }

        /// <summary>
        /// Hands the chosen catalogue or template file to the options; false when the choice is not a valid schema.
        /// </summary>
        public bool SaveToTask()
        {
            if (m_installed.Checked)
            {
                // The cast gives null when nothing is selected, and IsSettingsOk then judges that
                // empty choice.
                m_options.SelectedFeatureCatalog = m_catalogues.SelectedItem as FeatureCatalogueInfo;
                m_options.TemplateGpkgFile = null;
            }
            else
            {
                m_options.SelectedFeatureCatalog = null;
                // Trimming keeps stray spaces around a typed path out of the stored file name.
                m_options.TemplateGpkgFile = m_templateFile.Text.Trim();
            }
            return m_options.IsSettingsOk;
        }
    }
}
