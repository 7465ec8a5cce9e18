/*
 * A combo box cell and its editing control let a grid column hold AttributeValue objects while
 * users type free text. The cell uses its value type as its formatted type and turns incoming
 * strings into AttributeValue in SetValue and ParseFormattedValue. The editing control keeps its
 * own formatted value, seeded from the current cell when it is attached to the grid. It rebuilds
 * that value from Text whenever the two no longer match.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI
{

#region Class ComboItem

	internal class ComboItem
	{
		public ComboItem(string displayText, object value)
		{
			DisplayText = displayText;
			Value = value;
		}

		public string DisplayText { get; set; }

		public object Value { get; set; }
	}

#endregion
	
#region Class DataGridViewComboBoxEditingControlEx

	internal class DataGridViewComboBoxEditingControlEx : DataGridViewComboBoxEditingControl
	{
		protected object m_editingFormattedValue;
		protected Type m_formattedType;

		public override object EditingControlFormattedValue
		{
			get
			{
				return this.m_editingFormattedValue;
			}
			// Only stores the value; Text and the list selection are left as they are.
			set
			{
				if (!object.Equals(this.m_editingFormattedValue, value))
				{
					this.m_editingFormattedValue = value;
				}
			}
		}

		public override DataGridView EditingControlDataGridView
		{
			get { return base.EditingControlDataGridView; }
			set
			{
				base.EditingControlDataGridView = value;
				// With no current cell, the type falls back to string, so edits come back as plain
				// Text and the previously held value is kept until then.
				if (value.CurrentCell != null)
				{
					this.m_editingFormattedValue = value.CurrentCell.Value;
					this.m_formattedType = value.CurrentCell.FormattedValueType;
				}
				else
				{
					this.m_formattedType = typeof(string);
				}
			}
		}

		public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// Rebuilt when nothing is held or the held value's text differs from what is typed,
			// e.g. after the user edits the box.
			if (this.m_editingFormattedValue == null || this.m_editingFormattedValue.ToString() != this.Text)
			{
				if (this.m_formattedType == typeof(AttributeValue))
				{
					AttributeValue val = new AttributeValue(this.Text);
					// The new value is flagged as an expression whenever IsRegEx(true) reports
					// true for it.
					val.IsExpression = val.IsRegEx(true);
					this.m_editingFormattedValue = val;
				}
				else
				{
					this.m_editingFormattedValue = this.Text;
				}
			}
			return this.m_editingFormattedValue;
		}
	}

#endregion

#region Class DataGridViewComboBoxCellEx

	internal class DataGridViewComboBoxCellEx : DataGridViewComboBoxCell
	{
		public override Type FormattedValueType
		{
			get
			{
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

		/// <summary>
		/// For AttributeValue columns, null and empty text become AttributeValue.Empty and other
		/// non-AttributeValue values are wrapped from their ToString text. Other column types pass
		/// through unchanged.
		/// </summary>
		protected object ConvertValue(object value)
		{
			if (this.ValueType == typeof(AttributeValue))
			{
				if (value != null)
				{
					if (!(value is AttributeValue))
					{
						string strValue = value.ToString();

						if (string.IsNullOrEmpty(strValue))
						{
							value = AttributeValue.Empty;
						}
						else
						{
							value = new AttributeValue(strValue);
						}
					}
				}
				else
				{
					value = AttributeValue.Empty;
				}
			}

			return value;
		}

		protected override bool SetValue(int rowIndex, object value)
		{
			value = ConvertValue(value);
			return base.SetValue(rowIndex, value);
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			object value = ConvertValue(formattedValue);
			// Reference equality shows whether ConvertValue replaced the input; if not, the base
			// parsing is used.
			if (value == formattedValue) 
			{
				return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
			}
			else
			{
				return value;
			}
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			// For formatting or display, ToString gives the text, so an AttributeValue shows its
			// text and null shows an empty string.
			if ((context & DataGridViewDataErrorContexts.Formatting) == DataGridViewDataErrorContexts.Formatting || (context & DataGridViewDataErrorContexts.Display) == DataGridViewDataErrorContexts.Display)
			{
				if (value == null)
				{
					return string.Empty;
				}
				return value.ToString();
			}
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter,
					formattedValueTypeConverter, context);
		}
	}

#endregion
}
