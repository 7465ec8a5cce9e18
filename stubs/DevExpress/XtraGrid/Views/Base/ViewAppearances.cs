// Stands in for DevExpress: the appearances of a grid view's parts.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();

        public AppearanceObject EvenRow { get; } = new AppearanceObject();

        public AppearanceObject OddRow { get; } = new AppearanceObject();

        public AppearanceObject FocusedRow { get; } = new AppearanceObject();

        public AppearanceObject FocusedCell { get; } = new AppearanceObject();

        public AppearanceObject SelectedRow { get; } = new AppearanceObject();

        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();

        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();

        public AppearanceObject Empty { get; } = new AppearanceObject();
    }
}
