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

    /// <summary>The appearances of a part in its normal, hovered and pressed states.</summary>
    public class StateAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();

        public AppearanceObject Hovered { get; } = new AppearanceObject();

        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }
}
