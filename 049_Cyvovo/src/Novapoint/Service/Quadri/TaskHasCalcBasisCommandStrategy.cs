/*
 * Answers whether a task has a calculation basis. The task is looked up by GUID in the active
 * model, and the answer is true when its CALCBASIS selection returns at least one feature.
 * ExecuteCommand checks the binder, model and task; TaskDefinitionHasCalcBasis runs the selection.
 */
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class TaskHasCalcBasisCommandStrategy : ServerCommandInvokerStrategy
    {
        // get a reference to the logger
        protected log4net.ILog m_log;
        public TaskHasCalcBasisCommandStrategy() 
        {
            m_log = log4net.LogManager.GetLogger(typeof(TaskHasCalcBasisCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {
            if ((int)CommandIds.TaskHasCalcBasis == cmd.CommandId)
            {
                var result = cmd.Result as TaskHasCalcBasisCommandResult;
                m_log.DebugFormat("Executing TaskHasCalcBasisCommand for TaskId:{0} ", ((TaskHasCalcBasisCommand)cmd).TaskGUID);
                // These are pessimistic defaults. ErrorCode becomes 0 only once the binder, the
                // model and the task are all found. A missing link at any level leaves -2 with
                // HasCalcBasis false.
                result.HasCalcBasis = false;
                result.ErrorCode = -2;

                Binder binder = Novapoint.CurrentBinder;

                if (null != binder)
                {
                    QuadriModel model = binder.ActiveModel;

                    if (null != model)
                    {
                        QuadriTaskDefinition taskDefinition = HelperMethods.GetTaskDefinitionById(
                            ((TaskHasCalcBasisCommand)cmd).TaskGUID,
                            model);
                        if (null != taskDefinition)
                        {
                            result.ErrorCode = 0;
                            // We want to get True if calc basis can be found
                            result.HasCalcBasis = TaskDefinitionHasCalcBasis(taskDefinition, model);
                            if (result.HasCalcBasis)
                                m_log.DebugFormat("CalcBasis found");
                            else
                                m_log.DebugFormat("CalcBasis not found");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false if the task has no CALCBASIS selection. It also returns false if the query
        /// result is not a QuadriFeatureSet or has zero features. The query is run in memory with
        /// RunQueryInMemory.
        /// </summary>
        private bool TaskDefinitionHasCalcBasis(QuadriTaskDefinition taskDefinition, QuadriModel model)
        {
            bool hasCalcBasis = false;

            QuadriSelection calcBasisSelection = HelperMethods.GetSelectionFromTask("CALCBASIS", taskDefinition);
            if (null != calcBasisSelection)
            {
                QuadriFeatureSet featureSet = model.RunQueryInMemory(calcBasisSelection) as QuadriFeatureSet;
                if ((null != featureSet)&&(featureSet.Count > 0))
                {
                    hasCalcBasis = true;
                }
            }
            else
            {
                hasCalcBasis = false;
            }
            return hasCalcBasis;
        }
    }
}
