/*
 * Captures the active graphical window using options from the application settings. Execute reads
 * the image format, capture target, folder and notification flag and passes them to CaptureWindow.
 * IsAllowedToRun permits the action only while the active window is a GraphicalWindow.
 */
using System;
using Cyvovo.Core.Actions;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Search;
using Cyvovo.Novapoint.Core.UI;
using System.Net.Http.Headers;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Tools
{
  public class WindowCaptureAction : ActionBase
  {
    public WindowCaptureAction() : base(typeof(WindowCaptureAction).FullName)
    {
    }

    public override void Execute()
    {
      // The cast yields null for any other window type; IsAllowedToRun checks for that case.
      GraphicalWindow activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow()
        as GraphicalWindow;

      var settings = Properties.Settings.Default;

      // Settings
      string winCaptureImageFormat = settings.CaptureWindow_ImageFormat;
      // "Clipboard" maps to Clipboard, "Folder" to SaveToFolder, and any other value to
      // SaveTimeToLocalFolder; the comparison is case-sensitive, so "clipboard" selects
      // SaveTimeToLocalFolder.
      GraphicalWindow.ScreenCaptureTarget winCaptureClip = settings.CaptureWindow_Clipboard.Equals("Clipboard") ?
        GraphicalWindow.ScreenCaptureTarget.Clipboard : settings.CaptureWindow_Clipboard.Equals("Folder") ?
        GraphicalWindow.ScreenCaptureTarget.SaveToFolder : GraphicalWindow.ScreenCaptureTarget.SaveTimeToLocalFolder;
      string winCaptureFolder = settings.CaptureWindow_FolderPath;
      bool winCaptureDataWindows = settings.CaptureWindow_Notifications;

      activeWindow.CaptureWindow(winCaptureFolder,winCaptureClip,winCaptureImageFormat,winCaptureDataWindows);      
    }

    public override bool IsAllowedToRun()
    {
      GraphicalWindow form = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() 
        as GraphicalWindow;

      return form != null;
    }
  }
}
