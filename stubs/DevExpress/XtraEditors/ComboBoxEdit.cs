// Stands in for DevExpress: a combo editor: its value is typed or picked from its choices.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : BaseEdit
    {
        private readonly ComboBox m_box = new ComboBox();

        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        public ComboBoxEdit(RepositoryItemComboBox properties) : base(properties)
        {
            m_box.SelectedIndexChanged += (s, e) => { if (!Showing && m_box.SelectedIndex >= 0) EditValue = m_box.SelectedItem; };
            m_box.TextChanged += (s, e) => { if (!Showing && m_box.SelectedIndex < 0 && m_box.DropDownStyle == ComboBoxStyle.DropDown) EditValue = m_box.Text; };
            properties.Items.Changed += (s, e) => FillItems();
            FillItems();
            Host(m_box);
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem
        {
            get { return SelectedIndex >= 0 ? EditValue : null; }
            set { EditValue = value; }
        }

        public string SelectedText
        {
            get { return m_box.SelectedText; }
        }

        public int SelectionStart
        {
            get { return m_box.SelectionStart; }
            set { m_box.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return m_box.SelectionLength; }
            set { m_box.SelectionLength = value; }
        }

        public void ShowPopup()
        {
            if (Properties.RaiseQueryPopUp(this))
            {
                Properties.RaisePopup(this);
                m_box.DroppedDown = true;
            }
        }

        /// <summary>
        /// This stub only drops the list's drop-down; DevExpress closes the popup through its usual
        /// path, which raises the CloseUp and Closed events.
        /// </summary>
        public void ClosePopup()
        {
            m_box.DroppedDown = false;
        }

        private void FillItems()
        {
            m_box.BeginUpdate();
            m_box.Items.Clear();
            m_box.Items.AddRange(Properties.Items.ToArray());
            m_box.EndUpdate();
            ShowValue();
        }

        protected override void ShowValueCore()
        {
            m_box.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            m_box.Enabled = !Properties.ReadOnly;
            m_box.MaxDropDownItems = System.Math.Max(1, Properties.DropDownRows);
            int index = EditValue == null ? -1 : m_box.Items.IndexOf(EditValue);
            m_box.SelectedIndex = index;
            if (index < 0 && m_box.DropDownStyle == ComboBoxStyle.DropDown) m_box.Text = Properties.GetDisplayText(EditValue);
        }
    }
}
