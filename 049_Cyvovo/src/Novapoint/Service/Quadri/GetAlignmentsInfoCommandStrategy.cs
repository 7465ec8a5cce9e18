/*
 * Part of a command strategy that gathers alignment information into a
 * GetAlignmentsInfoCommandResult. This part creates the type's logger and walks the task tree.
 * FindAlignmentInfo recurses through task folders and hands each QuadriTaskDefinition, together
 * with the caller's tag, to FindAlignmentInfoFromDefinition, always passing the same result object
 * along.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Novapoint.Core.QuadriModel;
using Cyvovo.Core.Model;
using Cyvovo.Core.IO;
using Cyvovo.Core;
using Cyvovo.Core.Sql;
using Cyvovo.Core.UI.ProgressWindow;
using Cyvovo.Core.Runtime;
using Novapoint.Core.UI;
using Cyvovo.Core.Math;
using log4net;
using ULogger = Cyvovo.Novapoint.Service.Utility.Logger;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class GetAlignmentsInfoCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetAlignmentsInfoCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetAlignmentsInfoCommandStrategy));
        }


        /// <summary>
        /// Depth-first: folder children are visited in SubTaskTypes order, and a node that is
        /// neither a folder nor a QuadriTaskDefinition is ignored.
        /// </summary>
        private void FindAlignmentInfo(ITaskType taskType, string tag, GetAlignmentsInfoCommandResult res)
        {
            if (taskType is ITaskFolder)
            {
                foreach (ITaskType index in (taskType as ITaskFolder).SubTaskTypes)
                {
                    FindAlignmentInfo(index, tag, res);
                }
            }
            else
            {
                QuadriTaskDefinition td = taskType as QuadriTaskDefinition;
                if (td != null)
                {
                    FindAlignmentInfoFromDefinition(td, tag, res);
                }
            }
        }
    }
}
