// Stands in for DevExpress: a check editor: its value is true, false or (when grayed is allowed) empty.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox m_box = new CheckBox();

        public CheckEdit() : this(new RepositoryItemCheckEdit())
        {
        }

        public CheckEdit(RepositoryItemCheckEdit properties) : base(properties)
        {
            m_box.CheckStateChanged += (s, e) =>
            {
                if (Showing) return;
                EditValue = m_box.CheckState == CheckState.Indeterminate ? null : (object)(m_box.CheckState == CheckState.Checked);
            };
            Host(m_box);
            EditValue = false;
        }

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        /// <summary>
        /// This stub stores a plain true, false or null as the value; DevExpress CheckEdit maps its
        /// states through the ValueChecked, ValueUnchecked and ValueGrayed settings of its
        /// Properties.
        /// </summary>
        public bool Checked
        {
            get { return EditValue is bool b && b; }
            set { EditValue = value; }
        }

        public CheckState CheckState
        {
            get { return EditValue == null ? CheckState.Indeterminate : Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { EditValue = value == CheckState.Indeterminate ? null : (object)(value == CheckState.Checked); }
        }

        public event System.EventHandler CheckedChanged
        {
            add { EditValueChanged += value; }
            remove { EditValueChanged -= value; }
        }

        protected override void ShowValueCore()
        {
            m_box.ThreeState = Properties.AllowGrayed;
            m_box.Text = Properties.Caption ?? string.Empty;
            m_box.CheckState = CheckState;
            m_box.Enabled = !Properties.ReadOnly;
        }
    }
}
