// Stands in for DevExpress: a list of a view's hidden items; double-clicking (or dragging out) one shows it.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Customization
{
    public abstract class CustomizationListBoxBase : ListBox
    {
        protected CustomizationListBoxBase()
        {
            IntegralHeight = false;
            DoubleClick += (s, e) => { if (SelectedItem != null) DoShowItem(SelectedItem); };
            MouseDown += (s, e) =>
            {
                int index = IndexFromPoint(e.Location);
                if (index >= 0 && e.Button == MouseButtons.Left && e.Clicks == 1) DoDragDrop(Items[index], e.Location);
            };
        }

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        /// <summary>Fills the list with the hidden items.</summary>
        public abstract void Populate();

        /// <summary>Shows a hidden item in its view.</summary>
        protected abstract void DoShowItem(object item);

        /// <summary>Starts dragging an item out of the list.</summary>
        protected virtual void DoDragDrop(object dragItem, Point p)
        {
            base.DoDragDrop(dragItem, DragDropEffects.Move);
        }
    }
}
