/*
 * Holds the slope surface tool settings: a parameter string, priority-control and
 * generic-attribute sub-options, and the medium, phase and medium text. Reset restores the
 * defaults inside a BeginUpdate/EndUpdate pair.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Properties;


namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Slope surface tool options.
    /// </summary>
    public class SlopeSurfaceToolOptions : ConversionFileToolOptions
    {
        string m_Parameter;

        public SlopeSurfaceToolOptions()
        {
            PriorityControlOptions = new PriorityControlOptions();
            GenericAttributeOptions = new GenericAttributeOptions();
        }
        public string Parameter
        {
            get { return m_Parameter; }
            set
            {
                // Notifies on every assignment, even when the value has not changed.
                m_Parameter = value;
                NotifyChange();
            }
        }

        public PriorityControlOptions PriorityControlOptions { get; }

        public GenericAttributeOptions GenericAttributeOptions { get; }

        public int Medium { get; set; }

        public string Phase { get; set; }

        public string MediumText { get; set; }

        public override void Reset()
        {
            BeginUpdate();
            // Parameter is cleared before base.Reset runs. The get-only sub-options are reset in
            // place. Medium returns to 0, the phase to the Permanentout description, and the text
            // to empty.
            Parameter = null;
            base.Reset();
            PriorityControlOptions?.Reset();
            GenericAttributeOptions?.Reset();
            Medium = 0;
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Permanentout);
            MediumText = "";
            EndUpdate();
        }

    }
}
