/*
 * Defines the grid surface patch design task type, with a GenFile string property and a
 * calculation-basis selection. InitializeDefinition creates both definitions, stores them in
 * fields, and returns a definition tagged "GridSurfacePatchDesign" with the GEN property listed
 * first. The three accessors use those fields, so InitializeDefinition must have run before any of
 * them is used.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GridSurfacePatchTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "GridSurfacePatchDesign";
        
        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        private const string GEN_PROPERTY = "GEN";
        
        private readonly string NAME = Resources.GridSurfacePatchTaskSerializer_NAME;
        
        private readonly string DESCRIPTION = Resources.GridSurfacePatchTaskSerializer_DESCRIPTION;

        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        private TaskPropertyDefinition m_GenPropertyDefinition;

        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY, Resources.GEN_PROPERTY_CAPTION,
                Resources.GEN_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY,
                Resources.CALCBASIS_PROPERTY_CAPTION, Resources.CALCBASIS_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

            return new TaskTypeDefinition(
                TAG, NAME, DESCRIPTION,
                new[]
                {
                    m_GenPropertyDefinition,
                    m_CalculationBasisPropertyDefinition
                });
        }

        /// <summary>
        /// CalcBasis and CalcBasisSelection both address the same calculation-basis definition. The
        /// obsolete one goes through the QuadriFeatureQuery helpers, the other through
        /// QuadriSelection.
        /// </summary>
        [Obsolete("Use CalcBasisSelection instead")]
        public QuadriFeatureQuery CalcBasis
        {
            get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
            set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
        }

        public QuadriSelection CalcBasisSelection
        {
            get { return GetSelection(m_CalculationBasisPropertyDefinition); }
            set { SetSelection(m_CalculationBasisPropertyDefinition, value); }
        }

        /// <summary>
        /// Returns the stored string as it is. No path or file check is made here.
        /// </summary>
        public string GenFile
        {
            get { return GetStringProperty(m_GenPropertyDefinition); }
            set { SetStringProperty(m_GenPropertyDefinition, value); }
        }
    }
}
