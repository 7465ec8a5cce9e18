using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    /// <summary>
    /// Simple struct used to pass information to the event handler subscribers
    /// </summary>
    public struct ReplaceCellPair
    {
        /// <summary>
        /// The cell which currently is shown in this location
        /// </summary>
        public DataGridViewCell OldCell;

        /// <summary>
        /// The cell which should replace this cell
        /// </summary>
        public DataGridViewCell NewCell;
    }
}
