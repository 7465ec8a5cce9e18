/*
 * Defines the Noise task type, which combines an attached project file with calculation-basis
 * selections. All instances share one static TaskTypeDefinition, built once with a 16x16 icon
 * rendered from the embedded SVG. On each construction the base constructor adds the attachment
 * properties to that shared definition. The constructor body then adds the process-based
 * calculation-basis definitions and binds a CalculationBasisProperties helper, which the two
 * selection properties forward to.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Task serializer for the Noise Task
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public class NoiseTaskSerializer : AttachedProjectFileTaskSerializerBase, ICalculationBasisSerializer
    {
        #region Private static fields

        /// <summary>The task type definition for the task serializer</summary>
        private static readonly TaskTypeDefinition m_taskTypeDefinition = new TaskTypeDefinition(TAG, Properties.Resources.NoiseTaskSerializer_NAME, Properties.Resources.NoiseTaskSerializer_DESCRIPTION, SvgAsBitmap(), ConfigurationResources.NovapointNoise_svg, null);

        /// <summary>The task property definition for the Documentation property</summary>
        private static readonly TaskPropertyDefinition m_DocumentationPropertyDefinition =
            new TaskPropertyDefinition("DOCUMENTATION", Properties.Resources.DOCUMENTATION_PROPERTY_CAPTION, Properties.Resources.DOCUMENTATION_PROPERTY_DESCRIPTION, TaskPropertyType.Attachment);
        #endregion

        /// <summary>Tag used when serializing the RealWorldObject</summary>
        public const string TAG = "Noise";

        private readonly CalculationBasisProperties m_CalculationBasisProperties;

        /// <summary>Default constructor for NoiseTaskSerializer</summary>
        public NoiseTaskSerializer()
            : base(m_taskTypeDefinition)
        {
            // Runs on every construction against the same static definition object. It runs after
            // the attachment properties were added, which is the reverse of the order in
            // CalcBasisAndProjectFileTaskSerializerBase. The true argument is passed as
            // processBasedCalcBasis.
            CalculationBasisProperties.SetupDefinitions(m_taskTypeDefinition, true);
            // Built only once its property definitions are on the type definition; both selection
            // properties read and write through it.
            m_CalculationBasisProperties = new CalculationBasisProperties(this);
        }

        #region IDesignTaskSerializer members

        /// <summary>The selection to use as Calculation Basis</summary>
        public QuadriSelection CalculationBasisSelection
        {
            get => m_CalculationBasisProperties.CalculationBasisSelection;
            set => m_CalculationBasisProperties.CalculationBasisSelection = value;
        }

        /// <summary>The selection to use as Illustration Object</summary>
        public QuadriSelection IllustrationObjectSelection
        {
            get => m_CalculationBasisProperties.IllustrationObjectSelection;
            set => m_CalculationBasisProperties.IllustrationObjectSelection = value;
        }

        #endregion

        /// <summary>
        /// Called from the static initializer of m_taskTypeDefinition, so the SVG resource is
        /// rendered to a 16 by 16 pixel bitmap only once for all instances.
        /// </summary>
        private static System.Drawing.Image SvgAsBitmap()
        {
            return Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointNoise_svg", ConfigurationResources.NovapointNoise_svg, 16, 16);
        }
    }
}
