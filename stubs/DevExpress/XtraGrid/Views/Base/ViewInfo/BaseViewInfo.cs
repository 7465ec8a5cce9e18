// Stands in for DevExpress: the layout of a shown view.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }

        public ViewAppearances PaintAppearance
        {
            get { return View.Appearance; }
        }
    }
}
