using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    /// <summary>
    /// A model a model manager added to the data manager, with the task it belongs to once bound.
    /// </summary>
    internal class ModelItem
    {
        public ModelItem(IModel model)
        {
            Model = model;
        }

        /// <summary>
        /// The model the manager added.
        /// </summary>
        public IModel Model { get; private set; }

        /// <summary>
        /// The task the model is bound to; null until bound and after the task is removed.
        /// </summary>
        public QuadriTaskDefinition Task { get; set; }
    }
}
