/*
 * Describes the plan presentation task type and its maximum zoom-in distance setting. The static
 * SetupDefinition builds the definition on each construction and passes it to the base
 * constructor. Because it reads an application feature toggle, the child permission rules depend
 * on the environment at the moment the serializer is created. Versions 1.10 and 1.11 drive the
 * inherited DrawingRule setter's choice between inline storage and attachment.
 */
using System;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The <c>PlanPresentationTaskSerializer</c> sublass handeling the <c>PLAN_PRESENTATION</c> task.
    /// </summary>
    public class PlanPresentationTaskSerializer : BackgroudImageTaskSerializerBase
    {
        /// <summary>
        /// The Task TypeTag (<c>PLAN_PRESENTATION</c>).
        /// </summary>
        public const string TAG = "PLAN_PRESENTATION";

        /// <summary>
        /// Constructor, initializes the UI settings of the Task Type.
        /// </summary>
        public PlanPresentationTaskSerializer()
            : base(SetupDefinition())
        {
        }
        
        /// <summary>
        /// Initializes the Task Type settings.
        /// </summary>
        /// <returns>The Task Type Settings.</returns>
        protected static TaskTypeDefinition SetupDefinition()
        {
            // Stays null when the toggle is off, so the definition then carries no child
            // permission rules.
            ChildPermissionRule[] childPermissionRules = null;

            if (ApplicationBase.Instance.Environment.FeatureToggles.EnableDrawinglessTools)
            {
                // A single rule grants the Deletable permission to children named "Annotation".
                childPermissionRules = new []
                {
                    new ChildPermissionRule("Annotation", ChildPermission.Deletable)
                };
            }
            // Adds the zoom limit and the prerendered cache path to the shared drawing rule,
            // selection and data-source task definitions.
            var propDefs = new[]
            {
                m_DrawingRulePathPropDef,
                m_DrawingRuleTypePropDef,
                PresentationTaskSerializerBase.m_SourceSelectionPropDef,
                PresentationTaskSerializerBase.m_EDSTaskPropDef,
                m_MaxZoomInDistancePropDef,
                m_SaveDrawingRuleAtTask,
                m_DrawingRuleAttachment,
                m_DrawingRule,
                m_PrerenderedCachePathPropDef
			};

            // If Create returns null, the null-conditional call leaves the icon bitmap null
            // instead of throwing.
            var bitmap = BaseSvgImageHelper.Create()?.ConvertSvgToBitmap_FromResource("PresentPlan_svg",
                ConfigurationResources.PresentPlan_svg, 16, 16);
            var definition = new TaskTypeDefinition(TAG, Properties.Resources.PlanPresentationTaskType_Name,
                Properties.Resources.PlanPresentationTaskType_Description, bitmap,
                ConfigurationResources.PresentPlan_svg, propDefs, childPermissionRules, false, m_CurrentVersion);
            
            return definition;
        }


        protected static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 10);

        protected static readonly Version m_CurrentVersion = new Version(1, 11);

        protected override Version GetLastPreDrawingRuleAsAttachmentVersion()
        {
            return m_LastPreDrawingRuleAsAttachmentVersion;
        }

        public override DrawingRuleType DrawingRuleType
        {
            get { return DrawingRuleType.Plan; }
        }

        #region Properties

        /// <summary>
        /// Stored under the key "Input.MaxZoomInDistance" as a length measurement. The field is
        /// static, so every plan serializer instance shares it.
        /// </summary>
        protected static TaskPropertyDefinition m_MaxZoomInDistancePropDef = new TaskPropertyDefinition("Input.MaxZoomInDistance", Properties.Resources.MAX_ZOOMIN_DISTANCE_TASK_PropertyCaption, Properties.Resources.MAX_ZOOMIN_DISTANCE_TASK_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

        /// <summary>
        /// Gets and sets the maximum zoom-in distance.
        /// </summary>
        public double MaxZoomInDistance
        {
            // An unset value reads as 5.
            get { return GetDoubleProperty(m_MaxZoomInDistancePropDef) ?? 5d; }
            set { SetDoubleProperty(m_MaxZoomInDistancePropDef, value); }
        }
        
        #endregion
    }
}
