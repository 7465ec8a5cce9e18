using System;
// Used for UITypeEditor, ITypeDescriptorContext...
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
// Another version names the document registration's wrapper DCMWrapper.
using DCMWrapper = structure.DocumentRegistration;

using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// Editor that opens the selected document with its associated application.
  /// </summary>
  public class DocumentViewer : UITypeEditor
  {
#region UITypeEditor
    /// <summary>
    /// Constructor
    /// </summary>
    public DocumentViewer()
    {
    }

    /// <summary>
    /// Returns a modal edit style.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    /// <summary>
    /// This editor doesn't support painting the representation.
    /// </summary>
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
      return false;
    }

    /// <summary>
    /// An additional function to remove [, ] and | from the filename and make it lower case
    /// </summary>
    public string PrepareFileName(string sFileName, bool bRemovePath)
    {
      // Brackets and '|' are stripped so a stored entry like "[a.pdf]|" compares equal to "a.pdf".
      string retVal = sFileName.Replace("[", "");
      retVal = retVal.Replace("]", "");
      retVal = retVal.Replace("|", "");

      // if we do a compare the file can't have a path
      if (bRemovePath)
        retVal = System.IO.Path.GetFileName(retVal);

      // Lower-casing makes the name comparison case-insensitive.
      retVal = retVal.ToLower();

      return retVal;
    }

    /// <summary>
    /// EditValue is called to edit the value of the object.
    /// </summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      string sFile = "", sLink = "";
      string sDescription;
      bool bLinked = false;

      DocumentList list = (DocumentList)context.Instance;
      // a trailing '|' marks a linked document
      if (((string)value).Substring(((string)value).Length - 1) == "|")
        bLinked = true;

     
        // The path is dropped so only the bare file name is matched against registered documents.
        string strFileName = PrepareFileName((string)value, true);
        if (GlobalData.GetSingleton().IsDCM == true)
        {
          int i;
          // In DCM mode the list must be owned by a DocumentRegistration or this cast throws.
          DocumentRegistration docreg = (DocumentRegistration)(list.owner);
          DCMWrapper wrapper = docreg.Wrapper;

          int Num = wrapper.GetNumberOfDocuments();

          for (i = 0; i < Num; i++)
          {
            int nShare;
            wrapper.GetDocumentAt(i, out sFile, out sLink, out sDescription, out nShare);

            sFile = PrepareFileName(sFile, true);

            // The loop does not stop on a match, so if several entries share a name the last match
            // wins; after a replacement strFileName no longer holds the bare name, so later
            // entries normally stop matching.
            if (sFile == strFileName)
            {
              if (bLinked)
                strFileName = PrepareFileName(sLink, false);
              else
                strFileName = wrapper.GetDocumentContentFile(i);
            }
          }
        }
        // The shell opens the file with its associated application; without DCM, or with no match,
        // the bare lower-cased name is used, which resolves against the current directory.
        System.Diagnostics.Process.Start(strFileName);


      // Returning null clears the property value after viewing.
      return null;
    }

    #endregion
  }
}
