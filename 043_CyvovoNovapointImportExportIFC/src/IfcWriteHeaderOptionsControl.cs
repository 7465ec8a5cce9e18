using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// IFC export settings page: the schema version and the file's header texts (project, site, building, author,
	/// organisation, address), and whether field codes are written.
	/// </summary>
	internal class IfcWriteHeaderOptionsControl : UserControl
	{
		private readonly WriteOptions m_options;
		private readonly ComboBox m_cbVersion = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
		private readonly CheckBox m_chkFieldCodes = new CheckBox { Text = "Write field codes", AutoSize = true };
		private readonly TableLayoutPanel m_table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoScroll = true };
		private readonly TextBox[] m_texts;

		/// <summary>
		/// The header texts: their labels and the export options they are kept in.
		/// </summary>
		private static readonly string[][] Fields =
		{
			new[] { "Project name", "ProjectName" }, new[] { "Site name", "SiteName" }, new[] { "Building name", "BuildingName" },
			new[] { "Author", "AuthorName" }, new[] { "Organization", "OrganizationName" }, new[] { "Originating system", "OriginatingSystem" },
			new[] { "Authorization", "AuthorizationName" }, new[] { "Preprocessor version", "PreprocessorVersion" }, new[] { "Description", "Desc" },
			new[] { "Address type", "AddressType" }, new[] { "Internal location", "InternalLocaltion" }, new[] { "Address", "Address" },
			new[] { "Postal box", "PostalBox" }, new[] { "Town", "Town" }, new[] { "Region", "Region" },
			new[] { "Postal code", "PostalCode" }, new[] { "Country", "Country" },
		};

		/// <summary>
		/// Raised when field codes are turned on or off.
		/// </summary>
		public event EventHandler<ValueChangedArgs<bool>> EnableFieldCodesChanged;

		public IfcWriteHeaderOptionsControl(WriteOptions options)
		{
			m_options = options;
			AddRow("Schema version", m_cbVersion);
			m_cbVersion.Items.AddRange(options.SupportedVersions.ToArray());
			m_cbVersion.SelectedItem = options.IfcExportOptions.SchemaVersion;
			m_texts = new TextBox[Fields.Length];
			for (int i = 0; i < Fields.Length; i++)
			{
				m_texts[i] = new TextBox { Width = 300, Text = (string)typeof(IfcExportOptionsWrapper).GetProperty(Fields[i][1]).GetValue(options.IfcExportOptions) };
				AddRow(Fields[i][0], m_texts[i]);
			}
			m_chkFieldCodes.Checked = options.EnableFieldCodes;
			m_chkFieldCodes.CheckedChanged += (sender, e) =>
				EnableFieldCodesChanged?.Invoke(this, new ValueChangedArgs<bool>(!m_chkFieldCodes.Checked, m_chkFieldCodes.Checked));
			AddRow("", m_chkFieldCodes);
			Controls.Add(m_table);
		}

		private void AddRow(string label, Control control)
		{
			m_table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			m_table.Controls.Add(control);
		}

		/// <summary>
		/// Writes the page's values into the export options.
		/// </summary>
		public void UpdateToOptions()
		{
			if (m_cbVersion.SelectedItem != null)
			{
				m_options.SelectedVersion = (string)m_cbVersion.SelectedItem;
				m_options.IfcExportOptions.SchemaVersion = m_options.SelectedVersion;
			}
			for (int i = 0; i < Fields.Length; i++)
			{
				typeof(IfcExportOptionsWrapper).GetProperty(Fields[i][1]).SetValue(m_options.IfcExportOptions, m_texts[i].Text);
			}
			m_options.EnableFieldCodes = m_chkFieldCodes.Checked;
		}
	}
}
