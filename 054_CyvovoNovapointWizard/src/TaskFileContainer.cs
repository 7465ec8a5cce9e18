using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard
{
    /// <summary>
    /// Container of a model template's task file: its Tasks section names the file whose task tree is copied into
    /// the new model.
    /// </summary>
    public class TaskFileContainer : DataContainerBase
    {
        public TaskFileContainer()
            : base(new TaskFileSectionHandler(), new TaskFileApplier()) { }

        /// <summary>
        /// Default data is a new TasksTemplateFileInfo, created on every call.
        /// </summary>
        protected override object CreateDefaultData()
        {
            return new TasksTemplateFileInfo();
        }
    }
}
