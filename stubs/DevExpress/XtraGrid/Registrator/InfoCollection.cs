// Stands in for DevExpress: the kinds of view a grid control can make.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraGrid.Registrator
{
    public class InfoCollection : Collection<BaseInfoRegistrator>
    {
        public BaseInfoRegistrator this[string viewName]
        {
            get { return this.FirstOrDefault(r => r.ViewName == viewName); }
        }
    }
}
