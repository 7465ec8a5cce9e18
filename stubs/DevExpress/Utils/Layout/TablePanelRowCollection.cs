// Stands in for DevExpress: the rows of a TablePanel.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Layout
{
    public class TablePanelRowCollection : Collection<TablePanelRow>
    {
        private readonly TablePanel m_panel;

        internal TablePanelRowCollection(TablePanel panel)
        {
            m_panel = panel;
        }

        public void AddRange(IEnumerable<TablePanelRow> rows)
        {
            foreach (var r in rows) Add(r);
        }

        protected override void InsertItem(int index, TablePanelRow item)
        {
            base.InsertItem(index, item);
            m_panel.ApplyStyles();
        }
    }
}
