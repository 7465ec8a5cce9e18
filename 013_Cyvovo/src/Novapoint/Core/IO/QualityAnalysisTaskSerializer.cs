/*
 * Defines the QualityAnalysisDesign task type with a GEN string property and a calculation basis
 * given as a result query. InitializeDefinition creates both definitions, stores them in fields
 * and returns them inside a TaskTypeDefinition. CalcBasis and GenFile pass those fields to
 * base-class helpers, so they depend on InitializeDefinition having assigned them.
 */
#region Includes

using Cyvovo.Novapoint.Core.IO.Properties;

#endregion Includes

namespace Cyvovo.Novapoint.Core.IO
{
    public class QualityAnalysisTaskSerializer : TaskSerializerBase
    {
        #region Public Fields

        /// <summary>
        /// Public tag identifying this task type in the definition below.
        /// </summary>
        public const string TAG = "QualityAnalysisDesign";

        #endregion Public Fields

        #region Private Fields
        /// <summary>
        /// Name and description are read from the project resources when the instance is created.
        /// </summary>
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.QualityAnalysisTaskSerializer_NAME;

        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.QualityAnalysisTaskSerializer_DESCRIPTION;

        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        private const string GEN_PROPERTY = "GEN";

        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        private TaskPropertyDefinition m_GenPropertyDefinition;

        #endregion Private Fields

        #region Public Constructors

        public QualityAnalysisTaskSerializer() { }

        #endregion Public Constructors

        #region Protected Methods

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // GEN comes first in the property array and the calculation basis second.
            m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_DESCRIPTION, TaskPropertyType.String);
            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery);
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new TaskPropertyDefinition[] { m_GenPropertyDefinition, m_CalculationBasisPropertyDefinition });
        }

        #endregion Protected Methods

        #region Public Properties

        public QuadriFeatureQuery CalcBasis
        {
            // The calculation basis is a ResultQuery exposed only through this query accessor.
            get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
            set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
        }

        public string GenFile
        {
            // Returns the stored GEN text with no default applied.
            get { return GetStringProperty(m_GenPropertyDefinition); }
            set { SetStringProperty(m_GenPropertyDefinition, value); }
        }

        #endregion Public Properties
    }

}
