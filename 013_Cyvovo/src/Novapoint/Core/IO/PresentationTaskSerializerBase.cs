/*
 * Holds the properties shared by presentation task serializers: drawing rule file reference, sight
 * data, cache path, source selection, data-source task link and the drawing rule itself. The
 * drawing rule is stored in one of two ways depending on the task Version. Up to the subclass's
 * last pre-attachment version it sits inline in a string property. Above that it is written as a
 * UTF-8 file in the task's attachment folder and registered through an attachment property.
 * Subclasses supply that cut-off version and their drawing rule type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;

namespace Cyvovo.Novapoint.Core.IO
{
    public abstract class PresentationTaskSerializerBase : TaskSerializerBase
    {
        /// <summary>
        /// Each subclass returns the highest version whose tasks keep the drawing rule inline; the
        /// DrawingRule setter compares Version against it with &lt;=.
        /// </summary>
        protected abstract Version GetLastPreDrawingRuleAsAttachmentVersion();

        public abstract DrawingRuleType DrawingRuleType { get; }

        protected PresentationTaskSerializerBase()
        {

        }

        protected PresentationTaskSerializerBase(TaskTypeDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        /// Call this before setting DrawingRule to force the inline form. Once a non-empty rule is
        /// written as an attachment, the setter raises Version back to the definition's current
        /// version.
        /// </summary>
        public void UsePreDrawingRuleAsAttachmentVersion()
        {
            Version = GetLastPreDrawingRuleAsAttachmentVersion();
        }

        #region Properties

        #region DrawingRule

        public string DrawingRuleRelativeName
        {
            get { return (GetStringProperty(m_DrawingRulePathPropDef)); }
            set { SetStringProperty(m_DrawingRulePathPropDef, value); }
        }

        public string SightXmlData
        {
            get { return (GetStringProperty(m_SightXmlData)); }
            set
            {
                SetStringProperty(m_SightXmlData, value);
            }
        }

        /// <summary>
        /// Gets and sets the path of a cached (prerendered) Transparent Page Image *.png file.
        /// </summary>
        public string PrerenderedCachePath
        {
            get { return (GetStringProperty(m_PrerenderedCachePathPropDef)); }
            set { SetStringProperty( m_PrerenderedCachePathPropDef, value); }
        }

        /// <summary>
        /// Both sets and gets the drawing rule of the task.
        /// </summary>
        public string DrawingRule
        {
            get
            {
                // The attachment is checked first, so an attachment path takes precedence over any
                // inline value still stored.
                string attachmentPath = GetFullPathOfAttachment(m_DrawingRuleAttachment);
                if (string.IsNullOrWhiteSpace(attachmentPath))
                {
                    // A null, empty or whitespace attachment path falls back to the inline
                    // property, which is where tasks at or below the cut-off version keep the
                    // rule.
                    return (GetStringProperty(m_DrawingRule));
                }

                // The attachment is a file in the task's attachment folder; a failure to read it is
                // logged with the task name and rethrown.
                try
                {
                    return File.ReadAllText(attachmentPath, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    m_Log.Error("Error reading drawing rule file attachment '" + attachmentPath + "' to presentation task '" + CurrentTaskDefinition.Name + "'", ex);
                    throw;
                }
            }
            set
            {
                // Example with a cut-off of 1.20: Version 1.20 stores inline, while Version 1.21
                // takes the attachment branch.
                if (Version <= GetLastPreDrawingRuleAsAttachmentVersion())
                {
                    SetStringProperty(m_DrawingRule, value);
                }
                else
                {
                    string folderPath = GetAttachmentFolderPath();

                    // One file per task, named from the task GUID in "D" format (hyphenated hex
                    // digits) plus ".all.drawingruletree.xml". Rewriting the rule therefore
                    // targets the same file each time.
                    string filePath = Path.Combine(folderPath, GUID.ToString("D") + ".all.drawingruletree.xml");

                    // The inline copy is cleared before either branch runs, so after this setter
                    // the rule lives only in the attachment or nowhere.
                    SetStringProperty(m_DrawingRule, null);
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        // Empty or whitespace input detaches the attachment and deletes the file.
                        // Version is left unchanged in this branch.
                        ApplyAttachment(null, m_DrawingRuleAttachment);
                        if (File.Exists(filePath))
                        {
                            try
                            {
                                File.Delete(filePath);
                            }
                            catch (Exception ex)
                            {
                                m_Log.Error("Error deleting drawing rule attachment '" + filePath + "' to presentation task '" + CurrentTaskDefinition.Name + "'", ex);
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // The folder is created only when missing; the write then replaces any
                        // earlier content of the file.
                        if (Directory.Exists(folderPath) == false)
                        {
                            Directory.CreateDirectory(folderPath);
                        }

                        File.WriteAllText(filePath, value, Encoding.UTF8);

                        // The attachment is registered only after the write has returned.
                        ApplyAttachment(filePath, m_DrawingRuleAttachment);
                        // Raising Version to the current version keeps later writes on the
                        // attachment path, even after UsePreDrawingRuleAsAttachmentVersion had
                        // lowered it.
                        Version = Definition.CurrentVersion;
                    }
                }
            }
        }

        #endregion

        #region SaveAtTask

        /// <summary>
        /// The <c>SaveDrawingRuleAtTask</c> property of the task.
        /// </summary>
        public bool SaveWholeDrawingRule
        {
            // An unset property reads as false.
            get { return GetBooleanProperty(m_SaveDrawingRuleAtTask) == true; }
            set { SetBooleanProperty(m_SaveDrawingRuleAtTask, value); }
        }

        #endregion

        #region SourceSelection

        /// <summary>
        /// Gets and sets the selection of the Presentation Object, stored in the task.
        /// </summary>
        public QuadriSelection SourceSelection
        {
            get { return GetSelection(m_SourceSelectionPropDef); }
            set { SetSelection(m_SourceSelectionPropDef, value); }
        }
        #endregion

        #region EDSSource

        /// <summary>
        /// The <c>Input.EDSTask</c> property of the task.
        /// </summary>
        public int EDSTask
        {
            // Stored as a single strong task relation holding an integer task ID.
            get { return GetSingleTaskRelationProperty(m_EDSTaskPropDef); }
            set { SetSingleTaskRelationProperty(m_EDSTaskPropDef, value); }
        }

        #endregion
        #endregion

        #region TaskPropertyDefinitions

        /// <summary>
        /// These definitions are static, so one instance of each is shared by every presentation
        /// serializer and referenced in the subclasses' property arrays.
        /// </summary>
        protected static TaskPropertyDefinition m_DrawingRuleTypePropDef = new TaskPropertyDefinition("Input.DrawingRuleType.GraphicalWindow", Properties.Resources.DrawingRuleType_PropertyCaption, Properties.Resources.DrawingRuleType_PropertyDescription, TaskPropertyType.String);
        protected static TaskPropertyDefinition m_DrawingRulePathPropDef = new TaskPropertyDefinition("Input.DrawingRuleFile.GraphicalWindow", Properties.Resources.DrawingRuleFile_PropertyCaption, Properties.Resources.DrawingRuleFile_PropertyDescription, TaskPropertyType.String);
        protected static TaskPropertyDefinition m_SourceSelectionPropDef = new TaskPropertyDefinition("SELECTION", Properties.Resources.Selection_PropertyCaption, Properties.Resources.Selection_PropertyDescription, TaskPropertyType.NormalInputQuery);
        protected static TaskPropertyDefinition m_SightXmlData = new TaskPropertyDefinition("Input.SightXmlData.GraphicalWindow", Properties.Resources.SightData_PropertyCaption, Properties.Resources.SightData_PropertyDescription, TaskPropertyType.String, false);

        /// <summary>
        /// The inline drawing rule and its attachment share caption and description resources; only
        /// the key and the property type differ.
        /// </summary>
        protected static TaskPropertyDefinition m_DrawingRule = new TaskPropertyDefinition("DrawingRuleAtTask", Properties.Resources.DrawingRuleAtTask_PropertyCaption, Properties.Resources.DrawingRuleAtTask_PropertyDescription, TaskPropertyType.String, false);
        protected static TaskPropertyDefinition m_DrawingRuleAttachment = new TaskPropertyDefinition("DrawingRuleAttachment", Properties.Resources.DrawingRuleAtTask_PropertyCaption, Properties.Resources.DrawingRuleAtTask_PropertyDescription, TaskPropertyType.Attachment, true);
        protected static TaskPropertyDefinition m_SaveDrawingRuleAtTask = new TaskPropertyDefinition("SaveDrawingRuleAtTask", Properties.Resources.SaveDrawingRuleAtTask_PropertyCaption, Properties.Resources.SaveDrawingRuleAtTask_PropertyDescription, TaskPropertyType.Boolean, true);
        protected static TaskPropertyDefinition m_EDSTaskPropDef = new TaskPropertyDefinition("Input.EDSTask", Properties.Resources.EDSTASK_PropertyCaption, Properties.Resources.EDSTASK_PropertyDescription, TaskPropertyType.TaskRelationStrongSingle);
        protected static readonly TaskPropertyDefinition m_PrerenderedCachePathPropDef = new TaskPropertyDefinition("PrerenderedCachePath", Properties.Resources.PrerenderedCachePath_PropertyCaption, Properties.Resources.PrerenderedCachePath_PropertyDescription, TaskPropertyType.String, true);

        /// <summary>
        /// The log for the Serializer for presentation tasks.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion //TaskPropertyDefinitions
    }
}
