/*
 * Opens the options dialog with only the window-capture panels. It copies the options manager's
 * panel list, drops every panel that is not a WindowCaptureOptionsPanel and shows the rest.
 */
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Search;
using Cyvovo.Novapoint.Actions;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Tools
{
  public class WindowCaptureSettingsAction : ActionBase
  {
    public WindowCaptureSettingsAction() : base(typeof(WindowCaptureSettingsAction).FullName)
    {
    }

    public override void Execute()
    {
      
      ApplicationOptionsManager optionsManager = ApplicationBase.Instance.GetService(typeof(ApplicationOptionsManager))
        as ApplicationOptionsManager;

      // Filtering a copy leaves the manager's own panel list unchanged.
      List<OptionsPanel> list = new List<OptionsPanel>(optionsManager.PanelList);
      // Walking backwards lets RemoveAt drop an entry without shifting the entries not yet
      // visited.
      for (int i = list.Count - 1; i >= 0; --i)
      {
        WindowCaptureOptionsPanel ocPanel = list[i] as WindowCaptureOptionsPanel;
        if (ocPanel == null)
          list.RemoveAt(i);
      }
      
      OptionActions.ShowOptions(list);
    }

    /// <summary>
    /// Requires an active GraphicalWindow, the same condition as the capture action itself.
    /// </summary>
    public override bool IsAllowedToRun()
    {
      GraphicalWindow form = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow()
        as GraphicalWindow;

      return form != null;
    }
  }
}
