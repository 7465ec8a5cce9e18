namespace Quadri.GeodeticParameters
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A small tool window that shows the properties of one geodetic parameter.
    /// </summary>
    public class GeodeticParameterPropertiesForm : Form
    {
        private readonly PropertyGrid m_PropertyGrid;

        public GeodeticParameterPropertiesForm()
        {
            m_PropertyGrid = new PropertyGrid
            {
                Dock = DockStyle.Fill,
                HelpVisible = true,
                ToolbarVisible = false,
            };
            Controls.Add(m_PropertyGrid);
            Text = "Properties";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(360, 420);
        }

        /// <summary>
        /// The geodetic parameter shown, or null for none.
        /// </summary>
        public object SelectedObject
        {
            get { return m_PropertyGrid.SelectedObject; }
            set { m_PropertyGrid.SelectedObject = value; }
        }
    }
}
