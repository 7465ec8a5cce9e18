// Stands in for DevExpress: the columns of a TablePanel.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Layout
{
    public class TablePanelColumnCollection : Collection<TablePanelColumn>
    {
        private readonly TablePanel m_panel;

        internal TablePanelColumnCollection(TablePanel panel)
        {
            m_panel = panel;
        }

        public void AddRange(IEnumerable<TablePanelColumn> columns)
        {
            foreach (var c in columns) Add(c);
        }

        protected override void InsertItem(int index, TablePanelColumn item)
        {
            base.InsertItem(index, item);
            m_panel.ApplyStyles();
        }
    }
}
