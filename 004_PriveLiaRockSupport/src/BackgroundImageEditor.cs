using System;
// Used for UITypeEditor, ITypeDescriptorContext...
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// Editor that lets the user browse for the file of a background image.
  /// </summary>
  public class BackgroundImageEditor : UITypeEditor
  {
    private IWindowsFormsEditorService edSvc;

    #region UITypeEditor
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
    /// Returns whether or not the dialog can be resized.
    /// </summary>
    public override bool IsDropDownResizable
    {
      get { return true; }
    }

    /// <summary>
    /// EditValue is called to edit the value of the object.
    /// </summary>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // Without an editor service we can't do anything.
      if ((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService)) != null)
      {
          OpenFileDialog dlg = new OpenFileDialog();
          dlg.CheckFileExists = true;
          dlg.Filter = "TIF Files (*.tif;*.tiff)|*.tif;*.tiff|JPG Files (*.jpg)|*.jpg|JPG and TIF files (*.jpg;*.tif*;.tiff)|*.jpg;*.tif;*.tiff|All files (*.*)|*.*";
          // Filter indexes are 1-based, so 3 preselects the combined JPG and TIF entry.
          dlg.FilterIndex = 3;
          // The grid must be showing a BackgroundImage for this cast; its DocumentFolder becomes
          // the starting folder.
          dlg.InitialDirectory = ((BackgroundImage)context.Instance).DocumentFolder;
          dlg.SupportMultiDottedExtensions = true;
          dlg.Title = "Select file for background image:";
          // Cancelling keeps the current value unchanged.
          if (dlg.ShowDialog() == DialogResult.Cancel)
              return value;
          return dlg.FileName;
      }
      // With no editor service the value is replaced by an empty string rather than kept.
      return "";
    }
    #endregion

    #region Helper Methods
    private void p_DoQuit(System.Object sender, System.EventArgs e)
    {
      // edSvc is never assigned in this class, so this stays a no-op here.
      if (edSvc != null)
        edSvc.CloseDropDown();
    }
    #endregion
  }
}
