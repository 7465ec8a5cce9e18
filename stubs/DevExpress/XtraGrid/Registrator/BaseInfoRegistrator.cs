// Stands in for DevExpress: makes the views of one kind for a grid control.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Registrator
{
    public abstract class BaseInfoRegistrator
    {
        /// <summary>The name of the kind of view made.</summary>
        public abstract string ViewName { get; }

        public abstract BaseView CreateView(GridControl grid);
    }
}
