// Stands in for DevExpress: a list of a view's hidden items; double-clicking one shows it, dragging one out drops it on the grid.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Customization
{
    public abstract class CustomizationListBoxBase : ListBoxControl
    {
        protected CustomizationListBoxBase()
        {
            IntegralHeight = false;
            Items = new CustomizationItems(this);
            LookAndFeel = new UserLookAndFeel();
            DoubleClick += (s, e) => { if (SelectedItem != null) DoShowItem(SelectedItem); };
            MouseDown += (s, e) =>
            {
                int index = IndexFromPoint(e.Location);
                if (index >= 0 && e.Button == MouseButtons.Left && e.Clicks == 1) DoDragDrop(base.Items[index], e.Location);
            };
        }

        /// <summary>The items, with update blocks.</summary>
        public new CustomizationItems Items { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public ToolTipController ToolTipController { get; set; }

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        /// <summary>Fills the list with the hidden items.</summary>
        public abstract void Populate();

        /// <summary>Shows a hidden item in its view.</summary>
        protected abstract void DoShowItem(object item);

        /// <summary>Starts dragging an item out of the list (onto the grid).</summary>
        protected virtual void DoDragDrop(object dragItem, Point p)
        {
            base.DoDragDrop(dragItem, DragDropEffects.Move);
            Populate();
        }

        /// <summary>The order of the items: by their text.</summary>
        protected virtual IComparer CreateComparer()
        {
            return new CaptionComparer();
        }

        private class CaptionComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return string.Compare(x?.ToString(), y?.ToString(), System.StringComparison.CurrentCultureIgnoreCase);
            }
        }

        internal ListBox.ObjectCollection BaseItems
        {
            get { return base.Items; }
        }
    }
}
