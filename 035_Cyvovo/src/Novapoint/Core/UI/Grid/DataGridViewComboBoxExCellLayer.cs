/*
 * Defines a combo box cell whose formatted value type is its value type, plus the editing control
 * it uses. When the grid attaches the control, the control caches the current cell's raw value
 * rather than display text. When the grid asks for the edited value, the control keeps that cache
 * unless the visible text no longer matches it, in which case the selected item takes its place.
 * For display and formatting the cell turns values into strings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
	internal class DataGridViewComboBoxEditingControlEx : DataGridViewComboBoxEditingControl
	{
		#region Members

		protected object m_editingFormattedValue;
		protected Type m_formattedType;

		#endregion

		#region Public Properties

		public override object EditingControlFormattedValue
		{
			get
			{
				return m_editingFormattedValue;
			}
			set
			{
                if (!Equals(m_editingFormattedValue, value))
				m_editingFormattedValue = value;
			}
		}

		public override DataGridView EditingControlDataGridView
		{
			get
			{
				return base.EditingControlDataGridView;
			}
			set
			{
				base.EditingControlDataGridView = value;

				// The grid passed in must not be null; with no current cell nothing is cached and
				// the type defaults to String.
				if (value.CurrentCell != null)
				{
					this.m_editingFormattedValue = value.CurrentCell.Value;
					this.m_formattedType = value.CurrentCell.FormattedValueType;
				}
				else
				{
					this.m_formattedType = typeof(String);
				}
			}
		}

		#endregion

		#region Public Methods

		public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// For example, a cached 5 with Text "5" returns 5 unchanged, but after the user picks
			// an item shown as "7" the cached value is replaced by that SelectedItem.
			if (m_editingFormattedValue == null || (m_editingFormattedValue.ToString() != this.Text))
			{
				this.m_editingFormattedValue = this.SelectedItem;
			}
			return this.m_editingFormattedValue;
		}

		#region C'tor/D'tor

		public DataGridViewComboBoxEditingControlEx()
			:base()
		{
		}

		#endregion

		#endregion
	}

	internal class DataGridViewComboBoxCellEx : DataGridViewComboBoxCell
	{
		#region Public Properties

        public override Type FormattedValueType
		{
			get
			{
				// Makes the grid treat the raw value as the formatted value, which lets the
				// editing control hand back objects instead of text.
				return base.ValueType;
			}
		}

		public override Type EditType
		{
			get
			{
				return typeof(DataGridViewComboBoxEditingControlEx);
			}
		}

		#endregion

		#region Protected Methods

		protected override object GetFormattedValue(object value, int rowIndex,
													ref DataGridViewCellStyle cellStyle,
													TypeConverter valueTypeConverter,
													TypeConverter formattedValueTypeConverter,
													DataGridViewDataErrorContexts context)
		{
			// Only display and formatting requests get a string, with null as an empty string;
			// other contexts, such as parsing or commit, get the raw value.
			if ((context & DataGridViewDataErrorContexts.Formatting) == DataGridViewDataErrorContexts.Formatting ||
				(context & DataGridViewDataErrorContexts.Display) == DataGridViewDataErrorContexts.Display)
			{
				if (value == null)
					return String.Empty;
				else
					return value.ToString();
			}
			return value;
		}

		#region C'tor/D'tor

		public DataGridViewComboBoxCellEx()
			: base()
		{
            // Draws the drop-down look only on the current cell; other cells render as plain text.
            this.DisplayStyleForCurrentCellOnly= true;
		}

		#endregion

		#endregion
	}
}
