/*
 * Opens the application options dialog, optionally focused on one category. Every overload funnels
 * into ShowCategoryOptions(panels, category). ShowCategoryOptions(category) fetches the panels
 * from the ApplicationOptionsManager service, and ShowOptions(panels) passes its own. The dialog
 * is refused while a comprehensive tool is active and is otherwise shown modally. Choosing reset
 * to default user settings in the dialog resets and reloads the user config, then exits the
 * application.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using log4net;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Actions
{
    public static class OptionActions
    {
        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// CanShowOptions is named as this action's allowed-to-run check, so the action is blocked
        /// while a comprehensive tool is active.
        /// </summary>
        [ActionMethod(AllowedToRunMethodName = "CanShowOptions")]
        public static void ShowOptions()
        {
            // A null category shows the manager's panels without preselecting a category.
            ShowCategoryOptions(null);
        }

        public static void ShowOptions(IList<OptionsPanel> panels)
        {
            ShowCategoryOptions(panels, null);
        }

        [ActionMethod("Show category options", "Show options for category")]
        public static void ShowCategoryOptions(string category)
        {
            // The lookup yields null when the service is missing or is not an
            // ApplicationOptionsManager. In that case nothing is shown and only a debug message is
            // logged.
            var optionsMgr = ApplicationBase.Instance.GetService(typeof(ApplicationOptionsManager))
                as ApplicationOptionsManager;
            if (optionsMgr != null)
            {
                ShowCategoryOptions(optionsMgr.PanelList, category);
            }
            else
            {
                m_Log.Debug("Failed to get options manager from service manager. A timing problem?");
            }
        }

        public static void ShowCategoryOptions(IList<OptionsPanel> panelsToShow, string category)
        {
            if (!CanShowOptions())
            {
                VnMessageBox.Show("Unable to open options dialog. Try closing the active tool.", ApplicationBase.Instance.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A null panel list shows no dialog and gives no message.
            if (panelsToShow != null)
            {
                var frm = new AppOptionForm(panelsToShow)
                { Text = Resources.ShowOptions_Text };

                frm.ResetToDefaultUserSettings += FrmOnResetToDefaultUserSettings;
                
                if (category != null)
                {
                    frm.SetCategory(category);
                }
                // The dialog copies the main form's StartPosition.
                frm.StartPosition = ApplicationBase.Instance.MainForm.StartPosition;
                frm.ShowDialog();
            }
        }

        public static bool CanShowOptions()
        {
            if (ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The message box comes before Exit, so the user acknowledges it before the application
        /// closes. As the message states, the user must restart manually to get the new settings.
        /// </summary>
        private static void FrmOnResetToDefaultUserSettings(object sender, System.EventArgs eventArgs)
        {
            Novapoint.ResetUserConfig();
            Novapoint.ReloadUserConfig();
            
            VnMessageBox.Show($"Restart '{ApplicationBase.Instance.Title}' to get new settings. The program will auto close and you need to manually restart.");
            Application.Exit();
        }
    }
}
