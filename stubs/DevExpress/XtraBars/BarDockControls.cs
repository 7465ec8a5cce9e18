// Stands in for DevExpress: the dock controls of a BarManager: top, bottom, left and right, in the order added.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarDockControls : Collection<BarDockControl>
    {
        private static readonly DockStyle[] s_sides = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
        private readonly BarManager m_manager;

        internal BarDockControls(BarManager manager)
        {
            m_manager = manager;
        }

        protected override void InsertItem(int index, BarDockControl item)
        {
            base.InsertItem(index, item);
            if (item.Dock == DockStyle.None && index < s_sides.Length) item.Dock = s_sides[index];
            item.Manager = m_manager;
        }
    }
}
