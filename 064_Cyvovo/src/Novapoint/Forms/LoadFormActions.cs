/*
 * Adds an action that opens the extension manager as a modal dialog owned by the main form,
 * allowed only while no comprehensive tool is active.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
namespace Cyvovo.Novapoint.Forms
{
    public class LoadFormActions
    {
        [ActionMethod("Extension Manager...", AllowedToRunMethodName = "CanShowExtensionForm")]
        public static void ShowExtensionForm()
        {
            ExtensionManagerForm form = new ExtensionManagerForm();
            form.ShowDialog(ApplicationBase.Instance.MainForm);
        }
        public static bool CanShowExtensionForm()
        {
            return Novapoint.Instance.ToolManager.ActiveComprehensiveTool == null;
        }
    }
}
