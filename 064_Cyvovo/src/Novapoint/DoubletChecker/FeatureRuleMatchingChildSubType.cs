/*
 * Filters existing features by comparing the feature type ids of the children in a list attribute,
 * selected by AttributeTypeId, with those of the incoming feature. If the incoming feature has no
 * such non-empty list, every candidate passes through. Candidates without the list, or with an
 * empty one, are always kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
	public class FeatureRuleMatchingChildSubType : FeatureRule
	{
	    /// <summary>
	    /// The rule type passed to the base constructor is replaced by ruleType on the next line.
	    /// </summary>
	    public FeatureRuleMatchingChildSubType(RuleTypeEnum ruleType, int typeId = 0) : base(RuleTypeEnum.Sequencial, 0)
	    {
	        RuleType = ruleType;
			AttributeTypeId = typeId;
		}

	    public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
		{
			moreRules = true;
			var updatedExistingFeatures = new List<QuadriFeatureItem>();
			var featureChildSubTypes = new List<int>();
			var existingfeatureChildSubTypes = new List<int>();

			if (!feature.Attributes.ContainsAttribute(AttributeTypeId))
			{
				return existingFeatures;
			}

			QuadriBaseAttribute baseAttribute = feature.Attributes.GetAttribute(AttributeTypeId);

			if (!(baseAttribute is QuadriListAttribute))
			{
				return existingFeatures;
			}

			var childFeaturesAttribute = baseAttribute as QuadriListAttribute;

			if (childFeaturesAttribute.List.Count == 0)
			{
				return existingFeatures;
			}

			// List entries that are not association attributes are skipped. If none are
			// associations, this list stays empty and every candidate that has children is dropped
			// below.
			for (int i = 0; i < childFeaturesAttribute.List.Count; i++)
			{
				var childAttribute = childFeaturesAttribute.List.GetAttributeAt(i) as QuadriAssociationAttribute;
				if (childAttribute != null)
					featureChildSubTypes.Add(childAttribute.AssociatedFeature.FeatureType.FeatureTypeId);
			}

			foreach (var existingFeature in existingFeatures)
			{
				// A candidate without the attribute cannot be compared, so it is kept rather than
				// excluded.
				if (!existingFeature.Attributes.ContainsAttribute(AttributeTypeId))
				{
					updatedExistingFeatures.Add(existingFeature);
					continue;
				}

				QuadriBaseAttribute existingBaseAttribute = existingFeature.Attributes.GetAttribute(AttributeTypeId);

				if (!(existingBaseAttribute is QuadriListAttribute))
				{
					updatedExistingFeatures.Add(existingFeature);
					continue;
				}

				var existingChildFeaturesAttribute = existingBaseAttribute as QuadriListAttribute;

				if (existingChildFeaturesAttribute.List.Count == 0)
				{
					updatedExistingFeatures.Add(existingFeature);
					continue;
				}

				for (int i = 0; i < existingChildFeaturesAttribute.List.Count; i++)
				{
					var childAttribute = existingChildFeaturesAttribute.List.GetAttributeAt(i) as QuadriAssociationAttribute;
					if (childAttribute != null)
					{
						existingfeatureChildSubTypes.Add(childAttribute.AssociatedFeature.FeatureType.FeatureTypeId);
					}
				}

				// keep only existing features having a child with a subtype matching one of this feature's children
				if (featureChildSubTypes.Any(type => existingfeatureChildSubTypes.Contains(type)))
				{
					updatedExistingFeatures.Add(existingFeature);
				}

				// Clears the shared buffer so one candidate's child types do not carry over into
				// the next comparison. The earlier continue paths skip this line, but the buffer
				// is already empty at those points.
				existingfeatureChildSubTypes.Clear();
			}

			return updatedExistingFeatures;
		}
	}
}
