// Stands in for DevExpress: the settings of an editor that picks a value from a list by its shown text.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
        }

        public object DataSource { get; set; }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public LookUpColumnInfoCollection Columns { get; private set; }

        /// <summary>The rows of the data source.</summary>
        internal IList<object> Rows
        {
            get
            {
                if (DataSource is IListSource source) return source.GetList().Cast<object>().ToList();
                return DataSource is IEnumerable e ? e.Cast<object>().ToList() : new List<object>();
            }
        }

        internal static object Member(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            var p = TypeDescriptor.GetProperties(row)[member];
            return p != null ? p.GetValue(row) : row;
        }

        /// <summary>The value is shown with the display text of the row that holds it.</summary>
        public override string GetDisplayText(object value)
        {
            var row = Rows.FirstOrDefault(r => Equals(Member(r, ValueMember), value));
            return row != null ? System.Convert.ToString(Member(row, DisplayMember)) : base.GetDisplayText(value);
        }

        public override BaseEdit CreateEditor()
        {
            return new LookUpEdit(this);
        }
    }
}
