/*
 * Exposes a task's calculation-basis and illustration-objects selections, which are stored through
 * its serializer. SetupDefinitions registers one of two calculation-basis definitions, chosen by a
 * flag, plus the illustration-objects definition on a task type. The CalculationBasisProperties
 * constructor later looks up those same static instances in the serializer's definition and throws
 * if they are absent, so setup must run first. The base class only holds the two resolved
 * definitions and passes each get and set straight to the serializer.
 */
using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core.IO
{
	using Novapoint = global::Cyvovo.Novapoint;

	internal class CalculationBasisProperties : CalculationBasisPropertiesBase
	{
		private const string CALCBASIS_PROPNAME = "CALCBASIS";

		/// <summary>
		/// Shares the CALCBASIS key and captions with the predecessor-aware definition and differs
		/// only in property type; SetupDefinitions adds just one of the two.
		/// </summary>
		private static readonly TaskPropertyDefinition m_CalculationBasisProcessBasedPropDef = new TaskPropertyDefinition(
			CALCBASIS_PROPNAME,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION,
			TaskPropertyType.NormalInputQuery,
			true);

		/// <summary>
		/// Predecessor-aware variant; same key and captions, read as a selection like the other.
		/// </summary>
		private static readonly TaskPropertyDefinition m_CalculationBasisPredecessorAwarePropDef = new TaskPropertyDefinition(
			CALCBASIS_PROPNAME,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION,
			TaskPropertyType.PredecessorAwareInputQuery,
			true);

		private static readonly TaskPropertyDefinition m_IllustrationObjectsPropDef = new TaskPropertyDefinition(
			"ILLUSTRATIONOBJECTS",
			Cyvovo.Novapoint.Core.IO.Properties.Resources.ILLUSTRATIONOBJECTS_PROPERTY_CAPTION,
			Cyvovo.Novapoint.Core.IO.Properties.Resources.ILLUSTRATIONOBJECTS_PROPERTY_DESCRIPTION,
			TaskPropertyType.NormalInputQuery,
			true);

		/// <summary>
		/// Both lookups run before the base constructor, so a serializer whose definition lacks the
		/// registered properties fails here with an ArgumentException.
		/// </summary>
		public CalculationBasisProperties(TaskSerializerBase serializer) :
			base(serializer, GetCalcBasisPropDef(serializer), GetIllustrationObjectsPropDef(serializer))
		{ }

		public static void SetupDefinitions(TaskTypeDefinition taskTypeDefinition, bool processBasedCalcBasis)
		{
			if (taskTypeDefinition == null) throw new ArgumentNullException("taskTypeDefinition");

			// True registers the process-based definition, false the predecessor-aware one.
			taskTypeDefinition.AddProperty(processBasedCalcBasis ? m_CalculationBasisProcessBasedPropDef : m_CalculationBasisPredecessorAwarePropDef);
			taskTypeDefinition.AddProperty(m_IllustrationObjectsPropDef);
		}

		private static TaskPropertyDefinition GetCalcBasisPropDef(TaskSerializerBase serializer)
		{
			if (serializer == null) throw new ArgumentNullException("serializer");

			// Matches whichever of the two static calculation-basis instances was registered, so
			// the instance found decides which variant this object reads; if both are present, the
			// first in the list wins.
			var calcBasisPropDef = serializer.Definition.Properties.FirstOrDefault(propDef => (propDef == m_CalculationBasisPredecessorAwarePropDef) || (propDef == m_CalculationBasisProcessBasedPropDef));
			if (calcBasisPropDef == null) throw new ArgumentException("No valid CalculationBasis property definition set up in serializer", "serializer");

			return calcBasisPropDef;
		}

		private static TaskPropertyDefinition GetIllustrationObjectsPropDef(TaskSerializerBase serializer)
		{
			if (serializer == null) throw new ArgumentNullException("serializer");

			// There is only one candidate here, so membership is checked and the static instance
			// itself is returned.
			if (!serializer.Definition.Properties.Contains(m_IllustrationObjectsPropDef))
				throw new ArgumentException("No valid IllustrationObjects property definition set up in serializer", "serializer");

			return m_IllustrationObjectsPropDef;
		}
	}


	internal class CalculationBasisPropertiesBase : Novapoint.Core.IO.PropertiesBase
	{
		private readonly TaskPropertyDefinition m_CalcBasisPropDef;
		private readonly TaskPropertyDefinition m_IllustrationObjectsPropDef;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="serializer">Serializer</param>
		/// <param name="calcBasisPropDef">Property definition object to use for the CalculationBasis property.</param>
		/// <param name="illustrationObjectsPropDef">Property definition object to use for the IllustrationObjects property.</param>
		protected CalculationBasisPropertiesBase(
			TaskSerializerBase serializer,
			TaskPropertyDefinition calcBasisPropDef,
			TaskPropertyDefinition illustrationObjectsPropDef) :
			base(serializer)
		{
			// Null is refused because every accessor below hands these definitions to the
			// serializer.
			if (calcBasisPropDef == null) throw new ArgumentNullException("calcBasisPropDef");
			if (illustrationObjectsPropDef == null) throw new ArgumentNullException("illustrationObjectsPropDef");

			m_CalcBasisPropDef = calcBasisPropDef;
			m_IllustrationObjectsPropDef = illustrationObjectsPropDef;
		}

		public Novapoint.Core.QuadriSelection CalculationBasisSelection
		{
			// No value is cached; each read and write goes to the serializer.
			get { return Serializer.GetSelection(m_CalcBasisPropDef); }
			set { Serializer.SetSelection(m_CalcBasisPropDef, value); }
		}

		public Novapoint.Core.QuadriSelection IllustrationObjectSelection
		{
			get { return Serializer.GetSelection(m_IllustrationObjectsPropDef); }
			set { Serializer.SetSelection(m_IllustrationObjectsPropDef, value); }
		}
	}
}
