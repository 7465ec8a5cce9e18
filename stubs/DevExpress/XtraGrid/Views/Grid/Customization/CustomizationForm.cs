// Stands in for DevExpress: the form that lists a view's hidden columns; double-clicking or dragging one onto the grid shows it.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Customization;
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
            CreateListBox();
            UpdateListBox();
        }

        public GridView View { get; private set; }

        /// <summary>The list of hidden columns.</summary>
        public virtual ColumnCustomizationListBox Columns
        {
            get { return m_columns; }
        }

        /// <summary>The list the form shows now.</summary>
        public CustomizationListBoxBase ActiveListBox { get; private set; }

        protected void SetActiveListBox(CustomizationListBoxBase listBox)
        {
            ActiveListBox = listBox;
        }

        /// <summary>Makes the form's lists.</summary>
        protected virtual void CreateListBox()
        {
            m_columns = new ColumnCustomizationListBox(this) { Dock = DockStyle.Fill };
            Controls.Add(m_columns);
            SetActiveListBox(m_columns);
        }

        /// <summary>Fills the lists again.</summary>
        public virtual void UpdateListBox()
        {
            Columns?.Populate();
        }

        protected virtual void SetDefaultFormSize()
        {
            ClientSize = new Size(200, 300);
        }
    }
}
