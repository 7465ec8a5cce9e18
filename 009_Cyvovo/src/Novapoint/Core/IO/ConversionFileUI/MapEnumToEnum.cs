using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The form used to set the mapping rule between the legal values of two enumerated
    /// attributes: each source value (shown by its value, kept by its id) gets a destination value.
    /// </summary>
    /// <seealso cref="Cyvovo.Beldalio.Core.IO.ConversionFileUI.MapValueToEnum" />
    internal class MapEnumToEnum : MapValueToEnum
    {
        private readonly BindingList<object> m_sourceEnums;

        /// <param name="mapValues">Collection to be populated by the user (source and destination ids).</param>
        /// <param name="sourceEnums">The legal values of the source attribute.</param>
        /// <param name="destinationEnums">The legal values of the destination attribute.</param>
        public MapEnumToEnum(BindingList<MapValue> mapValues, BindingList<object> sourceEnums, BindingList<object> destinationEnums)
            : base(mapValues, new BindingList<object>(), destinationEnums)
        {
            m_sourceEnums = sourceEnums;
            label1.Text = "Enumeration to Enumeration Mapping";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BindSourceEnums(gridMapValues, m_sourceEnums);
        }

        /// <summary>The source column offers the legal values: it shows their values and keeps their ids.</summary>
        internal static void BindSourceEnums(DataGridView grid, BindingList<object> sourceEnums)
        {
            var column = (DataGridViewComboBoxColumn)grid.Columns["colSource"];
            column.DisplayMember = "Value";
            column.ValueMember = "EnumPid";
            column.DataSource = sourceEnums;
            column.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
        }
    }
}
