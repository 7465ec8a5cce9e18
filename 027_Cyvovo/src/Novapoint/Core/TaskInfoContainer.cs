using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Container for task information.
    /// </summary>
    public class TaskInfoContainer : DataContainerBase
    {
        /// <summary>
        /// Constructs a new instance of a TaskInfoContainer object.
        /// </summary>
        public TaskInfoContainer() : base(new TaskTemplateSectionHandler(), new TaskInfoApplier())
        {
        }

        /// <summary>
        /// Creates a new default data object.
        /// </summary>
        /// <returns>The created data object.</returns>
        protected override object CreateDefaultData()
        {
            // A new empty TaskTemplateInfo is built on every call, so no two callers ever receive
            // the same default instance.
            return new TaskTemplateInfo();
        }
    }
}
