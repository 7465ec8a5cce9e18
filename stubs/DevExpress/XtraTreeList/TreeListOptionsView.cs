// Stands in for DevExpress: the tree list options view.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;

        public bool ShowHorzLines { get; set; } = true;

        public bool ShowVertLines { get; set; } = true;

        public bool ShowIndicator { get; set; } = true;

        public bool ShowCheckBoxes { get; set; }

        public bool ShowRoot { get; set; } = true;

        public bool ShowButtons { get; set; } = true;

        public bool ShowAutoFilterRow { get; set; }

        public DefaultBoolean ShowTreeLines { get; set; }

        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }

        public NodeCheckBoxStyle RootCheckBoxStyle { get; set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public RowImagesShowMode RowImagesShowMode { get; set; }
    }
}
