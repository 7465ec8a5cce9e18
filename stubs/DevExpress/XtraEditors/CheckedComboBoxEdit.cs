// Stands in for DevExpress: a combo whose choices are checked; its value is the checked values (a list or a comma-separated text).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        private readonly TextBox m_box = new TextBox { ReadOnly = true };

        public CheckedComboBoxEdit() : this(new RepositoryItemCheckedComboBoxEdit())
        {
        }

        public CheckedComboBoxEdit(RepositoryItemCheckedComboBoxEdit properties) : base(properties)
        {
            Host(m_box);
            Controls.Add(CreateDropButton());
            m_box.Click += (s, e) => ShowPopup();
        }

        public new RepositoryItemCheckedComboBoxEdit Properties
        {
            get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; }
        }

        /// <summary>Checks the choices whose values are in the value.</summary>
        public void SetEditValue(object value)
        {
            EditValue = value;
        }

        public void CheckAll()
        {
            foreach (var item in Properties.Items) item.CheckState = CheckState.Checked;
            EditValue = CheckedValue();
        }

        private object CheckedValue()
        {
            var values = Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
            if (Properties.EditValueType == EditValueTypeCollection.List) return values;
            return string.Join(Properties.SeparatorChar + " ", values.Select(v => v?.ToString()));
        }

        protected override Control CreatePopupContent()
        {
            var list = new CheckedListBox { CheckOnClick = true, IntegralHeight = false, Width = System.Math.Max(Width, 150) };
            foreach (var item in Properties.Items) list.Items.Add(item, item.CheckState == CheckState.Checked);
            list.Height = System.Math.Max(1, System.Math.Min(Properties.Items.Count, Properties.DropDownRows)) * list.ItemHeight + 4;
            return list;
        }

        protected override object PopupValue(Control content)
        {
            var list = (CheckedListBox)content;
            for (int i = 0; i < list.Items.Count; i++)
                ((CheckedListBoxItem)list.Items[i]).CheckState = list.GetItemCheckState(i);
            return CheckedValue();
        }

        protected override void ShowValueCore()
        {
            IEnumerable<object> values = EditValue is string s
                ? s.Split(Properties.SeparatorChar).Select(v => (object)v.Trim())
                : (EditValue as System.Collections.IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();
            var set = values.ToList();
            foreach (var item in Properties.Items)
                item.CheckState = set.Any(v => Equals(v, item.Value) || Equals(v?.ToString(), item.Value?.ToString())) ? CheckState.Checked : CheckState.Unchecked;
            m_box.Text = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
        }
    }
}
