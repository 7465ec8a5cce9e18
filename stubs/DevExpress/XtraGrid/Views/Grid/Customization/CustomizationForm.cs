// Stands in for DevExpress: the form that lists a view's hidden columns; checking one shows it again.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    public class CustomizationForm : Form
    {
        private ColumnCustomizationListBox m_columns;

        public CustomizationForm(GridView view)
        {
            View = view;
            Text = "Customization";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            SetDefaultFormSize();
            m_columns = CreateColumnsListBox();
            m_columns.Dock = DockStyle.Fill;
            Controls.Add(m_columns);
            m_columns.Populate();
        }

        public GridView View { get; private set; }

        /// <summary>The list of hidden columns.</summary>
        public ColumnCustomizationListBox Columns
        {
            get { return m_columns; }
            protected set { m_columns = value; }
        }

        protected virtual ColumnCustomizationListBox CreateColumnsListBox()
        {
            return new ColumnCustomizationListBox(this);
        }

        protected virtual void SetDefaultFormSize()
        {
            ClientSize = new Size(200, 300);
        }
    }
}
