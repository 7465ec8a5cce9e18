/*
 * Binds a server model and task type to a project state and name, passing them unchanged to its
 * ServerProjectTaskType base.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.Log;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    public class ServerProjectModel : ServerProjectTaskType, IQueryProvider
    {
        public ServerProjectModel(ServerModel serverModel, TaskType taskType, ProjectState state = ProjectState.EditServerProject, string name = "") : base(serverModel, taskType, state, name)
        {
        }

    }
}
