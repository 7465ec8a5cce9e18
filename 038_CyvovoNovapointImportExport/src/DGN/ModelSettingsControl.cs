/*
 * Edits a ReadOptions instance. The constructor shows its models in a grid with a check column and
 * its attachment level in a combo box, the check handler keeps at most one model checked, and
 * UpdateToOptions writes the checked model's handle and the parsed level back into
 * DngImportOptions.
 */
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    partial class ModelSettingsControl : UserControl
    {
        private ReadOptions m_readOpts;

        public ModelSettingsControl(ReadOptions readOpts)
        {
            m_readOpts = readOpts;

            // Must run before the next lines, since it creates the grid and combo box they use.
            InitializeComponent();

            m_gridModels.DataSource = readOpts.ModelInfos;
            m_attachmentLevel.Text = readOpts.DngImportOptions.AttachmentLevel.ToString();
        }

        public void UpdateToOptions()
        {
            // Reset first so that, with no checked model, the option ends as 0; otherwise the
            // first checked model's handle wins.
            m_readOpts.DngImportOptions.SelectedModel = 0; // no selected model
            foreach (ModelInfo modelInfo in m_readOpts.ModelInfos)
            {
                if (modelInfo.IsSelected)
                {
                    m_readOpts.DngImportOptions.SelectedModel = modelInfo.Handle;
                    break;
                }
            }

            int attLvl = 1;
            // Text that is not an integer leaves AttachmentLevel unchanged.
            if (int.TryParse(m_attachmentLevel.Text, out attLvl))
                m_readOpts.DngImportOptions.AttachmentLevel = attLvl;
        }

        private void OnSelectedModelChanging(object sender, ChangingEventArgs e)
        {
            if ((bool)e.OldValue)
            {
                // old = true => can not uncheck. Need to select another one to unselect this one.
                e.Cancel = true;
            }
            // new = true => unselect other checks
            else if ((bool)e.NewValue)
            {
                int focused = m_modelView.FocusedRowHandle;

                for (int row = 0; row < m_modelView.RowCount; ++row)
                {
                    // The focused row is the one being checked; every other checked row is cleared
                    // and repainted so the grid shows a single check.
                    if (row != focused)
                    {
                        ModelInfo modelInfo = (ModelInfo)m_modelView.GetRow(row);
                        if (modelInfo.IsSelected)
                        {
                            modelInfo.IsSelected = false;
                            m_modelView.RefreshRowCell(row, m_selectCol);
                        }
                    }
                }
            }
        }
    }
}
