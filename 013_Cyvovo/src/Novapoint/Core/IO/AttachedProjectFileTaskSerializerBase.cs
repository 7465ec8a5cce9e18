using System;
using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Abstract base class for all tasks that need a reference to an external file
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public abstract class AttachedProjectFileTaskSerializerBase : DesignTaskSerializerBase, IProjectFileSerializer
    {
        #region Private static fields

        /// <summary>The task property definition for main external file</summary>
        private static readonly TaskPropertyDefinition m_MainProjectFilePropDef = new TaskPropertyDefinition(
            "MainProjectFile", Properties.Resources.GEN_PROPERTY_CAPTION, Properties.Resources.GEN_PROPERTY_DESCRIPTION, TaskPropertyType.Attachment, true);

        /// <summary>The task property definition for the list of external references</summary>
        private static readonly TaskPropertyDefinition m_MiscProjectFilesPropDef = new TaskPropertyDefinition(
            "MiscProjectFiles", Properties.Resources.MISC_PROJECTFILES_PROPERTY_CAPTION, Properties.Resources.MISC_PROJECTFILES_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList, true);

        // Hidden property that is used to track whether this task is from existing design or a newly created one. Default false
        private static readonly TaskPropertyDefinition m_IsFromExistingTaskPropDef = new TaskPropertyDefinition("IsFromExisting",
                    Properties.Resources.IsFromExisting_PROPERTY_CAPTION, Properties.Resources.IsFromExisting_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, false, false);
        #endregion

        #region Construction

        /// <summary>Constructor for AttachedProjectFileTaskSerializerBase.</summary>
        protected AttachedProjectFileTaskSerializerBase(TaskTypeDefinition definition)
: base(SetupDefinition(definition))
        {
        }

        #endregion

        #region IProjectFileSerializer implementation
        /// <summary>Returns the full file path of the project file.</summary>
        public string MainProjectFile
            => GetFullPathOfAttachment(m_MainProjectFilePropDef);

        /// <summary>
        /// Copies a file to the default attachment location(if it already isn't there), to a specially designated 
        /// MainProjectFile attachment location.
        /// </summary>
        /// <param name="fullFileName">Full path of the file to attach.</param>
        public void ApplyMainProjectFile(string fullFileName) => ApplyAttachment(
            fullFileName, m_MainProjectFilePropDef, TypeOfAttachment.Main);

        /// <summary>Sets an alternate absolute path for the main file. State can become inconsistent. 
        /// Always use ApplyMainProjectFile instead, unless creating the task.</summary>
        /// <param name="fullFileName">Any full file path, including those outside of the design folder.</param>
        public void SetAbsoluteMainProjectFile(string fullFileName) => SetAttachmentProperty(
            m_MainProjectFilePropDef, fullFileName, TypeOfAttachment.Main);

        /// <summary>Returns the full file path of the external projects.</summary>
        public string[] MiscProjectFiles => GetFullPathOfAttachments(m_MiscProjectFilesPropDef);

        /// <summary>
        /// Copies files to the default attachment location(if they already aren't there), adding them to the misc file list.
        /// </summary>
        /// <param name="fullFileNames">All file names, absolute or relative with respect to the design folder.</param>
        public void ApplyMiscProjectFiles(string[] fullFileNames) => ApplyAttachments(
            fullFileNames, m_MiscProjectFilesPropDef);

        /// <summary>
        /// Copies files to the given attachment location(if they already aren't there), 
        /// </summary>
        /// <param name="fullFileNames">All file names, absolute or relative with respect to the design folder.</param>
        /// <param name="basePath">Destination folder to copy the attachments to if they are absolute.</param>
        public void ApplyMiscProjectFiles(string[] fullFileNames, string basePath)
        {
            // The basePath overload copies absolute paths into the given folder rather than the
            // default attachment location.
            ApplyAttachments(fullFileNames, basePath, m_MiscProjectFilesPropDef);
        }

        /// <summary>Sets an alternate absolute path for the misc files. State can become inconsistent.
        /// Always use ApplyMiscProjectFiles instead, unless creating the task.</summary>
        /// <param name="fullFileNames">Any full file path, including those outside of the design folder.</param>
        public void SetAbsoluteMiscProjectFiles(string[] fullFileNames) => SetAttachmentListProperty(
            m_MiscProjectFilesPropDef, fullFileNames);
        #endregion

        #region Properties
        /// <summary>Flag that tells if this project is created from existing design or not</summary>
        public bool IsFromExisting => GetBooleanProperty(m_IsFromExistingTaskPropDef) ?? false;

        /// <summary>Gets the property definition for the MainProjectFile for sub-classes.</summary>
        protected TaskPropertyDefinition MainProjectFilePropDef => m_MainProjectFilePropDef;

        /// <summary>Gets the property definition for the MiscProjectFiles for sub-classes.</summary>
        protected TaskPropertyDefinition MiscProjectFilesPropDef => m_MiscProjectFilesPropDef;

        #endregion

        /// <summary>Adds the properties specific to AttachedProjectFileTaskSerializerBase to a given type definition.</summary>
        /// <param name="definition">The definition to add the properties to.</param>
        /// <returns>The given definition for reuse within the caller constructor.</returns>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // Static setup runs inside the constructor initializer, before any instance exists, so
            // the check has to happen here.
            if (definition == null)
            {
                throw new ArgumentNullException("definition");
            }

            // Add the attachment properties
            definition.AddProperty(m_MainProjectFilePropDef);
            // The misc list is added right after the main file, so each type definition carries
            // both attachment properties together.
            definition.AddProperty(m_MiscProjectFilesPropDef);
            // Added hidden with a false default; IsFromExisting reads a missing value as false, so
            // tasks stored without it count as newly created.
            definition.AddProperty(m_IsFromExistingTaskPropDef);

            // Return what we were passed for simple reuse in the constructor
            return definition;
        }
    }
}
