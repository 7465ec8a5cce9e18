/*
 * Static helpers for view-task exports. GetTaskParameters resolves a view task id in the active
 * model to its task definition, presentation serializer and render drawing-rule file. The window
 * helpers report the active window only when it is a graphical one.
 */
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public static class TaskPerformerHelper
    {
        /// <summary>
        /// Gets the parameters for the given view task
        /// </summary>
        public static bool GetTaskParameters(int viewTaskTypeId, out QuadriTaskDefinition taskDefinition,
            out PresentationTaskSerializerBase taskSerializer, out string drawingRulePath, out bool isTemp)
        {
            taskDefinition = null;
            taskSerializer = null;
            drawingRulePath = "";
            isTemp = false;

            // Every out value has a default, so on a false return the caller sees nulls, an empty
            // path and isTemp false, except for values already filled before the failing check.
            var currentModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (currentModel == null)
                return false;

            taskDefinition = currentModel.TaskTree.TaskIndex.FindTaskDefinition(viewTaskTypeId);
            if (taskDefinition == null)
                return false;

            if (taskDefinition.IsDeleted)
            {
                // A deleted task shows a message box before returning false.
                MessageBox.Show(Properties.Resources.TaskDeleted);
                return false;
            }

            QuadriSelection viewSelection = null;
            // The serializer is built for the Render rule type, and the rule-file path and
            // temporary flag come back through out values.
            taskSerializer = TaskUtils.CreateSerializer(taskDefinition, out drawingRulePath, out isTemp, DrawingRuleType.Render);

            if (taskSerializer != null)
                viewSelection = taskSerializer.SourceSelection;

            // Both a source selection and a non-blank drawing-rule path are needed for true.
            if (viewSelection == null || string.IsNullOrWhiteSpace(drawingRulePath))
                return false;

            return true;
        }

        public static bool HasValidActiveWindow()
        {
            // A non-graphical or missing active window gives false.
            return ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() is GraphicalWindow;
        }

        public static GraphicalWindow GetActiveWindow()
        {
            return ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
        }
    }
}
