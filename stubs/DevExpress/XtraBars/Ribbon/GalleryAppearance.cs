// Stands in for DevExpress: the appearances of a gallery's parts.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryAppearance
    {
        public StateAppearances ItemCaptionAppearance { get; } = new StateAppearances();

        public StateAppearances ItemDescriptionAppearance { get; } = new StateAppearances();

        public AppearanceObject GroupCaption { get; } = new AppearanceObject();
    }
}
