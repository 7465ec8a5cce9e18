/*
 * Shows an integer code property as a name picked from an exclusive drop-down, using a code list
 * to translate between code and name in both directions. The choice strings are copied once in the
 * constructor, so their order can be changed without affecting the translation.
 */
using System.Collections;
using System.Collections.Specialized;
using structure;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class CodeListColumn : AbstractColumn {
        private StringCollection m_Strings;
        private BaseCodeList m_CodeList;

        public CodeListColumn(string title, string propertyName, BaseCodeList codeList) : this(title, propertyName, codeList, null) { }

        public CodeListColumn(string title, string propertyName, BaseCodeList codeList, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) {
            m_CodeList = codeList;
            m_Strings = new StringCollection();
            foreach (string name in codeList.GetAllNames()) {
                m_Strings.Add(name);
            }
        }

        /// <summary>
        /// Reverses the choice strings from fromIndex to the end in place; for [A,B,C,D,E] and
        /// fromIndex 1 the list becomes [A,E,D,C,B]. Only the drop-down order changes.
        /// </summary>
        public void InvertCodeListFromIndex(int fromIndex) {
            for (int start = fromIndex, end = m_Strings.Count - 1; start < end; start++, end--) {
                string startString = m_Strings[start];
                m_Strings[start] = m_Strings[end];
                m_Strings[end] = startString;
            }
        }

        public override object GetGridValue(GridEntry entry) {
            object value = base.GetGridValue(entry);
            // Code 0 or a non-int value shows as an empty cell.
            if (value is int && (int)value != 0) {
                return m_CodeList.GetNameForCode((int)value);
            }

            return "";
        }

        public override bool SetValue(GridEntry entry, object value) {
            string str = value as string;
            // An empty or cleared cell stores code 0, the same value GetGridValue displays as
            // blank; a name unknown to the code list returns false and leaves the entry unchanged.
            if (str == null || str == "") {
                return base.SetValue(entry, 0);
            }

            int code = m_CodeList.GetCodeForName(str);
            if (code == -1) {
                return false;
            }

            return base.SetValue(entry, code);
        }

        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
            styleInfo.CellType = "ComboBox";
            styleInfo.ChoiceList = m_Strings;
            styleInfo.CellValueType = typeof(string);
            styleInfo.DropDownStyle = GridDropDownStyle.Exclusive;
        }

        public override IComparer GetComparer(System.Type entryType) {
            return new CodeListComparer(entryType.GetProperty(PropertyName), SortOrder == SortOrderType.Descending, m_CodeList);
        }

    }
}
