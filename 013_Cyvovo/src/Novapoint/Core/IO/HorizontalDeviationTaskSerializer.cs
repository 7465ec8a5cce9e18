/*
 * Describes a horizontal deviation task to the base serializer. InitializeDefinition builds the
 * task type, tagged HorizontalDeviation, from a tolerance property and a calculation-basis
 * property, and keeps both definitions in fields. The public properties then read and write task
 * values through base-class helpers keyed by those fields. They therefore rely on
 * InitializeDefinition having assigned the fields, which stay null until then.
 */
#region Includes

using System;
using Cyvovo.Novapoint.Core.IO.Properties;

#endregion Includes

namespace Cyvovo.Novapoint.Core.IO
{
	public class HorizontalDeviationTaskSerializer : TaskSerializerBase
	{
        #region Public Fields

		/// <summary>
		/// Public tag that names this task type in the definition built below, so other code can
		/// refer to it without an instance.
		/// </summary>
		public const string TAG = "HorizontalDeviation";

        #endregion Public Fields

		#region Private Fields
		/// <summary>
		/// Caption and description are read from the project resources when the instance is
		/// created.
		/// </summary>
		private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.HorizontalDeviationTaskSerializer_NAME;

		private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.HorizontalDeviationTaskSerializer_DESCRIPTION;

        private const string CALCBASIS_PROPERTY = "CALCBASIS";

		/// <summary>
		/// Assigned in InitializeDefinition and passed as the key by both CalcBasis and
		/// CalcBasisSelection.
		/// </summary>
		private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

		private TaskPropertyDefinition m_MaxDeviationToleranceDefinition;

        private const string MAX_DEVIATION_TOLERANCE = "MAX_DEVIATION_TOLERANCE";

        #endregion Private Fields

        #region Public Constructors

        public HorizontalDeviationTaskSerializer() { }

        #endregion Public Constructors

        #region Protected Methods

        protected override TaskTypeDefinition InitializeDefinition()
		{
			// The tolerance definition comes first in the array, ahead of the calculation basis,
			// which fixes their order in the task type.
			m_MaxDeviationToleranceDefinition = new TaskPropertyDefinition(MAX_DEVIATION_TOLERANCE,  Cyvovo.Novapoint.Core.IO.Properties.Resources.MAX_DEVIATION_TOLERANCE_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.MAX_DEVIATION_TOLERANCE_DESCRIPTION, TaskPropertyType.Integer);
			m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_HORIZONTAL_DEVIATION_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
			return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new TaskPropertyDefinition[] { m_MaxDeviationToleranceDefinition, m_CalculationBasisPropertyDefinition });
		}

        #endregion Protected Methods

        #region Public Properties

        /// <summary>
        /// This old query accessor and CalcBasisSelection both go through the same property
        /// definition, using different base helpers.
        /// </summary>
        [Obsolete("Use CalcBasisSelection instead")]
		public QuadriFeatureQuery CalcBasis
		{
			get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
			set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
		}

		public QuadriSelection CalcBasisSelection
		{
			get
			{
				return GetSelection(m_CalculationBasisPropertyDefinition);
			}
			set
			{
				SetSelection(m_CalculationBasisPropertyDefinition, value);
			}
		}

        public double MaxDeviationTolerance
		{
			get
			{
				// A missing value comes back as null and is reported as 0. For example, an unset
				// tolerance reads as 0, while a stored 2.5 reads as 2.5.
				double? temp = GetDoubleProperty(m_MaxDeviationToleranceDefinition);

				if (temp != null)
				{
					return (double)temp;
				}

				return 0;
			}
			set { SetDoubleProperty(m_MaxDeviationToleranceDefinition, value); }
		}

        #endregion Public Properties
	}

}
