/*
 * Holds the trench tool settings on top of the alignment-based options: priority-control and
 * generic-attribute sub-options, plus the phase and medium of the trench. Reset restores the base
 * defaults, then sets the phase to Permanentin and the medium to Underground.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Trench tool options.
    /// </summary>
    public class TrenchToolOptions : AlignmentBasedToolOptions
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TrenchToolOptions()
        {
            // The sub-options are created once here. Their properties are get-only, so Reset
            // clears them in place instead of replacing them.
            PriorityControlOptions = new PriorityControlOptions();
            GenericAttributeOption = new GenericAttributeOptions();
        }

        public override void Reset()
        {
            base.Reset();
            PriorityControlOptions?.Reset();
            GenericAttributeOption?.Reset();
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Permanentin);
            // Medium stores the integer value of QuadriMediumEnumType.Underground. MediumText is
            // set to a fixed label next to it.
            Medium = (int) QuadriMediumEnumType.Underground;
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Permanentin);
            MediumText = "Underground[3]";
        }

        public GenericAttributeOptions GenericAttributeOption { get; }

        /// <summary>The order in which overlapping features of the calculation basis are taken.</summary>
        public PriorityControlOptions PriorityControlOptions { get; }

        public string Phase { get; set; }

        public string MediumText { get; set; }

        public int Medium { get; set; }
    }
}
