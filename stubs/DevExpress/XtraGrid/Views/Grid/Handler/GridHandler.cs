// Stands in for DevExpress: handles the mouse and drag-and-drop work of a grid view: its drag manager moves columns.
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraGrid.Views.Base.Handler;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridHandler : BaseViewHandler
    {
        private GridDragManager m_dragManager;

        public GridHandler(GridView view) : base(view)
        {
        }

        public new GridView View
        {
            get { return (GridView)base.View; }
        }

        public GridDragManager DragManager
        {
            get { return m_dragManager ?? (m_dragManager = CreateDragManager()); }
        }

        protected virtual GridDragManager CreateDragManager()
        {
            return new GridDragManager(View);
        }
    }
}
