// Stands in for DevExpress: an editor that picks a value from its data source's rows by their shown text.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : BaseEdit
    {
        private readonly ComboBox m_box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public LookUpEdit() : this(new RepositoryItemLookUpEdit())
        {
        }

        public LookUpEdit(RepositoryItemLookUpEdit properties) : base(properties)
        {
            m_box.DropDown += (s, e) => FillItems();
            m_box.SelectedIndexChanged += (s, e) =>
            {
                if (!Showing && m_box.SelectedIndex >= 0)
                    EditValue = RepositoryItemLookUpEdit.Member(Properties.Rows[m_box.SelectedIndex], Properties.ValueMember);
            };
            FillItems();
            Host(m_box);
        }

        public new RepositoryItemLookUpEdit Properties
        {
            get { return (RepositoryItemLookUpEdit)base.Properties; }
        }

        /// <summary>The index of the row that holds the value, or -1.</summary>
        public int ItemIndex
        {
            get
            {
                var rows = Properties.Rows;
                for (int i = 0; i < rows.Count; i++)
                    if (Equals(RepositoryItemLookUpEdit.Member(rows[i], Properties.ValueMember), EditValue)) return i;
                return -1;
            }
            // An index out of range, -1 included, leaves the value unchanged in this stub;
            // DevExpress LookUpEdit clears the value when ItemIndex is set to -1.
            set
            {
                var rows = Properties.Rows;
                if (value >= 0 && value < rows.Count) EditValue = RepositoryItemLookUpEdit.Member(rows[value], Properties.ValueMember);
            }
        }

        public object GetSelectedDataRow()
        {
            int index = ItemIndex;
            return index >= 0 ? Properties.Rows[index] : null;
        }

        private void FillItems()
        {
            m_box.BeginUpdate();
            m_box.Items.Clear();
            foreach (var row in Properties.Rows)
                m_box.Items.Add(System.Convert.ToString(RepositoryItemLookUpEdit.Member(row, Properties.DisplayMember)));
            m_box.EndUpdate();
            ShowValue();
        }

        protected override void ShowValueCore()
        {
            int index = ItemIndex;
            m_box.SelectedIndex = index < m_box.Items.Count ? index : -1;
            m_box.Enabled = !Properties.ReadOnly;
        }
    }
}
