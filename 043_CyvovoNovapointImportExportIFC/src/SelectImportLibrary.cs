/*
 * Dialog offering every ImporterType value in a drop-down list and preselecting the passed value;
 * SelectedType returns the chosen one.
 */
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.ImportExport.IFC;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	public partial class SelectImportLibrary : Form
	{
		public SelectImportLibrary(ImporterType type)
		{
			this.InitializeComponent();

			var allValues = typeof(ImporterType).GetEnumValues().Cast<object>().ToArray();

			m_cbLib.Items.AddRange(allValues);

			this.m_cbLib.SelectedItem = type;
		}

		/// <summary>
		/// Items are the boxed enum values themselves, so the cast back to ImporterType succeeds.
		/// </summary>
		public ImporterType SelectedType => (ImporterType)m_cbLib.SelectedItem;
	}
}
