using System.Windows.Forms;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// A column of check states (e.g. whether a row's object is selected). Rows grouped by it fall under a heading
    /// for each state: <see cref="GroupHeadingTextChecked"/>, <see cref="GroupHeadingTextUnchecked"/> and
    /// <see cref="GroupHeadingTextIndeterminate"/>.
    /// </summary>
    public class CheckStateGridColumn : GridColumn
    {
        /// <summary>The heading of the group of checked rows.</summary>
        public string GroupHeadingTextChecked { get; set; }

        /// <summary>The heading of the group of unchecked rows.</summary>
        public string GroupHeadingTextUnchecked { get; set; }

        /// <summary>The heading of the group of rows that are partly checked.</summary>
        public string GroupHeadingTextIndeterminate { get; set; }

        /// <summary>
        /// The heading of the state's group; a value that is no check state gets the default heading.
        /// </summary>
        protected override string GetGroupText(object value)
        {
            if (value is bool)
            {
                value = (bool)value ? CheckState.Checked : CheckState.Unchecked;
            }
            if (!(value is CheckState))
            {
                return base.GetGroupText(value);
            }
            switch ((CheckState)value)
            {
                case CheckState.Checked:
                    return GroupHeadingTextChecked ?? base.GetGroupText(value);
                case CheckState.Unchecked:
                    return GroupHeadingTextUnchecked ?? base.GetGroupText(value);
                default:
                    return GroupHeadingTextIndeterminate ?? base.GetGroupText(value);
            }
        }
    }
}
