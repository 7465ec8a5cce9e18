using System.Windows.Forms;
using Cyvovo.Novapoint.ImportExport.IFC.Properties;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// IFC read settings page: whether the import makes associations between the objects it reads.
	/// </summary>
	internal class AssociationAndOther : UserControl
	{
		private readonly ReadOptions m_options;
		private readonly CheckBox m_chkCreateAssociation;

		public AssociationAndOther(ReadOptions options)
		{
			m_options = options;
			var header = new Label { Text = Resources.CreateAssociationHeader, Dock = DockStyle.Top, AutoSize = true };
			m_chkCreateAssociation = new CheckBox { Text = Resources.CreateAssociation, Dock = DockStyle.Top, AutoSize = true,
				Checked = options.IfcImportOptions.MakeAssociation };
			Controls.Add(m_chkCreateAssociation);
			Controls.Add(header);
		}

		/// <summary>
		/// Writes the page's choice into the import options.
		/// </summary>
		public void UpdateToOptions()
		{
			m_options.IfcImportOptions.MakeAssociation = m_chkCreateAssociation.Checked;
		}
	}
}
