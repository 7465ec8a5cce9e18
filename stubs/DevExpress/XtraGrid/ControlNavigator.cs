// Stands in for DevExpress: the record navigator a grid control can show; it keeps its settings.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class ControlNavigator
    {
        public Padding Margin { get; set; }

        public bool Visible { get; set; }
    }
}
