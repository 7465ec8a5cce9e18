/*
 * Binds one grid column to a named property of GridEntry objects, with subclasses converting
 * between cell values and property values. QueryStyle fills a cell for display: row 0 becomes a
 * header reflecting the sort order, and other rows get the converted value plus error or
 * process-conflict highlighting. SaveStyle runs the reverse path. It writes through the virtual
 * SetValue and, only on success, calls DoSaveStyle, stamps process data, raises ValueChanged and
 * clears the property's error, in that order. An optional second column supplies the property name
 * for process-data checks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    public abstract class AbstractColumn {
        public enum SortOrderType {
            None,
            Ascending,
            Descending,
        }

        private string m_Title;
        private string m_PropertyName;
        private SortOrderType m_SortOrder;
        /// <summary>
        /// Starts as Ascending so a direction is reported before any sort has been set.
        /// </summary>
        private SortOrderType m_PreviousSortOrder = SortOrderType.Ascending;
        private AbstractColumn m_ProcessCodeColumn;
        public event ColumnValueChangedHandler ValueChanged;

        public AbstractColumn(string title, string propertyName, AbstractColumn processCodeColumn) {
            m_Title = title;
            m_PropertyName = propertyName;

            m_ProcessCodeColumn = processCodeColumn;
        }

        public AbstractColumn(string title, string propertyName) : this(title, propertyName, null) { }

        public SortOrderType SortOrder {
            get { return m_SortOrder; }
            // Only a non-None order is remembered: Ascending, then None, then Descending leaves
            // PreviousSortOrder at Ascending.
            set {
                if (m_SortOrder != SortOrderType.None) {
                    m_PreviousSortOrder = m_SortOrder;
                }

                m_SortOrder = value;
            }
        }

        public SortOrderType PreviousSortOrder {
            get { return m_PreviousSortOrder; }
        }

        public AbstractColumn ProcessCodeColumn {
            get { return m_ProcessCodeColumn; }
            set { m_ProcessCodeColumn = value; }
        }

        /// <summary>
        /// When true, QueryStyle and SaveStyle key conflict checks and timestamps on the linked
        /// column's PropertyName.
        /// </summary>
        public bool ContainsProcessData {
            get { return m_ProcessCodeColumn != null; }
        }

        public string PropertyName {
            get {
                return m_PropertyName;
            }
        }

        private object GetEntryValue(GridEntry entry) {
            return entry.GetPropertyValue(m_PropertyName);
        }

        public virtual object GetGridValue(GridEntry entry) {
            return GetEntryValue(entry);
        }

        /// <summary>
        /// Uses reflection on the entry's runtime type and returns false, writing nothing, when no
        /// public property has that name; a value of the wrong type makes PropertyInfo.SetValue
        /// throw.
        /// </summary>
        public virtual bool SetValue(GridEntry entry, object value) {
            PropertyInfo property = entry.GetType().GetProperty(m_PropertyName);
            if (property != null) {
                property.SetValue(entry, value, null);
                return true;
            }

            return false;
        }

        public void QueryStyle(GridStyleInfo styleInfo, GridDataSource doc, int row, GridEntry entry) {
            // The header path returns early, so ShowButtons and DoQueryStyle never touch row 0.
            if (row == 0) {
                styleInfo.Text = m_Title;
                switch (m_SortOrder) {
                    case SortOrderType.Ascending: {
                            styleInfo.CellType = "SortHeader";
                            styleInfo.Tag = ListSortDirection.Ascending;
                            return;
                        }
                    case SortOrderType.Descending: {
                            styleInfo.CellType = "SortHeader";
                            styleInfo.Tag = ListSortDirection.Descending;
                            return;
                        }
                    default: {
                            styleInfo.CellType = "Header";
                        }
                        return;
                }
            } else if (entry != null) {
                styleInfo.CellValue = GetGridValue(entry);

                string errorMessage = entry.GetErrorMessageForProperty(m_PropertyName);
                // A validation error takes precedence: the process-conflict tint is only checked
                // when the property has no error message.
                if (errorMessage != null) {
                    styleInfo.CellTipText = errorMessage;
                    styleInfo.BackColor = Color.FromArgb(255, 175, 100);
                } else {
                    if (ContainsProcessData) {
                        if (entry.IsProcessCodeWithConflicts(ProcessCodeColumn.PropertyName)) {
                            styleInfo.CellTipText = Properties.Resources.RockSupportError_ProcessDataIndicator;
                            styleInfo.BackColor = Color.FromArgb(255, 235, 200);
                        }
                    }
                }

                styleInfo.WrapText = false;
            } else {
                // A data row without an entry shows empty text but still receives the button
                // setting and subclass styling below.
                styleInfo.Text = "";
            }

            styleInfo.ShowButtons = GridShowButtons.ShowCurrentRow;
            DoQueryStyle(styleInfo, doc, entry);
        }

        public void SaveStyle(GridStyleInfo styleInfo, GridDataSource doc, int row, GridEntry entry) {
            if (row != 0) {
                if (entry != null) {
                    object oldValue = GetEntryValue(entry);
                    object newValue;
                    // DBNull from a cleared cell becomes null, which DoubleColumn, Int32Column and
                    // CodeListColumn map to their own empty values.
                    if (styleInfo.CellValue != System.DBNull.Value) {
                        newValue = styleInfo.CellValue;
                    } else {
                        newValue = null;
                    }

                    // A false return or an exception from subclass validation skips every step
                    // below, including the event.
                    if (SetValue(entry, newValue)) {
                        DoSaveStyle(styleInfo, doc, entry);
                        if (ContainsProcessData) {
                            entry.SetProcessDataTimestamp(ProcessCodeColumn.PropertyName, DateTime.UtcNow);
                        }

                        if (ValueChanged != null) {
                            // The new value is re-read from the entry, so listeners see the
                            // converted value, for example true instead of the cell text "1".
                            ValueChanged(this, row, entry, oldValue, GetEntryValue(entry));
                        }

                        if (entry.GetErrorMessageForProperty(m_PropertyName) != null) {
                            entry.RemoveErrorMessageForProperty(m_PropertyName);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Direction is read from SortOrder at call time; None and Ascending pass the same false
        /// flag.
        /// </summary>
        public virtual IComparer GetComparer(Type entryType) {
            return new DefaultEntryComparer(entryType.GetProperty(m_PropertyName), m_SortOrder == SortOrderType.Descending);
        }

        protected virtual void DoSaveStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
        }

        protected virtual void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
        }

    }
}
