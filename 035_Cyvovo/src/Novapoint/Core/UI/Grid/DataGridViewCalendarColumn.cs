using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    /// <summary>
    /// A grid column of dates, edited with a date picker (<see cref="DataGridViewCalendarCell"/>).
    /// </summary>
    public class DataGridViewCalendarColumn : DataGridViewColumn
    {
        public DataGridViewCalendarColumn()
            : base(new DataGridViewCalendarCell())
        {
        }
    }
}
