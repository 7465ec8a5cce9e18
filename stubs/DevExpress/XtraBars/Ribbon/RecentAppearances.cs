// Stands in for DevExpress: the appearances of a recent-items control.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentAppearances
    {
        public AppearanceObject RecentItemControl { get; } = new AppearanceObject();

        public AppearanceObject Title { get; } = new AppearanceObject();

        public AppearanceObject ItemNormal { get; } = new AppearanceObject();

        public AppearanceObject ItemHovered { get; } = new AppearanceObject();

        public AppearanceObject ItemSelected { get; } = new AppearanceObject();
    }
}
