using System;
using System.Collections.Generic;
using System.Windows.Forms;
using structure;

namespace PriveLia.Controls
{
    /// <summary>
    /// The inner tunnel profile dialog's editor of a free-form profile's user parameters: the named
    /// values the profile's free-form template is worked out with, a row each (the template itself is
    /// named by FreeFormTemplateName). The values are written to the profile by WriteDataToProfile.
    /// </summary>
    public class FreeFormUserParameters : UserControl
    {
        /// <summary>
        /// Raised when the user changed a parameter.
        /// </summary>
        public event EventHandler UserDataChanged;

        private readonly Label m_lblTemplate = new Label();
        private readonly DataGridView m_grid = new DataGridView();
        private BaseInnerTunnelProfile m_profile;
        private bool m_filling;

        public FreeFormUserParameters()
        {
            m_lblTemplate.Dock = DockStyle.Top;
            m_grid.Dock = DockStyle.Fill;
            m_grid.RowHeadersVisible = false;
            m_grid.Columns.Add("Name", "Parameter");
            m_grid.Columns.Add("Value", "Value");
            m_grid.CellValueChanged += (sender, e) =>
            {
                if (!m_filling && UserDataChanged != null)
                    UserDataChanged(this, EventArgs.Empty);
            };
            Controls.Add(m_grid);
            Controls.Add(m_lblTemplate);
        }

        /// <summary>
        /// The name of the free-form template the profile is made from.
        /// </summary>
        public string FreeFormTemplateName
        {
            get { return m_lblTemplate.Text; }
            set { m_lblTemplate.Text = value ?? ""; }
        }

        /// <summary>
        /// The profile whose user parameters are shown.
        /// </summary>
        public BaseInnerTunnelProfile Profile
        {
            get { return m_profile; }
            set
            {
                m_profile = value;
                m_filling = true;
                try
                {
                    m_grid.Rows.Clear();
                    if (value != null)
                        foreach (KeyValuePair<string, string> parameter in value.UserParameters)
                            m_grid.Rows.Add(parameter.Key, parameter.Value);
                }
                finally
                {
                    m_filling = false;
                }
            }
        }

        /// <summary>
        /// Gives the profile the parameters of the rows that have a name.
        /// </summary>
        public void WriteDataToProfile()
        {
            if (m_profile == null)
                return;
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                string name = Convert.ToString(row.Cells[0].Value);
                if (!row.IsNewRow && name.Length > 0)
                    parameters.Add(new KeyValuePair<string, string>(name, Convert.ToString(row.Cells[1].Value)));
            }
            m_profile.UserParameters = parameters;
        }
    }
}
