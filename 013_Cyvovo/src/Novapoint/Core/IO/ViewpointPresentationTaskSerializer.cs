/*
 * Describes the viewpoint task type, which links to one graphic presentation task and keeps sight
 * data as a string. It derives directly from TaskSerializerBase rather than the presentation base.
 * It therefore declares its own sight data definition with the same key the presentation base
 * uses. The static SetupDefinition serves both the constructor and the InitializeDefinition
 * override, and each call builds a new definition.
 */
using System;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The <c>ViewpointPresentationTaskSerializer</c> sublass handeling the <c>VIEWPOINT_PRESENTATION</c> task.
    /// </summary>
    public class ViewpointPresentationTaskSerializer : TaskSerializerBase
    {

        /// <summary>
        /// The Task TypeTag (<c>VIEWPOINT_PRESENTATION</c>).
        /// </summary>
        public const string TAG = "VIEWPOINT_PRESENTATION";

        /// <summary>
        /// Constructor, initializes the UI settings of the Task Type.
        /// </summary>
        public ViewpointPresentationTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>
        /// Initializes the Task Type settings.
        /// </summary>
        /// <returns>The Task Type Settings.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Rebuilds the same definition the constructor passed to the base, including a fresh
            // icon conversion.
            return SetupDefinition();
        }

        protected static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 10);
        protected static readonly Version m_CurrentVersion = new Version(1, 11);

        protected static TaskTypeDefinition SetupDefinition()
        {
            var propDefs = new[]
				               {
					               m_viewTaskIdDef,
                                   m_SightXmlData,
				               };
            var bitmap = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("PresentSaveAsViewpoint_svg", ConfigurationResources.PresentSaveAsViewpoint_svg, 16, 16);
            var definition = new TaskTypeDefinition(TAG, Properties.Resources.ViewpointPresentationTaskType_Name, Properties.Resources.ViewpointPresentationTaskType_Description, bitmap, ConfigurationResources.PresentSaveAsViewpoint_svg, propDefs, version: m_CurrentVersion);
            
            return definition;
        }

        /// <summary>
        /// Gets and sets the linked graphic presentation task.
        /// </summary>
        public int ViewTaskID
        {
            // Relations are stored as a list; only the first ID is returned, and an empty list
            // reads as 0.
            get
            {
                var viewTasks = GetTaskRelationsProperty(m_viewTaskIdDef);
                if (viewTasks.Count > 0)
                {
                    return viewTasks[0];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // 0 stands for no linked task: it removes the property instead of storing 0.
                if (value == 0)
                {
                    RemoveProperty(m_viewTaskIdDef);
                }
                else
                {
                    // A non-zero ID replaces the whole relation list with that one ID, so any
                    // other stored relations are dropped.
                    SetTaskRelationsProperty(m_viewTaskIdDef, new[] { value });
                }
            }
        }

        public string SightXmlData
        {
            get { return GetStringProperty(m_SightXmlData); }
            set
            {
                SetStringProperty(m_SightXmlData, value);
            }
        }

        #region TaskPropertyDefinitions

        /// <summary>
        /// Declared as TaskRelationStrong, a list, unlike the single-relation EDS task definition
        /// in the presentation base. The ViewTaskID accessors use only one entry of it.
        /// </summary>
        protected static TaskPropertyDefinition m_viewTaskIdDef = new TaskPropertyDefinition("Input.GraphicPresentationTask", Properties.Resources.GraphicPresentationTask_PropertyCaption, Properties.Resources.GraphicPresentationTask_PropertyDescription, TaskPropertyType.TaskRelationStrong);
        /// <summary>
        /// Uses the same key, caption and property type as the presentation base's sight data
        /// definition.
        /// </summary>
        protected static TaskPropertyDefinition m_SightXmlData = new TaskPropertyDefinition("Input.SightXmlData.GraphicalWindow", Properties.Resources.SightData_PropertyCaption, Properties.Resources.SightData_PropertyDescription, TaskPropertyType.String, false);

        #endregion //TaskPropertyDefinitions
    }
}
