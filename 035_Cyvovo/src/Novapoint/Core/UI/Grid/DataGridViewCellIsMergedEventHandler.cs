/*
 * Delegate type for grid events whose handlers receive a sender and CellIsMergedEventArgs.
 */
namespace Cyvovo.Novapoint.Core.UI.Grid
{
    public delegate void DataGridViewCellIsMergedEventHandler(object sender, CellIsMergedEventArgs args);
}
