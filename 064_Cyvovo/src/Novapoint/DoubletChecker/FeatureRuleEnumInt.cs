/*
 * Narrows the candidates to existing features whose enum attribute, selected by AttributeTypeId,
 * has the same Value as the incoming feature's. If the incoming feature lacks that enum attribute,
 * no candidates are returned at all.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
	public class FeatureRuleEnumInt : FeatureRule
	{
		public FeatureRuleEnumInt(int typeId)
			: base(RuleTypeEnum.Sequencial, 0)
		{
			AttributeTypeId = typeId;
			RuleType = RuleTypeEnum.Sequencial;
		}

		public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
		{
			moreRules = true;
			List<QuadriFeatureItem> updatedExistingFeatures = new List<QuadriFeatureItem>();
			// Returns an empty list rather than the candidates, so a feature without attributes
			// matches nothing under this rule.
			if (feature == null || feature.Attributes == null || feature.Attributes.Count == 0)
			{
				return updatedExistingFeatures;
			}

			if (!feature.Attributes.ContainsAttribute(AttributeTypeId))
			{
				return updatedExistingFeatures;
			}

			QuadriBaseAttribute baseEnumIntAttribute = feature.Attributes.GetAttribute(AttributeTypeId);
			QuadriEnumAttribute enumIntAttribute = baseEnumIntAttribute as QuadriEnumAttribute;
			if (enumIntAttribute == null)
			{
				return updatedExistingFeatures;
			}

			// Candidates with no attributes, without the attribute, or with an attribute of a
			// non-enum type are dropped. The rest are kept only when enumIntAttribute.Value.Equals
			// their value.
			updatedExistingFeatures.AddRange(
				existingFeatures
				.Where(item =>item.Attributes != null && item.Attributes.Count > 0)
				.Where(item => item.Attributes.ContainsAttribute(AttributeTypeId))
				.Select(item => new { item, existingAttribute = item.Attributes.GetAttribute(AttributeTypeId)})
				.Select(a => new { a, existingEnumIntAttribute = a.existingAttribute as QuadriEnumAttribute})
				.Where(a => a.existingEnumIntAttribute != null)
				.Where(a => enumIntAttribute.Value.Equals(a.existingEnumIntAttribute.Value))
				.Select(a => a.a.item)
				);
			return updatedExistingFeatures;
		}
	}
}
