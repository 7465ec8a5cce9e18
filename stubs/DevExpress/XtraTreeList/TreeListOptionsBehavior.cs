// Stands in for DevExpress: the tree list options behavior.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        public bool ReadOnly { get; set; }

        public bool AutoNodeHeight { get; set; } = true;

        public bool AllowRecursiveNodeChecking { get; set; }

        public bool PopulateServiceColumns { get; set; }

        public TreeListEditorShowMode EditorShowMode { get; set; }
    }
}
