// Stands in for DevExpress: how a bar may be handled.
namespace DevExpress.XtraBars
{
    public class OptionsBar
    {
        public bool AllowCollapse { get; set; }

        public bool AllowQuickCustomization { get; set; } = true;

        public bool DisableClose { get; set; }

        public bool DisableCustomization { get; set; }

        public bool DrawDragBorder { get; set; } = true;

        public bool DrawSizeGrip { get; set; }

        public bool UseWholeRow { get; set; }
    }
}
