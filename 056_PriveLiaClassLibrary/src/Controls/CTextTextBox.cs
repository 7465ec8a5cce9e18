/*
 * Plain text box; the parent-taking constructor sets Parent and turns off validation error
 * messages.
 */
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
 public class CTextTextBox : CAbstractTextBox
 {
  public delegate string TextBoxInvalidFormatDelegate(Control sender, string sMsg);

  public CTextTextBox()
  {
  }
  public CTextTextBox(Control parentCtrl) : base(parentCtrl)
  {
   Parent = parentCtrl;
   MyShowValidationErrorMsg = false;
  }
 }
}
