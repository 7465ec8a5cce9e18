// Stands in for DevExpress: The appearances of a part in its normal, hovered and pressed states.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>The appearances of a part in its normal, hovered and pressed states.</summary>
    public class StateAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();

        public AppearanceObject Hovered { get; } = new AppearanceObject();

        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }
}
