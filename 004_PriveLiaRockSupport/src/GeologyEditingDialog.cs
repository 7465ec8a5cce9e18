/*
 * Supplies a property-grid drop-down editor for Q-system rock parameters, plus a small key-value
 * wrapper for display. EditValue gets the editor service, chooses a picker mode from the edited
 * property's name, shows the picker as a drop-down and returns the picker's value once it closes.
 * A click on the picker closes the drop-down through the stored service.
 */
using System;
using System.Collections.Generic;

namespace PriveLia.RockSupport
{
    public class QParameterEditor : System.Drawing.Design.UITypeEditor
{
	/// <summary>
	/// Set on each EditValue call and cleared after the drop-down closes, so the click handler can
	/// close only a drop-down that is open.
	/// </summary>
	private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;
	public QParameterEditor() : base()
	{
	}
	public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
	{
		return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
	}
	public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
	{
		return false;
	}
	
	public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
		
		if (edSvc != null)
		{
			QValuePickerDropDown  lb = new QValuePickerDropDown();
			int iMinimumWidth=lb.MinimumWidth;
			// The incoming value must be a boxed double, or this cast throws.
			lb.Value = (double)value;
			string sPropertyName = context.PropertyDescriptor.Name;
			// Matches names case-insensitively; any other name leaves the picker's default mode.
			if (sPropertyName.ToUpper() == "RQD")
			{
				lb.Mode = QValuePickerDropDown.eMode.eRQD;
			}
			else if (sPropertyName.ToUpper() == "JN")
			{
				lb.Mode = QValuePickerDropDown.eMode.eJn;
			}
			else if (sPropertyName.ToUpper() == "JR")
			{
				lb.Mode = QValuePickerDropDown.eMode.eJr;
			}
			else  if (sPropertyName.ToUpper() =="JA" )
			{
					lb.Mode = QValuePickerDropDown.eMode.eJa;
			}
			else if (sPropertyName.ToUpper() == "JW")
			{
					lb.Mode = QValuePickerDropDown.eMode.eJw;
			}
			else if (sPropertyName.ToUpper() == "SRF")
			{
				lb.Mode = QValuePickerDropDown.eMode.eSRF;
			}
			lb.SelectedIndexChanged+=new EventHandler(p_SelectedIndexChanged);
			lb.Click+=new EventHandler(p_Click);
			// Width is the picker's computed content width plus a 50-pixel margin.
			lb.Width = lb.CalcRequiredWidth()+50;

			// Blocks until the drop-down closes, for example after p_Click calls CloseDropDown.
			edSvc.DropDownControl(lb);
			edSvc=null;
			return lb.Value;
		} 
		// Without an editor service, an empty string is returned instead of the original value.
		return ""; 
	}
	
	private void p_Click(object sender, EventArgs e)
	{
		if( edSvc!=null )
		{
			edSvc.CloseDropDown();
		}
	}
	private void p_SelectedIndexChanged(object sender, EventArgs e)
	{
	}
	private void p_DoQuit(System.Object sender, EventArgs e)
	{
		if( edSvc!=null )
		{
			edSvc.CloseDropDown();
		}
	}
}

public class MyKeyValuePair
{
	private KeyValuePair<string, double> m_pair;
	public MyKeyValuePair(KeyValuePair<string, double> pair)
	{
		m_pair=pair;
	}
	public double Value
	{
		get
		{
			return m_pair.Value;
		}
	}
	public override string ToString()
	{
		// Puts the value first, e.g. key "A" with value 1.5 gives "1.5:\t A".
		return string.Format("{1}:\t {0}", m_pair.Key, m_pair.Value);
	}
}
}
