/*
 * Shows a list of generic attributes in an editable grid with name, type, description and value
 * columns and reads them back as new items. The constructor fills the grid and turns any unknown
 * type into String. The item property rebuilds the list from the rows each time it is read, and
 * the validity check and UpdateOptions both work through it. Rows without a name are dropped,
 * names are trimmed, and values are checked against their type in the invariant culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Tools.Controls
{
    /// <summary>
    /// The generic attributes page of a task settings dialog: a table of the attributes (name,
    /// type, description, value) that the user edits; UpdateOptions writes them back.
    /// </summary>
    public class GenericAttributesCtrl : UserControl
    {
        /// <summary>
        /// The types the Type column offers; the first is the default for rows with an unknown or
        /// empty type, since a combo box cell can only show a value from its list.
        /// </summary>
        private static readonly string[] s_Types = { "String", "Integer", "Double", "Boolean" };

        private readonly DataGridView m_Grid;

        public GenericAttributesCtrl(List<GenericPropertyItem> genericPropertyItems)
        {
            m_Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = true,
                AllowUserToDeleteRows = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            m_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", HeaderText = "Name" });
            var type = new DataGridViewComboBoxColumn { Name = "Type", HeaderText = "Type" };
            type.Items.AddRange(s_Types);
            m_Grid.Columns.Add(type);
            m_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Description", HeaderText = "Description" });
            m_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", HeaderText = "Value" });
            Controls.Add(m_Grid);

            // A null list gives an empty grid.
            foreach (var item in genericPropertyItems ?? new List<GenericPropertyItem>())
            {
                // Example: a stored type "Date" shows as "String", so it is written back as
                // String.
                string itemType = System.Array.IndexOf(s_Types, item.Type) >= 0 ? item.Type : s_Types[0];
                m_Grid.Rows.Add(item.Name, itemType, item.Description, item.Value);
            }
        }

        /// <summary>
        /// The attributes as the table shows them; rows without a name are left out.
        /// </summary>
        public List<GenericPropertyItem> GenericPropertyItems
        {
            get
            {
                var items = new List<GenericPropertyItem>();
                foreach (DataGridViewRow row in m_Grid.Rows)
                {
                    // Skips the blank row the grid keeps for adding a new attribute.
                    if (row.IsNewRow) continue;
                    string name = row.Cells["Name"].Value as string;
                    if (string.IsNullOrWhiteSpace(name)) continue;
                    items.Add(new GenericPropertyItem
                    {
                        Name = name.Trim(),
                        Type = (row.Cells["Type"].Value as string) ?? s_Types[0],
                        Description = row.Cells["Description"].Value as string ?? "",
                        Value = row.Cells["Value"].Value as string ?? ""
                    });
                }
                return items;
            }
        }

        /// <summary>
        /// False when two attributes have the same name or a value does not fit its type.
        /// </summary>
        public bool IsDataOk
        {
            get
            {
                var names = new HashSet<string>();
                foreach (var item in GenericPropertyItems)
                {
                    // Names are compared after trimming and case-sensitively: "a" and "a " clash,
                    // "A" and "a" do not.
                    if (!names.Add(item.Name) || !FitsType(item))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Writes the table to the options.
        /// </summary>
        public void UpdateOptions(GenericAttributeOptions options)
        {
            options.GenericPropertyItems = GenericPropertyItems;
            // Reads the rows a second time for the check, so both values reflect the grid at this
            // call.
            options.HasCorrectInputData = IsDataOk;
        }

        private static bool FitsType(GenericPropertyItem item)
        {
            // An empty value fits any type.
            if (string.IsNullOrEmpty(item.Value))
                return true;
            switch (item.Type)
            {
                case "Integer":
                    // Must fit in a long: "-12" fits, "1.5" does not.
                    return long.TryParse(item.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
                case "Double":
                    // Decimal point and exponent allowed, thousands separators not: "1.5e3" fits,
                    // "1,5" does not.
                    return double.TryParse(item.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                case "Boolean":
                    // Accepts "true" or "false" in any letter case.
                    return bool.TryParse(item.Value, out _);
                default:
                    return true;
            }
        }
    }
}
