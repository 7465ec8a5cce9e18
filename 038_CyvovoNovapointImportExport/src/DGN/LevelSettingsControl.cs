using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    /// <summary>
    /// The DGN reader settings' level page: a row a level of the file, whether its elements are read and whether its
    /// triangles are merged into one surface.
    /// </summary>
    internal class LevelSettingsControl : UserControl
    {
        private readonly ReadOptions m_readOpts;
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };

        public LevelSettingsControl(ReadOptions readOpts)
        {
            m_readOpts = readOpts;
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Level", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Include" });
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Merge triangles" });
            foreach (LevelInfo level in readOpts.LevelInfos)
            {
                m_grid.Rows.Add(level.Name, level.IsInclude, level.IsMerge);
            }
            Controls.Add(m_grid);
        }

        /// <summary>Hands the levels' choices to the options.</summary>
        public void UpdateToOptions()
        {
            m_grid.EndEdit();
            for (int i = 0; i < m_readOpts.LevelInfos.Count && i < m_grid.Rows.Count; i++)
            {
                m_readOpts.LevelInfos[i].IsInclude = (bool)m_grid.Rows[i].Cells[1].Value;
                m_readOpts.LevelInfos[i].IsMerge = (bool)m_grid.Rows[i].Cells[2].Value;
            }
        }
    }
}
