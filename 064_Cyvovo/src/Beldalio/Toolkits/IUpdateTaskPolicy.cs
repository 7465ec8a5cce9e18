/*
 * Policy that updates the tasks of a task definition with the given update properties; file
 * options are passed by ref, so an implementation may replace them.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Tools;
using QuadriTaskDefinition = Cyvovo.Novapoint.Core.QuadriTaskDefinition;
using OpenFileToolOptions = Cyvovo.Novapoint.Tools.OpenFileToolOptions;
using TaskCreatorHelper = Cyvovo.Novapoint.Toolkits.TaskCreatorHelper;

namespace Cyvovo.Beldalio.Toolkits
{
    public interface IUpdateTaskPolicy
    {
        bool UpdateTasks(QuadriTaskDefinition taskDefinition, ref OpenFileToolOptions fileOptions, TaskCreatorHelper.TaskUpdateProperties taskUpdateProperties);
    }
}
