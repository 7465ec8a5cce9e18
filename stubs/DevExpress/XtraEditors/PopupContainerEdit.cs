// Stands in for DevExpress: an editor whose popup is a PopupContainerControl; QueryResultValue gives the value on close.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerEdit : PopupBaseEdit
    {
        private readonly TextBox m_box = new TextBox();

        public PopupContainerEdit() : this(new RepositoryItemPopupContainerEdit())
        {
        }

        public PopupContainerEdit(RepositoryItemPopupContainerEdit properties) : base(properties)
        {
            m_box.TextChanged += (s, e) => { if (!Showing) EditValue = m_box.Text; };
            Host(m_box);
            Controls.Add(CreateDropButton());
        }

        public new RepositoryItemPopupContainerEdit Properties
        {
            get { return (RepositoryItemPopupContainerEdit)base.Properties; }
        }

        public string SelectedText
        {
            get { return m_box.SelectedText; }
        }

        /// <summary>
        /// Get only here, like SelectionLength; in DevExpress this editor derives from TextEdit,
        /// and SelectionStart and SelectionLength can also be set.
        /// </summary>
        public int SelectionStart
        {
            get { return m_box.SelectionStart; }
        }

        public int SelectionLength
        {
            get { return m_box.SelectionLength; }
        }

        protected override Control CreatePopupContent()
        {
            var content = Properties.PopupControl;
            if (content != null)
            {
                content.OwnerEdit = this;
                content.Visible = true;
            }
            return content;
        }

        protected override object PopupValue(Control content)
        {
            return Properties.RaiseQueryResultValue(this, EditValue);
        }

        protected override void ShowValueCore()
        {
            m_box.Text = Properties.GetDisplayText(EditValue);
            m_box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        }
    }
}
