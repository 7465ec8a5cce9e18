/*
 * Provides a menu action that opens the dialog for converting Alignment task definitions to
 * Non-Alignment ones. A guard method enables the action only when the current binder has an active
 * model with a task root. Both methods read Novapoint.CurrentBinder and its ActiveModel again on
 * every call.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint
{
    public static class ConvertTaskDefinitionAction
    {
        public static bool CanConvertAlignmentsToNonAlignments()
        {
            Binder activeBinder = Novapoint.CurrentBinder;
            if (activeBinder == null) return false;

            QuadriModel model = activeBinder.ActiveModel;
            if (model == null) return false;

            bool result = model.TaskRoot != null;
            return result;
        }

        /// <summary>
        /// The action relies on the guard named in AllowedToRunMethodName for the TaskRoot check.
        /// Here it only returns silently when the binder or the model is null.
        /// </summary>
        [ActionMethod("Convert Alignments to Non-Alignments", "Convert the Alignment task definitions to Non-Alignment task definitions", AllowedToRunMethodName = "CanConvertAlignmentsToNonAlignments")]
        public static void ConvertAlignmentsToNonAlignments(string taskTag)
        {
            Binder activeBinder = Novapoint.CurrentBinder;
            if (activeBinder == null) return;

            QuadriModel model = activeBinder.ActiveModel;
            if (model == null) return;

            // Both ID collections are computed from the same model and passed to the dialog
            // together with that model, with the main form as the dialog's owner.
            var taskTypes = NonAlignmentConverter.GetConvertiableAlignmentTaskTypeIds(model);
            var resultFeatureIds = NonAlignmentConverter.GetConvertibleFeatureTypeIds(model);
            ConvertAlignmentsToNonAlignmentsDialog.ShowTasks(model, taskTypes, resultFeatureIds, ApplicationBase.Instance.MainForm);
        }

    }
}
