/*
 * Lets the user pick a feature catalog from the configuration client, view its custom feature
 * types in a virtual-mode grid, and upload a CSV file to update them. When the form is first
 * shown, the catalogs fill the combo box. Selecting one loads its feature types, and enables the
 * import button only when the user's role is not Viewer. The grid holds no data of its own:
 * m_CustomFeatureTypes is the backing array, and RowCount is set alongside it so CellValueNeeded
 * reads cells on demand. Each remote call writes its success count or problem details to the
 * status label.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms
{
    public partial class ImportFeatureTypesFromCsvForm : Form
    {
        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Built from the current session in the constructor and disposed in the form's Dispose
        /// override.
        /// </summary>
        private readonly QuadriConfigurationClient m_QcClient;

        /// <summary>
        /// Null when nothing is selected. The import handler reads its Id without a null check,
        /// relying on the button being enabled only for a selected catalog with a non-Viewer role.
        /// </summary>
        private QuadriConfigurationClient.FCCustomization m_SelectedFcc;
        /// <summary>
        /// Kept in step with the grid's RowCount by UpdateFeatureTypesGrid and
        /// ClearCustomFeatureTypes.
        /// </summary>
        private QuadriConfigurationClient.CustomFeatureType[] m_CustomFeatureTypes;

        public ImportFeatureTypesFromCsvForm()
        {
            InitializeComponent();
            m_QcClient = new QuadriConfigurationClient(Core.Application.ApplicationBase.AccessManager.CurrentSession);
        }
        /// <summary>
        /// Items are added as plain objects, so the combo box displays each catalog's ToString
        /// text. The finally block restores the cursor even if the fetch throws.
        /// </summary>
        private async void ImportFeatureTypesFromCsvForm_Shown(object sender, EventArgs e)
        {
            var oldCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                var result = await m_QcClient.GetFcCustomizationsAsync();
                if (result.IsSuccess)
                {
                    featureCatalogsComboBox.Items.AddRange(result.Value.Select(fcc => (object)fcc).ToArray());
                    statusMsgLabel.Text = $"{result.Value.Length} feature catalogs retrieved";
                }
                else
                {
                    statusMsgLabel.Text = ($"Unable to retrieve feature catalogs. {result.ProblemDetails?.ToStringDetailed()}");
                }
            }
            finally
            {
                Cursor = oldCursor;
            }
        }

        /// <summary>
        /// Removes all virtual rows and drops their backing data, leaving CellValueNeeded nothing
        /// to read.
        /// </summary>
        private void ClearCustomFeatureTypes()
        {
            FeatureTypesDataGridView.RowCount = 0;
            m_CustomFeatureTypes = null;
        }

        /// <summary>
        /// Stores the array and sizes the grid to it; a null array gives zero rows. Invalidate
        /// forces a repaint, so cells are fetched again even when the row count is unchanged.
        /// Example: 12 types give 12 rows and a return value of 12.
        /// </summary>
        private int UpdateFeatureTypesGrid(QuadriConfigurationClient.CustomFeatureType[] customFeatureTypes)
        {
            var rowCount = customFeatureTypes != null ? customFeatureTypes.Length : 0;
            m_CustomFeatureTypes = customFeatureTypes;
            FeatureTypesDataGridView.RowCount = rowCount;
            FeatureTypesDataGridView.Invalidate();
            return rowCount;
        }


        private async Task LoadCustomFeatureTypesAsync(string fccId)
        {
            var result = await m_QcClient.GetFeatureTypes(fccId);

            if (result.IsSuccess)
            {
                var count = UpdateFeatureTypesGrid(result.Value);
                statusMsgLabel.Text = $"{count} feature types found.";
            }
            else
            {
                statusMsgLabel.Text = $"Unable to load feature types. {result.ProblemDetails?.ToStringDetailed()}";
            }
        }

        private async void featureCatalogsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var fcc = featureCatalogsComboBox.SelectedItem as QuadriConfigurationClient.FCCustomization;
            // A null selection falls back to Viewer, so the button is disabled both when no
            // catalog is chosen and when access is read-only.
            browseAndRunButton.Enabled = (fcc?.MyRole ?? QuadriConfigurationClient.Roles.Viewer) != QuadriConfigurationClient.Roles.Viewer;
            m_SelectedFcc = fcc;
            if (m_SelectedFcc != null && m_SelectedFcc.MyRole == QuadriConfigurationClient.Roles.Viewer)
            {
                statusMsgLabel.Text = $"No write access to feature catalog '{m_SelectedFcc.Name}'";
            }
            else
            {
                statusMsgLabel.Text = string.Empty;
            }

            // Feature types still load for Viewer catalogs; only importing is blocked.
            if (m_SelectedFcc == null)
            {
                ClearCustomFeatureTypes();
            }
            else
            {
                await LoadCustomFeatureTypesAsync(m_SelectedFcc.Id);
            }
        }

        private async void browseAndRunButton_Click(object sender, EventArgs e)
        {
            if (browseCsvOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                var oldCursor = Cursor;
                Cursor = Cursors.WaitCursor;
                try
                {
                    statusMsgLabel.Text=("Importing feature types...");

                    // On success, the grid shows the feature types returned by this call rather
                    // than reloading them.
                    var result = await m_QcClient.UpdateFeatureTypesCsv(m_SelectedFcc.Id, browseCsvOpenFileDialog.FileName);
                    if (result.IsSuccess)
                    {
                        var rowCount = UpdateFeatureTypesGrid(result.Value);
                        statusMsgLabel.Text = ($"{rowCount} feature types found.");

                        statusMsgLabel.Text = (
                            $"Feature Types successfully updated {result.StatusCode} [Count: {rowCount}]");
                    }
                    else
                    {
                        statusMsgLabel.Text = ($"Unable to update feature types. {result.ProblemDetails?.ToStringDetailed()}");
                    }
                }
                finally
                {
                    Cursor = oldCursor;
                }
            }
        }

        /// <summary>
        /// Runs for each visible cell in virtual mode. Rows beyond the array, and any column index
        /// outside 0 to 3, are left empty.
        /// </summary>
        private void FeatureTypesDataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (m_CustomFeatureTypes != null && e.RowIndex < m_CustomFeatureTypes.Length)
            {
                switch (e.ColumnIndex)
                {
                    case 0:
                        e.Value = m_CustomFeatureTypes[e.RowIndex].PersistentId;
                        break;
                    case 1:
                        e.Value = m_CustomFeatureTypes[e.RowIndex].Name;
                        break;
                    case 2:
                        e.Value = m_CustomFeatureTypes[e.RowIndex].Description;
                        break;
                    case 3:
                        // Group IDs are joined with '|'; for example, groups 4 and 7 give "4|7".
                        // When Groups is null, the cell stays blank.
                        var ids = 
                            m_CustomFeatureTypes[e.RowIndex].Groups?.Select(g=>g.GroupId);
                        if (ids != null)
                        {
                            e.Value = string.Join("|", ids);
                        }
                        break;

                }
            }
        }
    }
}
