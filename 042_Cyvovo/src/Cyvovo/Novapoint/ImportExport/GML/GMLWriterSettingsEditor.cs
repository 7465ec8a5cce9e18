using System;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The settings dialog of a GML export: the general export pages and the page of the application schemas the file
    /// is written by (one address a line: a schema file or a web address), at least one of which must be given.
    /// </summary>
    internal class GMLWriterSettingsEditor : ImExSettingsEditor
    {
        private readonly WriteOptions m_Options;
        private readonly TextBox m_Schemas = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public GMLWriterSettingsEditor(WriteOptions options, ShapeAttributeValueLists valueLists) : base(options)
        {
            m_Options = options;
            m_Schemas.Name = "m_Schemas";
            m_Schemas.Lines = options.Schemas.Select(s => s.Schema).ToArray();
            var browse = new Button { Text = "Add schema file...", AutoSize = true, Dock = DockStyle.Bottom };
            browse.Click += OnBrowse;
            var page = new UserControl();
            page.Controls.Add(m_Schemas);
            page.Controls.Add(browse);
            page.Controls.Add(new Label { Text = "The application schemas the file is written by, one a line (a schema file or its web address):", AutoSize = true, Dock = DockStyle.Top });
            AddControlPanel(page, "Schemas", "Application schemas of the GML file");
        }

        private string[] Addresses
        {
            get { return m_Schemas.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToArray(); }
        }

        private void OnBrowse(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "XML schema (*.xsd)|*.xsd" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    m_Schemas.Lines = Addresses.Concat(new[] { dialog.FileName }).ToArray();
            }
        }

        /// <summary>At least one schema, each an absolute address (a file path is one).</summary>
        protected override bool CanSaveSettings(bool showError = false)
        {
            Uri address;
            if (Addresses.Length > 0 && Addresses.All(a => Uri.TryCreate(a, UriKind.Absolute, out address)))
                return true;
            if (showError)
                VnMessageBox.Show(Resources.InvalidSchemaURI);
            return false;
        }

        protected override bool UpdateDataToOptions(ref ImExNovapointFormatAdapterOptionsBase options)
        {
            m_Options.Schemas.Clear();
            m_Options.Schemas.AddRange(Addresses.Select(a => new SchemaHolder { Schema = a }));
            return base.UpdateDataToOptions(ref options);
        }
    }
}
