// Stands in for DevExpress: handles the mouse and drag-and-drop work of a view.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }
    }
}
