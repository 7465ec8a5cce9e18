namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// Creates a task of one task type in a model: it holds the name, description, folder and attachments of the
    /// task to create, and can fill them from a template task.
    /// </summary>
    public interface ITaskCreator
    {
        /// <summary>Gets the model the task is created in.</summary>
        QuadriModel Model { get; }

        /// <summary>Gets the definition of the task type created.</summary>
        TaskTypeDefinition TaskTypeDefinition { get; }

        /// <summary>Gets or sets the name of the task to create.</summary>
        string TaskName { get; set; }

        /// <summary>Gets or sets the description of the task to create.</summary>
        string TaskDescription { get; set; }

        /// <summary>Gets or sets the path of the folder the task is created in.</summary>
        string ParentTaskFolder { get; set; }

        /// <summary>Gets or sets the files attached to the task to create.</summary>
        TaskAttachmentFileList TaskAttachmentsFiles { get; set; }

        /// <summary>Gets or sets the template task the task is created from.</summary>
        QuadriTaskDefinition TemplateTaskDefinition { get; set; }

        /// <summary>Gets or sets the name of the template.</summary>
        string TemplateName { get; set; }

        /// <summary>Gets or sets the task tree of the template.</summary>
        QuadriTaskTree TemplateTaskTree { get; set; }

        /// <summary>Raised when the name of the task to create changes.</summary>
        event EventHandler TaskNameChanged;

        /// <summary>Tells whether the creator is active (ready to create a task).</summary>
        bool CreatorIsActive();

        /// <summary>Fills the task to create from the template task, with its files in a folder.</summary>
        void ApplyTemplate(string templateFolderPath);

        /// <summary>Suggests a name for the task to create.</summary>
        void SuggestTaskName(string taskName);

        /// <summary>Suggests the folder the task is created in.</summary>
        void SuggestParentTaskFolder(string parentTaskFolder);
    }
}
