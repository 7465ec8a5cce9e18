using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionModel;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The feature rules of a rule file, filtered by the names of their source and destination feature types as the
    /// user types them.
    /// </summary>
    public class FilterForm : Form
    {
        private readonly DataView m_Rules;

        public FilterForm(Model model)
        {
            Text = string.Format("Conversion rules - {0}", model.ConversionFileInfo.Name);
            Size = new Size(720, 480);
            StartPosition = FormStartPosition.CenterParent;
            m_Rules = new DataView(model.Rules.F2F);
            var filter = new TextBox { Dock = DockStyle.Top, Name = "Filter" };
            filter.TextChanged += (s, e) => Filter(filter.Text);
            var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = m_Rules, ReadOnly = true, AllowUserToAddRows = false, Name = "Rules" };
            Controls.Add(grid);
            Controls.Add(filter);
        }

        /// <summary>Shows the rules whose source or destination feature type name holds <paramref name="text"/>.</summary>
        private void Filter(string text)
        {
            string escaped = text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            m_Rules.RowFilter = string.IsNullOrEmpty(text) ? string.Empty
                : string.Format("SourceFeatureTypeSort LIKE '%{0}%' OR DestinationFeatureTypeSort LIKE '%{0}%'", escaped);
        }
    }
}
