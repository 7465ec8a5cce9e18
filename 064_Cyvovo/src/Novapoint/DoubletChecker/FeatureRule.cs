using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
	/// <summary>
	/// Base for rules that narrow the stored features that could duplicate an imported feature.
	/// </summary>
	public abstract class FeatureRule
	{
		#region Constructors

		protected FeatureRule(RuleTypeEnum ruleType = RuleTypeEnum.Sequencial, int typeId = 0)
		{
			FeatureRules = new FeatureRules();
			RuleType = ruleType;
			AttributeTypeId = typeId;
		}

		#endregion

		#region Properties

		public RuleTypeEnum RuleType { get; set; }

		/// <summary>
		/// The doublet setting the rule was made from, or null for a rule of the built-in rule sets.
		/// </summary>
		public Cyvovo.Beldalio.DoubletChecker.RuleSetting Setting { get; protected set; }
		public int AttributeTypeId { get; set; }
		public FeatureRules FeatureRules { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Returns the stored candidates that match feature. moreRules tells the caller whether
		/// further rules may run.
		/// </summary>
		public abstract List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules);

		#endregion
	}
}
