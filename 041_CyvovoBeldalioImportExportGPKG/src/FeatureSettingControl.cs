using System.Windows.Forms;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using Cyvovo.Beldalio.ImportExport.GPKG.Properties;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    /// <summary>
    /// The reader settings' feature page: the columns of a feature table that hold the dates a feature exists
    /// from and to (left empty: none; the features then get the dates of the general settings).
    /// </summary>
    public class FeatureSettingControl : UserControl
    {
        private readonly ReadOptionsWrapper m_options;
        private readonly TextBox m_startDateAttr = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox m_endDateAttr = new TextBox { Dock = DockStyle.Fill };

        public FeatureSettingControl(ReadOptionsWrapper options)
        {
            m_options = options;
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = Resources.StartDateColumn, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(m_startDateAttr, 1, 0);
            layout.Controls.Add(new Label { Text = Resources.EndDateColumn, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(m_endDateAttr, 1, 1);
            Controls.Add(layout);
            m_startDateAttr.Text = options.StartDateAttr;
            m_endDateAttr.Text = options.EndDateAttr;
        }

        /// <summary>
        /// Hands the columns typed to the options; true (any column name, or none, is taken).
        /// </summary>
        public bool Update2Task()
        {
            m_options.StartDateAttr = m_startDateAttr.Text.Trim();
            m_options.EndDateAttr = m_endDateAttr.Text.Trim();
            return true;
        }
    }
}
