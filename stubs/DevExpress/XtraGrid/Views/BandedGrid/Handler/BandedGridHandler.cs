// Stands in for DevExpress: handles the mouse and drag-and-drop work of a banded view.
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraGrid.Views.Grid.Handler;

namespace DevExpress.XtraGrid.Views.BandedGrid.Handler
{
    public class BandedGridHandler : GridHandler
    {
        public BandedGridHandler(BandedGridView view) : base(view)
        {
        }

        public new BandedGridView View
        {
            get { return (BandedGridView)base.View; }
        }

        protected override GridDragManager CreateDragManager()
        {
            return new BandedGridDragManager(View);
        }
    }
}
