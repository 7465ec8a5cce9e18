using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The rules of a conversion file: its feature and spatial attribute rules, each in a grid that edits them, and its
    /// attribute rules in their control (<see cref="Fa2FaControl"/>: the value mapping of each in its mapping dialog);
    /// OK writes them into the rule file (a read-only file is left as it is), Cancel drops the edits.
    /// </summary>
    public class ConversionRulesForm : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Conversion m_Conversion;
        private readonly System.Collections.Generic.List<DataGridView> m_Grids = new System.Collections.Generic.List<DataGridView>();

        public ConversionRulesForm(Conversion conversion)
        {
            m_Conversion = conversion;
            ConversionSet rules = conversion.ConversionSet;
            Text = string.Format("Conversion rules - {0}", conversion.ConversionFileInfo.Name);
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(960, 600);

            var pages = new TabControl { Dock = DockStyle.Fill };
            pages.TabPages.Add(Page("Feature rules", Grid(rules.F2F)));
            var attributeRules = new Fa2FaControl { Dock = DockStyle.Fill, ReadOnly = conversion.ConversionFileInfo.ReadOnly };
            attributeRules.InitControl(conversion);
            m_Grids.AddRange(attributeRules.Controls.Find("gridFA2FAs", true).OfType<DataGridView>());
            pages.TabPages.Add(Page("Attribute rules", attributeRules));
            pages.TabPages.Add(Page("Spatial attribute rules", Grid(rules.SA2SAs)));

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            ok.Click += (s, e) => Save();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 90 };
            cancel.Click += (s, e) => rules.RejectChanges();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(pages);
            Controls.Add(buttons);
        }

        private static TabPage Page(string text, Control content)
        {
            var page = new TabPage(text);
            page.Controls.Add(content);
            return page;
        }

        /// <summary>A grid that edits the rows of <paramref name="table"/>; its ids are shown but not edited.</summary>
        private DataGridView Grid(DataTable table)
        {
            var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = table, AutoGenerateColumns = true, Name = table.TableName };
            m_Grids.Add(grid);
            grid.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.ReadOnly = table.PrimaryKey.Any(k => k.ColumnName == column.DataPropertyName);
                }
            };
            return grid;
        }

        /// <summary>Writes the edited rules into the rule file.</summary>
        private void Save()
        {
            // A row still being edited holds its edit until it is ended: it is ended here to be saved with the rest.
            foreach (DataGridView grid in m_Grids)
            {
                grid.EndEdit();
                (grid.BindingContext[grid.DataSource] as CurrencyManager)?.EndCurrentEdit();
            }
            ConversionFileInfo info = m_Conversion.ConversionFileInfo;
            if (info.ReadOnly)
            {
                m_Log.WarnFormat("The conversion rules '{0}' are read-only and are not saved", info.FullFilename);
                return;
            }
            ConversionFile file = m_Conversion.ConversionSet.ConversionFile;
            if (file == null)
            {
                m_Log.ErrorFormat("The conversion rules of '{0}' were not read from it and are not saved", info.FullFilename);
                return;
            }
            ConversionSetAdapter.SaveDataSet(m_Conversion.ConversionSet, file, info, m_Conversion.DestinationFeatureCatalog, false);
            file.Save(info.FullFilename);
            m_Log.InfoFormat("Conversion rules saved to '{0}'", info.FullFilename);
        }
    }
}
