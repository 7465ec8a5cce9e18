/*
 * Defines the intersection design task type. A static SetupDefinition builds the
 * TaskTypeDefinition and hands it to the base constructor. The instance properties then read and
 * write values through base-class accessors, keyed by the static TaskPropertyDefinition fields.
 * The alignment selection is a query property. The phase is a string property that falls back to
 * the undefined phase's description when unset.
 */
using Cyvovo.Core.UI.Utils;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// Defines an intersection task and its properties.
    /// </summary>
    public sealed class IntersectionTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase, IPhase
    {
        #region Constants

        /// <summary>
        /// The task type tag.
        /// </summary>
        #pragma warning disable S2386
        #pragma warning restore S2386
        public const string TAG = "IntersectionDesign";

        #endregion

        #region Task Property Definitions
#pragma warning disable S2386
        #region AlignmentSelection
#pragma warning disable S4487
        /// <summary>
        /// Alignment selection property definition; it is the only entry in the property array
        /// given to the TaskTypeDefinition constructor, and AlignmentSelection gets and sets its
        /// value through it.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AlignmentSelectionPropDef = new TaskPropertyDefinition(
            "AlignmentSelection",
            Resources.IntersectionTaskSerializer_AlignmentSelection_CAPTION,
            Resources.IntersectionTaskSerializer_AlignmentSelection_DESCRIPTION,
            TaskPropertyType.NormalInputQuery);
#pragma warning restore S4487
        #endregion

        #region TaskDefinition
        /// <summary>
        /// String property keyed by "PHASE"; the Phase property gets and sets its value through
        /// this definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_Phase =
            new TaskPropertyDefinition("PHASE", Resources.PHASE_PROPERTY_CAPTION, Resources.MEDIUM_PROPERTY_CAPTION, TaskPropertyType.String);
        #endregion

        #endregion
        #pragma warning restore S2386
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionTaskSerializer"/> class.<br/>
        /// This method is the normal constructor.
        /// </summary>
        public IntersectionTaskSerializer()
            : base(SetupDefinition(), false)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the alignment selection.
        /// </summary>
        /// <value>The alignment selection.</value>
        public QuadriSelection AlignmentSelection
        {
            get
            {
                return GetSelection(m_AlignmentSelectionPropDef);
            }
            set
            {
                SetSelection(m_AlignmentSelectionPropDef, value);
            }
        }

        /// <summary>
        /// Setups the definition.
        /// </summary>
        /// <returns></returns>
        private static TaskTypeDefinition SetupDefinition()
        {
            // The 16 by 16 icon is rendered from the same SVG resource that is also passed to the
            // definition as its image source.
            System.Drawing.Image icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("BeldalioIntersection_svg", ConfigurationResources.BeldalioIntersection_svg, 16, 16);
            // Declares one child permission rule for tasks tagged "AlignmentDesign", granting
            // Properties and TaskExecution combined as flags, and sets the definition version to
            // 1.0.
            TaskTypeDefinition definition = new TaskTypeDefinition(TAG, 
                Resources.IntersectionTaskSerializer_NAME,
                Resources.IntersectionTaskSerializer_DESCRIPTION,
                    icon,
                    ConfigurationResources.BeldalioIntersection_svg,
                    new[] { m_AlignmentSelectionPropDef, },
                    new[] { new ChildPermissionRule("AlignmentDesign", ChildPermission.Properties | ChildPermission.TaskExecution), },
                    true, 
                    new System.Version(1, 0)
                );

            // Runs on the already constructed definition, so it has to come after the constructor
            // call and before the definition is returned to the base constructor.
            ConversionFileProperties.SetupDefinitions(definition);

            return definition;
        }

        public string Phase
        {
            get
            {
                var mediumString = GetStringProperty(m_Phase);
                // Only null triggers the fallback; an empty stored string is returned unchanged.
                if (null == mediumString)
                {
                    // An unset phase reads as the description text of
                    // QuadriPhaseAttributeEnumType.Undefined rather than as null.
                    return EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Undefined);
                }
                return mediumString;
            }
            set
            {
                // Stores the string exactly as given; this setter does not check it against the
                // phase enum descriptions.
                SetStringProperty(m_Phase, value);
            }
        }

        #endregion
    }
}
