/*
 * Numeric text box whose text is read as a double. OnKeyDown sets m_bNonNumPressed for disallowed
 * keys, and OnKeyPress then discards that character. DoubleValue accepts . or , as decimal point
 * and, on a parse failure, asks InvalidFormatEvent for a value.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
 public class CNumberTextBox : CAbstractTextBox
 {
  public delegate double TextBoxInvalidFormatDelegate(Control sender, string sMsg);

  // The decimal point the environment is using.
  // Both . and , count as decimal points independent of which
  // the environment is using.
  static string c_DecimalPoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

  /// <summary>
  /// Written by OnKeyDown, read by OnKeyPress.
  /// </summary>
  private bool			m_bNonNumPressed = true;
  public CNumberTextBox()
  {
  }
  public CNumberTextBox(Control parentCtrl) : base(parentCtrl)
  {
  }

  public event TextBoxInvalidFormatDelegate	InvalidFormatEvent;

  public double DoubleValue
  {
   get
   {
    try
    {
     // With a , culture, text 3.5 becomes 3,5 before parsing; empty text reads as 0.
     if (Text == "")
      return 0.0;

     else if (Text.IndexOf(".") != -1 && c_DecimalPoint != ".")
      return double.Parse(Text.Replace(".", c_DecimalPoint));

     else if (Text.IndexOf(",") != -1 && c_DecimalPoint != ",")
      return double.Parse(Text.Replace(",", c_DecimalPoint));
     else
      return double.Parse(Text);
    }
    catch (System.FormatException)
    {
    	if (InvalidFormatEvent != null)
     {
      string errmsg = "Number is not on valid format. Must be a double." + System.Environment.NewLine;
      // The handler's result is stored through the setter, then read back through this getter.
      DoubleValue = InvalidFormatEvent(this, errmsg);
      return DoubleValue;
     }
     else
      return 0.0;
    }
   }
   set
   {
    base.Text = value.ToString();
   }
  }

  public override string 	Text
  {
   // Setting Text does nothing; only DoubleValue writes, via base.Text.
   set {}
  }

  protected override void
   OnTextChanged(EventArgs e)
  {
   String s = Text;

   // A lone -, . or , cannot parse yet, so no change is raised.
   if (s.Length == 1 && s.IndexOf("-") == 0)
    return;

   if (s.Length == 1)
   {
    if (s.IndexOf(".") == 0 || s.IndexOf(",") == 0)
     return;
   }

   base.OnTextChanged(e);
  }

  protected override void OnKeyDown(KeyEventArgs e)
  {
   m_bNonNumPressed = false;

   if ((int)e.KeyCode < (int)Keys.NumPad0 
		|| (int)e.KeyCode > (int)Keys.NumPad9)
   {
    if ((int)e.KeyCode < (int)Keys.D0 
	|| (int)e.KeyCode > (int)Keys.D9)
    {
     if (e.KeyCode != Keys.Back)
     {
      m_bNonNumPressed = true;
     }
    }
   }

   if (e.KeyCode == Keys.Oemcomma ||
		e.KeyCode == Keys.OemPeriod)
   {
    // A separator passes only while the text has neither . nor ,.
    if (Text.IndexOf(",") == -1 &&
	Text.IndexOf(".") == -1)
    {
     m_bNonNumPressed = false;
     return;
    }
   }

   else if (e.KeyCode == Keys.OemMinus ||
		e.KeyCode == Keys.Subtract)
   {
    int idx = SelectionStart;

    // Minus passes into empty text, or at caret 0 if no minus exists yet.
    if (Text.Length == 0
	&& Text.IndexOf("-") == -1)
    {
     m_bNonNumPressed = false;
     return;
    }
    if (Text.Length > 0
	&& Text.IndexOf("-") == -1
	&& idx == 0)
    {
     m_bNonNumPressed = false;
    }
   }
  }
  protected override void OnKeyPress(KeyPressEventArgs e)
  {
   if (m_bNonNumPressed == true)
   {
    e.Handled = true;
    return;
   }
  }
 }
}
