using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentationTools.TaskPerformers
{
    /// <summary>
    /// What the openers of presentation tasks share.
    /// </summary>
    public abstract class PresentationOpenerBase
    {
        /// <summary>
        /// Finds the presentation task a window shows: an opened presentation's window is captioned
        /// with the task's name. Null when the active model holds no task of that name.
        /// </summary>
        public static QuadriTaskDefinition FindTaskOfPresentationWindow(GraphicalWindow window)
        {
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (window == null || model?.TaskTree?.TaskIndex == null)
                return null;
            return model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().FirstOrDefault(task => task.Name == window.Text);
        }
    }
}
