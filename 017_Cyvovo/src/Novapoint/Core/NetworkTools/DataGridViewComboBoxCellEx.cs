/*
 * Provides a DataGridView combo box cell and its editing control, which keep the cell's value type
 * as its formatted type. The cell shows its drop-down only on the current cell and formats values
 * as strings for display. The editing control is seeded from the current cell's raw value. It
 * returns the selected item's ValueMember property, or the item itself when there is no data
 * source or ValueMember.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;
using System.Reflection;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	class DataGridViewComboBoxEditingControlEx : System.Windows.Forms.DataGridViewComboBoxEditingControl
	{
		/// <summary>
		/// Holds a raw cell value or value-member value, not display text.
		/// </summary>
		protected object m_editingFormattedValue;
		protected Type m_formattedType;

		public override object EditingControlFormattedValue
		{
			get
			{
				return this.m_editingFormattedValue;
			}
			set
			{
				if (!object.Equals(this.m_editingFormattedValue, value))
					this.m_editingFormattedValue = value;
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
				if (value.CurrentCell != null)
				{
					// The seed is the cell's Value rather than its formatted value; when there is
					// no current cell, the type falls back to String.
					this.m_editingFormattedValue = value.CurrentCell.Value;
					this.m_formattedType = value.CurrentCell.FormattedValueType;
				}
				else
					this.m_formattedType = typeof(String);
			}
		}

		/// <summary>
		/// Recomputes only when nothing is stored or the stored value's text differs from the shown
		/// Text. For example, a stored 7 against Text "Road" causes the ValueMember property of
		/// SelectedItem to be read through reflection. Without a data source or ValueMember,
		/// SelectedItem itself is stored and returned.
		/// </summary>
		public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			if (
				this.m_editingFormattedValue == null ||
				this.m_editingFormattedValue.ToString() != this.Text)
			{
				if (this.DataSource != null && !String.IsNullOrEmpty(this.ValueMember))
				{
					object o = this.SelectedItem;
					PropertyInfo info = o.GetType().GetProperty(this.ValueMember);
					m_editingFormattedValue = info.GetValue(o);
				}
				else
				{
					this.m_editingFormattedValue = SelectedItem;
				}
			}
			return m_editingFormattedValue;
		}

	}
	class DataGridViewComboBoxCellEx : DataGridViewComboBoxCell
	{

		public DataGridViewComboBoxCellEx()
			: base()
		{
			DisplayStyleForCurrentCellOnly = true;
		}

		public override Type FormattedValueType
		{
			get
			{
				// Formatted and stored values share one type, so the editor hands back values of
				// the cell's own type.
				return this.ValueType;
			}
		}

		public override Type EditType
		{
			get
			{
				return typeof(DataGridViewComboBoxEditingControlEx);
			}
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			// In display and formatting contexts a value becomes its text and null stays null; in
			// any other context the value is returned unchanged.
			if ((context & DataGridViewDataErrorContexts.Formatting) == DataGridViewDataErrorContexts.Formatting ||
				(context & DataGridViewDataErrorContexts.Display) == DataGridViewDataErrorContexts.Display)
			{
				if (value == null)
					return null;
				return value.ToString();
			}

			return value;
		}
	}

}
