/*
 * Action that opens a new segment editor window bound to the current binder's active model, or to
 * no model when there is no current binder.
 */
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
 
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    public static class Actions
    {
        [ActionMethod]
        public static void OpenSE()
        {
            UiWindowManager wm = ApplicationBase.Instance.UI.WindowManager;
            // The window definition is looked up by its assembly-qualified type name string.
            UiWindowDefinition winDef = wm.FindWindowDefinitionByType("Cyvovo.Novapoint.Core.UI.SegmentEditor.SegmentEditorWindow, Novapoint.Core.UI.SegmentEditor");
            NovapointCreator.Instance.OpenNewWindow(winDef, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel, Properties.Resources.SegmentEditorWindowTitle);
        }
    }
}
