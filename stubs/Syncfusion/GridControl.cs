// Stand-in for the Syncfusion Windows Forms grid: GridControl (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.ComponentModel;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The grid control the forms place.
    /// </summary>
    public class GridControl : GridControlBase, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }
    }
}
