/*
 * Defines a cleanup task type whose only setting is a calculation-basis selection, stored under
 * the key CALCBASIS and exposed as CalcBasisSelection.
 */
using Cyvovo.Novapoint.Core;
namespace Cyvovo.Beldalio.Core.IO
{
    public class NCoreCleanupTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "NCoreCleanup";
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.NCoreCleanupTaskSerializer_NAME;
        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.NCoreCleanupTaskSerializer_DESCRIPTION;

        private const string CALCBASIS_PROPERTY = "CALCBASIS";
        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        /// <summary>
        /// Assigns the definition field before returning the type, so CalcBasisSelection depends on
        /// this method having run. It uses the TaskTypeDefinition constructor overload that takes
        /// no icon.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_CLEANUP_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new TaskPropertyDefinition[] { m_CalculationBasisPropertyDefinition });
        }

        public QuadriSelection CalcBasisSelection
        {
            get
            {
                // No default is substituted; the selection is returned exactly as GetSelection
                // gives it.
                return GetSelection(m_CalculationBasisPropertyDefinition);
            }
            set
            {
                SetSelection(m_CalculationBasisPropertyDefinition, value);
            }
        }
    }
}
