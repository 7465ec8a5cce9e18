/*
 * A settings page that mirrors three point-cloud values of the DGN import options. A check box
 * chooses whether a level's points are read as a cloud, and two spin boxes hold the least point
 * count and the largest neighbour distance. The constructor copies the values in, and
 * UpdateToOptions writes them back, which must be called for edits to take effect.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    /// <summary>
    /// The DGN reader settings' point page: whether the points of a level are read as a point cloud, from how many
    /// points, and how far apart two neighbouring points of one cloud may lie.
    /// </summary>
    internal class PointImportOptionsControl : UserControl
    {
        private readonly ReadOptions m_readOpts;
        private readonly CheckBox m_convert = new CheckBox { Text = "Read the points of a level as a point cloud", AutoSize = true };
        private readonly NumericUpDown m_minimumPoints = new NumericUpDown { Minimum = 1, Maximum = 1000000 };
        private readonly NumericUpDown m_maximumDistance = new NumericUpDown { Minimum = 0, Maximum = 100000, DecimalPlaces = 3, Increment = 0.1m };

        public PointImportOptionsControl(ReadOptions readOpts)
        {
            m_readOpts = readOpts;
            DgnImportOptionsWrapper options = readOpts.DngImportOptions;
            m_convert.Checked = options.Convert2PointCloud;
            // Setting Value below the box's Minimum of 1 throws, so a stored count of 0 or less is
            // shown as 1; for example 0 becomes 1, and saving then writes 1.
            m_minimumPoints.Value = System.Math.Max(1, options.MinimunNumberOfPointPerLayer);
            // The double becomes a decimal for the box, which shows three decimals and steps by
            // 0.1; the wrapper's default 0.5 shows as 0.500.
            m_maximumDistance.Value = (decimal)options.MaximumDistanceBetweenTwoNearestPointInPointCloud;
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(m_convert, 0, 0);
            // Spanning both columns puts the check box on its own row above the two label and
            // value rows.
            layout.SetColumnSpan(m_convert, 2);
            layout.Controls.Add(new Label { Text = "Least number of points of a cloud:", AutoSize = true }, 0, 1);
            layout.Controls.Add(m_minimumPoints, 1, 1);
            layout.Controls.Add(new Label { Text = "Largest distance between two nearest points:", AutoSize = true }, 0, 2);
            layout.Controls.Add(m_maximumDistance, 1, 2);
            Controls.Add(layout);
        }

        /// <summary>Hands the choices to the options.</summary>
        public void UpdateToOptions()
        {
            DgnImportOptionsWrapper options = m_readOpts.DngImportOptions;
            options.Convert2PointCloud = m_convert.Checked;
            options.MinimunNumberOfPointPerLayer = (int)m_minimumPoints.Value;
            // The decimal is converted back to the nearest double, so a value such as 0.1 is
            // stored as the closest double.
            options.MaximumDistanceBetweenTwoNearestPointInPointCloud = (double)m_maximumDistance.Value;
        }
    }
}
