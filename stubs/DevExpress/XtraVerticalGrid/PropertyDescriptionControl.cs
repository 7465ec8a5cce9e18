// Stands in for DevExpress: shows the description of a property grid's focused row.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyDescriptionControl : Label
    {
        private PropertyGridControl m_grid;

        public PropertyDescriptionControl()
        {
            AutoSize = false;
            Height = 40;
        }

        public PropertyGridControl PropertyGrid
        {
            get { return m_grid; }
            set
            {
                if (m_grid != null) m_grid.FocusedRowChanged -= OnFocusedRowChanged;
                m_grid = value;
                if (m_grid != null) m_grid.FocusedRowChanged += OnFocusedRowChanged;
            }
        }

        private void OnFocusedRowChanged(object sender, EventArgs e)
        {
            Text = m_grid.FocusedRowDescription ?? string.Empty;
        }
    }
}
