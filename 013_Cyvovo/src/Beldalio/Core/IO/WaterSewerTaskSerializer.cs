/*
 * Defines the water and sewer design task type and maps its stored parameters to typed properties.
 * The static setup builds a version 2.0 definition with an SVG icon rendered at 16x16 and nine
 * property definitions, then lets TrenchCalculationBasisProperties extend it before the base
 * receives it. Most properties read and write through base helpers keyed by a static definition
 * and substitute a default when no value is stored. A TrenchCalculationBasisProperties instance,
 * created in the constructor after the base is set up, holds the trench-specific selections. The
 * trench selection getters fall back to the serializer's general selections whenever the trench
 * ones are empty.
 */
using System;
using Cyvovo.Core.UI.Utils;
using System.Collections.ObjectModel;
using DrawingImage = System.Drawing.Image;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{

    public class WaterSewerTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase, IPrioritationBasisTask, IPrioritationTrenchTask, IGenericAttribute, IMedium, IPhase
    {
        /// <summary>
        /// Tag that identifies this task type, passed as the first argument of the definition.
        /// </summary>
        public const string TAG = "WaterSewerDesign";
        #region Generic task serializer members

        /// <summary>
        /// Version 2.0 of the task type, passed as the last argument of the definition.
        /// </summary>
        private static readonly System.Version m_CurrentVersion = new System.Version(2, 0);
        /// <summary>
        /// Per-instance helper that is given this serializer; it backs the trench selection
        /// properties and is only assigned after the base constructor has finished.
        /// </summary>
        private readonly TrenchCalculationBasisProperties m_TrenchCalculationBasisProperties;

        #region Properties
        private static readonly TaskPropertyDefinition m_GenericProperties = new TaskPropertyDefinition("GenericProperties", Resources.GENERIC_PROPERTY_CAPTION, Resources.GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);
        /// <summary>
        /// MEDIUM and MEDIUMTEXT use the same caption and description resources, so an integer
        /// value and a text value appear under one label.
        /// </summary>
        private static readonly TaskPropertyDefinition m_Medium = new TaskPropertyDefinition("MEDIUM", Resources.MEDIUM_PROPERTY_CAPTION, Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true);
        private static readonly TaskPropertyDefinition m_MediumText = new TaskPropertyDefinition("MEDIUMTEXT", Resources.MEDIUM_PROPERTY_CAPTION, Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);
        private static readonly TaskPropertyDefinition m_Phase = new TaskPropertyDefinition("PHASE", Resources.PHASE_PROPERTY_CAPTION, Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);
        /// <summary>
        /// The basis and trench flags share a description resource and differ only in caption and
        /// key.
        /// </summary>
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyBasisTaskDefinition = new TaskPropertyDefinition("EDITLIST_BASE_TASK_PROPERTY", Resources.EditList_PROPERTY_CAPTION_BASIS_TASK, Resources.EditList_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyTrenchTaskDefinition = new TaskPropertyDefinition("EDITLIST_TRENCH_TASK_PROPERTY", Resources.EditList_PROPERTY_CAPTION_TRENCH_TASK, Resources.EditList_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// A strong task relation property; ConnectedTrenchTaskDefinitionIds exposes it as a list
        /// of task definition ids.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedTrenchTasksPropDef = new TaskPropertyDefinition("CONNECTEDTRENCH TASKS", Resources.CONNECTEDTRENCHTASKS_PROPERTY_CAPTION, Resources.CONNECTEDTRENCHTASKS_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrong, true);
        /// <summary>
        /// The basis and trench order strings share caption and description; only the key tells
        /// them apart.
        /// </summary>
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingTaskBasis = new TaskPropertyDefinition("USERDEFINEDORDERFOROVERLAPPINGTASKSBASIS", Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION, TaskPropertyType.String, false);
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingTaskTrench = new TaskPropertyDefinition("USERDEFINEDORDERFOROVERLAPPINGTASKSTRENCH", Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION, TaskPropertyType.String, false);

        #endregion

        public WaterSewerTaskSerializer()
            : base(SetupDefinition(), true)
        {
            // Created here rather than in a field initializer so that it receives the already
            // constructed serializer.
            m_TrenchCalculationBasisProperties = new TrenchCalculationBasisProperties(this);
        }

        /// <summary>
        /// Setups the <see cref="TaskTypeDefinition"/> for this serializer
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Renders the embedded SVG resource to a 16x16 bitmap for the definition; the raw SVG
            // resource is passed along as well.
            DrawingImage image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("BeldalioWaterAndSewer_svg", ConfigurationResources.BeldalioWaterAndSewer_svg, 16, 16);

            TaskTypeDefinition definition = new TaskTypeDefinition(
                    TAG,
                    Resources.WaterSewerTaskSerializer_NAME,
                    Resources.WaterSewerTaskSerializer_DESCRIPTION,
                    image,
                    ConfigurationResources.BeldalioWaterAndSewer_svg,
                    new[]
                    {
                        m_ConnectedTrenchTasksPropDef,
                        m_Medium,
                        m_MediumText,
                        m_Phase,
                        m_RepriotizeFeatureListPropertyBasisTaskDefinition,
                        m_RepriotizeFeatureListPropertyTrenchTaskDefinition,
                        m_UserDefinedOrderForOverlappingTaskTrench,
                        m_UserDefinedOrderForOverlappingTaskBasis,
                        m_GenericProperties
                    },
                    null,
                    false,
                    m_CurrentVersion
                );

            // Runs on the finished definition before it is returned, so whatever the helper adds
            // is part of what the base constructor receives.
            TrenchCalculationBasisProperties.SetupDefinitions(definition);
            return definition;
        }
        #endregion

        #region Properties
        public ReadOnlyCollection<int> ConnectedTrenchTaskDefinitionIds
        {
            get { return GetTaskRelationsProperty(m_ConnectedTrenchTasksPropDef); }
            set { SetTaskRelationsProperty(m_ConnectedTrenchTasksPropDef, value); }
        }
        public string GenericProperties
        {
            get { return GetStringProperty(m_GenericProperties); }
            set { SetStringProperty(m_GenericProperties, value); }
        }
        public Int32 Medium
        {
            // An unset medium reads as 0.
            get { return GetIntegerProperty(m_Medium) ?? 0; }
            set { SetIntegerProperty(m_Medium, value); }
        }
        public String Phase
        {
            // When no phase is stored, the getter returns the description of
            // QuadriPhaseAttributeEnumType.Nullable instead of null.
            get { return GetStringProperty(m_Phase) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Nullable); }
            set { SetStringProperty(m_Phase, value); }
        }
        public String MediumText
        {
            // An unset medium text reads as an empty string, never null.
            get { return GetStringProperty(m_MediumText) ?? string.Empty; }
            set { SetStringProperty(m_MediumText, value); }
        }
        public String UserDefinedOrderForOverlappingTaskTrench
        {
            // An unset trench order reads as an empty string.
            get { return GetStringProperty(m_UserDefinedOrderForOverlappingTaskTrench) ?? String.Empty; }
            set { SetStringProperty(m_UserDefinedOrderForOverlappingTaskTrench, value); }
        }
        public String UserDefinedOrderForOverlappingTaskBasis
        {
            // An unset basis order reads as an empty string.
            get { return GetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis) ?? String.Empty; }
            set { SetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis, value); }
        }

        public Boolean RepriotizeFeatureListTaskBasis
        {
            // An unset basis flag reads as false.
            get { return GetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition) ?? false; }
            set { SetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition, value); }
        }

        public Boolean RepriotizeFeatureListTaskTrench
        {
            // An unset trench flag reads as false.
            get { return GetBooleanProperty(m_RepriotizeFeatureListPropertyTrenchTaskDefinition) ?? false; }
            set { SetBooleanProperty(m_RepriotizeFeatureListPropertyTrenchTaskDefinition, value); }
        }

        /// <summary>
        /// Prefers the trench-specific selection. If the helper holds an empty selection, the
        /// getter returns the general CalculationBasisSelection instead, so a freshly created task
        /// shows the general selection here.
        /// </summary>
        public QuadriSelection TrenchCalculationBasisSelection
        {
            get 
            {
                QuadriSelection selection = m_TrenchCalculationBasisProperties.CalculationBasisSelection;

                if (!selection.IsEmpty())
                {
                    return selection;
                }
                else
                {
                    return CalculationBasisSelection;
                }
            }
            // Writes only to the helper. Assigning an empty selection therefore makes the getter
            // fall back to the general selection again, and it never changes the general
            // selection.
            set { m_TrenchCalculationBasisProperties.CalculationBasisSelection = value; }
        }

        /// <summary>
        /// Same fallback rule as the calculation basis: the trench-specific illustration selection
        /// if it is non-empty, otherwise the general IllustrationObjectSelection.
        /// </summary>
        public QuadriSelection TrenchIllustrationObjectSelection
        {
            get 
            {
                QuadriSelection selection = m_TrenchCalculationBasisProperties.IllustrationObjectSelection;

                if (!selection.IsEmpty())
                {
                    return selection;
                }
                else
                {
                    return IllustrationObjectSelection;
                }
            }
            // Updates only the helper's illustration selection; the general
            // IllustrationObjectSelection is left unchanged.
            set { m_TrenchCalculationBasisProperties.IllustrationObjectSelection = value; }
        }
        #endregion
    }
}
