using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
 /// <summary>
 /// Base of the text and number fields of the element dialogs: a text box that can be created
 /// straight into its parent control.
 /// </summary>
 public abstract class CAbstractTextBox : TextBox
 {
  private bool m_bShowValidationErrorMsg = true;

  protected CAbstractTextBox()
  {
  }

  protected CAbstractTextBox(Control parentCtrl)
  {
   Parent = parentCtrl;
  }

  /// <summary>
  /// Whether the field itself tells the user of a value it cannot take; the dialogs that check
  /// their values themselves switch it off.
  /// </summary>
  public bool MyShowValidationErrorMsg
  {
   get { return m_bShowValidationErrorMsg; }
   set { m_bShowValidationErrorMsg = value; }
  }
 }
}
