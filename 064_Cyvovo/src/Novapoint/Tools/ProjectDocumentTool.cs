namespace Cyvovo.Novapoint.Tools
{
    using System.Linq;

    using Cyvovo.Core.Selection;
    using Cyvovo.Core.Tools;
    using Cyvovo.Beldalio.Core;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.TaskPerformers;

    /// <summary>
    /// Tool used to augment the project model with a reference to a document.
    /// </summary>
    ///
    public class ProjectDocumentTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// File name at load, compared in Confirm to decide whether a modified document is renamed;
        /// empty for new documents.
        /// </summary>
        private string m_OpeningFileName = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectDocumentTool"/> class.
        /// </summary>
        public ProjectDocumentTool()
            : base(new ProjectDocumentToolOptions(), true)
        {
            // Registers an opener for project documents each time the tool is constructed.
            Novapoint.TaskPerformerRegistry.Register(new ProjectDocumentOpener(TaskSerializer));
        }

        /// <summary>
        /// The implementation should setup the subtools used by the tool.
        /// </summary>
        /// <param name="subTools">Subtools list.</param>
        ///
        protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
        {
        }

        /// <summary>
        /// When implemented by a derived class, provides the task serializer for the tool.
        /// </summary>
        /// <returns>The task serializer.</returns>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return TaskSerializer;
        }

        private static ProjectDocumentTaskSerializer TaskSerializer
        {
            // Each read returns a new serializer, so CreateTaskSerializer and the registered
            // opener never share one.
            get { return new ProjectDocumentTaskSerializer(); }
        }

        /// <summary>
        /// Gets the <see cref="ToolOptions"/>.
        /// </summary>
        public new ProjectDocumentToolOptions Options
        {
            get { return (ProjectDocumentToolOptions)base.Options; }
        }

        /// <summary>
        /// When overridden in an inheriting class, initiates options using the
        /// passed task serializer.
        /// </summary>
        /// <param name="taskSerializer">See ToolHelper Description.</param>
        ///
        /// <exception cref="ToolHelperException"> See ToolHelper Description.</exception>
        ///
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var ser = (ProjectDocumentTaskSerializer)taskSerializer;
            // BeginUpdate and EndUpdate bracket the file name change, with the finally making sure
            // EndUpdate still runs if it throws.
            this.Options.BeginUpdate();
            try
            {
                this.Options.FileName = ser.DocumentFile;
                m_OpeningFileName = Options.FileName;
            }
            finally
            {
                this.Options.EndUpdate();
            }
        }

        /// <summary>
        /// When implemented by a derived class, provides the task performer verb.
        /// </summary>
        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Create; }
        }

        /// <summary>
        /// Called when notifying the tool that it is being entered.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // Only create mode takes a parent folder from the selection; modify keeps the existing
            // parent.
            if (this.Mode != ToolMode.Create)
            {
                return;
            }

            Cyvovo.Core.Model.ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            if (selection.Count == 1)
            {
                var selected = selection.FirstObjectItem as QuadriCompositeTaskDefinition;
                // Only a document root or document set can be the parent; anything else is cleared
                // to null.
                if (selected == null || (selected.TaskTypeTag != "ProjectDocumentRoot" && selected.TaskTypeTag != "ProjectDocumentSet"))
                {
                    selected = null;
                }

                // With other than exactly one selected object, ParentDocumentSet is left
                // unchanged.
                this.Options.ParentDocumentSet = selected;
            }
        }

        protected override bool CanConfirm()
        {
            return this.Options.FileExists;
        }

        private static QuadriTaskDefinition GetCurrentSelectedTask()
        {
            var selectedQuadriTaskDefinitions = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriTaskDefinition>();
            var selectedQuadriTaskDefinition = selectedQuadriTaskDefinitions.FirstOrDefault();
            return selectedQuadriTaskDefinition;
        }

        /// <summary>
        /// Called when notifying the tool that it may be activated and requesting determination 
        /// of whether it can accept the activation with the passed arguments.
        /// </summary>
        /// <param name="args">Arguments pertaining to the possible activation.</param>
        /// <returns>A value indicating if the activation would be accepted with the passed arguments.</returns>
        ///
        public override bool CanActivate(ToolActivationArgs args)
        {
            var selectedTask = GetCurrentSelectedTask();

            if (selectedTask == null)
                return false;

            if (!selectedTask.IsAlive)
                return false;

            var tag = selectedTask.TaskTypeTag;
            var isDocumentRoot = tag == "ProjectDocumentRoot";
            var isDocumentSet = tag == "ProjectDocumentSet";
            // An existing document is accepted only for modify, while roots and sets accept any
            // mode.
            var isDocument = tag == "ProjectDocument" && args.ToolMode == ToolMode.Modify;

            if (isDocumentRoot || isDocumentSet || isDocument)
            {
                QuadriModel model = base.Helper.GetCurrentModel();
                return model != null;
            }

            return false;
        }

        /// <summary>
        /// When overridden in an inherriting class, acts upon the confirmation of the tool creation.
        /// </summary>
        ///
        /// <exception cref="ToolHelperException"> See ToolHelper Description.</exception>
        ///
        protected override void Confirm()
        {
            var model = this.Helper.EnsureCurrentModel();
            // All changes below are grouped in one model update, with EndUpdate in finally.
            model.BeginUpdate();
            try
            {
                if(Mode == ToolMode.Modify)
                {
                    // Renaming happens only when the file really changed, so a name typed by the
                    // user survives other edits.
                    if (HasFileNameChanged(m_OpeningFileName, Options.FileName))
                    {
                        var task = Helper.CurrentTaskDefinition;
                        task.Name = Options.DisplayFileName;
                    }
                }

                if(this.Mode == ToolMode.Create)
                {
                    this.SuggestParentFolderBySelection();
                }
                
                this.Helper.EnsureTaskExecution(true);
                var ser = (ProjectDocumentTaskSerializer)this.Helper.TaskSerializer;
                // The file name is written after EnsureTaskExecution, which gives the helper its
                // task serializer.
                ser.DocumentFile = this.Options.FileName;
            }
            finally
            {
                model.EndUpdate();
            }
        }

        private bool HasFileNameChanged(string openingFileName, string filename)
        {
            // An empty starting name, as in create mode, never counts as changed.
            if (!string.IsNullOrEmpty(openingFileName))
            {
                return !string.Equals(openingFileName, filename, System.StringComparison.InvariantCulture);
            }
            return false;
        }

        private void SuggestParentFolderBySelection()
        {
            ITaskCreator activity = this;
            var parentComposite = this.Options.ParentDocumentSet;
            var mod = this.Helper.EnsureCurrentModel();
            // A missing or disposed parent falls back to the model's document root.
            if (parentComposite?.IsDisposed() ?? true)
            {
                parentComposite = mod.EnsureDocumentRoot();
            }

            // The folder and name are suggested only when the parent is in the tool's model and
            // accepts this task type as a new child.
            if (activity.Model == parentComposite.Model 
                && parentComposite.IsChildAllowTo(activity.TaskTypeDefinition.Tag, ChildPermission.AdoptNew))
            {
                activity.SuggestParentTaskFolder(parentComposite.Path);
                activity.TaskName = Options.DisplayFileName;
            }
        }
    }
}
