/*
 * A settings page of five check boxes, each mirroring one cell flag of the DGN import options. The
 * constructor copies the flags into the boxes. The boxes' states reach the options only when
 * UpdateToOptions is called, so a caller must call it before the options are used or the user's
 * choices are lost.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    /// <summary>
    /// The DGN reader settings' cell page: whether cells and shared cells are exploded into their elements, and which
    /// elements of one cell are merged into one feature.
    /// </summary>
    internal class CellSettingsControl : UserControl
    {
        /// <summary>
        /// Kept so UpdateToOptions can look up the import options again rather than hold the object
        /// fetched in the constructor.
        /// </summary>
        private readonly ReadOptions m_readOpts;
        private readonly CheckBox m_explodeCell = new CheckBox { Text = "Explode cells", AutoSize = true };
        private readonly CheckBox m_explodeSharedCell = new CheckBox { Text = "Explode shared cells", AutoSize = true };
        private readonly CheckBox m_mergePoint = new CheckBox { Text = "Merge the points of a cell", AutoSize = true };
        private readonly CheckBox m_mergeCurve = new CheckBox { Text = "Merge the curves of a cell", AutoSize = true };
        private readonly CheckBox m_mergeSurface = new CheckBox { Text = "Merge the surfaces of a cell", AutoSize = true };

        public CellSettingsControl(ReadOptions readOpts)
        {
            m_readOpts = readOpts;
            // Both here and in UpdateToOptions the options come from the read options at call
            // time, so each step acts on whatever object they hold then.
            DgnImportOptionsWrapper options = readOpts.DngImportOptions;
            m_explodeCell.Checked = options.ExplodeCell;
            m_explodeSharedCell.Checked = options.ExplodeSharedCell;
            m_mergePoint.Checked = options.MergePointOfTheSameCell;
            m_mergeCurve.Checked = options.MergeCurveOfTheSameCell;
            m_mergeSurface.Checked = options.MergeSurfaceOfTheSameCell;
            // The top-down flow stacks the boxes one per line in the order they are added, with
            // the two explode choices above the three merge choices.
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            layout.Controls.AddRange(new Control[] { m_explodeCell, m_explodeSharedCell, m_mergePoint, m_mergeCurve, m_mergeSurface });
            Controls.Add(layout);
        }

        /// <summary>Hands the choices to the options.</summary>
        public void UpdateToOptions()
        {
            DgnImportOptionsWrapper options = m_readOpts.DngImportOptions;
            // The five flags are written back in the same order and pairing as they were read in
            // the constructor, so each box maps to exactly one flag.
            options.ExplodeCell = m_explodeCell.Checked;
            options.ExplodeSharedCell = m_explodeSharedCell.Checked;
            options.MergePointOfTheSameCell = m_mergePoint.Checked;
            options.MergeCurveOfTheSameCell = m_mergeCurve.Checked;
            options.MergeSurfaceOfTheSameCell = m_mergeSurface.Checked;
        }
    }
}
