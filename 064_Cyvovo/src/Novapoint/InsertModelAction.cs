/*
 * Registers two menu actions, each delegating to a new InsertModelController: one inserts a Quadri
 * model and one selects the default conversion rule. Both are enabled only while a model is active
 * and no tool is running.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Actions;

namespace Cyvovo.Novapoint
{
    public static class InsertModelAction
    {
        /// <summary>
        /// The third attribute argument names the guard method that decides whether the action may
        /// run.
        /// </summary>
        [ActionMethod("Insert Quadri Model", "Insert a Quadri model into the current model", "CanInsertModel")]
        public static void InsertModel()
        {
            new InsertModelController().Insert();
        }

        [ActionMethod("Set Default ConversionRule", "Select conversion rule for Insertion of the a quadri model into the current model", "CanSetDefaultRule")]
        public static void SetDefaultConversionRule()
        {
            new InsertModelController().SelectConversionRule();
        }

        public static bool CanSetDefaultRule()
        {
            return ApplicationBase.DataManager.ActiveModel != null && Novapoint.Instance.ToolManager.ActiveTool == null;
        }

        public static bool CanInsertModel()
        {
            return ApplicationBase.DataManager.ActiveModel != null && Novapoint.Instance.ToolManager.ActiveTool == null;
        }
    }
}
