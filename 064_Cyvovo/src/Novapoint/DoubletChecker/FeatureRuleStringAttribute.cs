/*
 * Matches candidates on a string attribute with AttributeTypeId, comparing values with a
 * StringComparison that defaults to OrdinalIgnoreCase. When the checked feature lacks the
 * attribute, candidates that also lack it count as matches, so absence matches absence. moreRules
 * is true exactly when the returned list is non-empty, which FeatureRules.Filters uses for
 * MoreRules and SkipRule handling.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRuleStringAttribute : FeatureRule
    {
        /// <summary>
        /// Comparison mode for attribute values, fixed at construction.
        /// </summary>
        private readonly StringComparison m_StringComparison;

        public FeatureRuleStringAttribute(RuleTypeEnum ruleType, int typeId, StringComparison stringComparison = StringComparison.OrdinalIgnoreCase) : base(RuleTypeEnum.Sequencial)
        {
            AttributeTypeId = typeId;
            RuleType = ruleType;
            m_StringComparison = stringComparison;
        }

        /// <summary>
        /// The rule <paramref name="setting"/> describes.
        /// </summary>
        public FeatureRuleStringAttribute(Cyvovo.Beldalio.DoubletChecker.RuleSetting setting, RuleTypeEnum ruleType, int typeId, StringComparison stringComparison)
            : this(ruleType, typeId, stringComparison)
        {
            Setting = setting;
        }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = false;
            List<QuadriFeatureItem> result = new List<QuadriFeatureItem>();

            // The feature has the attribute: keep candidates whose attribute of this id holds an
            // equal value, e.g. "A-12" and "a-12" under the default comparison.
            if (feature.Attributes.ContainsAttribute(AttributeTypeId))
            {
                QuadriStringAttribute featureStringAttribute = feature.Attributes.GetAttribute(AttributeTypeId) as QuadriStringAttribute;

                // In this branch candidates with no attribute collection or without this attribute
                // are never kept.
                foreach (var existingFeature in existingFeatures)
                {
                    if (existingFeature.Attributes != null && existingFeature.Attributes.ContainsAttribute(AttributeTypeId))
                    {
                        QuadriStringAttribute existingStringAttribute = existingFeature.Attributes.GetAttribute(AttributeTypeId) as QuadriStringAttribute;
                        if (String.Compare(featureStringAttribute.Value, existingStringAttribute.Value, m_StringComparison) == 0)
                        {
                            moreRules = true;
                            result.Add(existingFeature);
                        }
                    }
                }
            }
            else
            {
                // The feature lacks the attribute: keep candidates whose attribute collection is
                // null or does not contain this id.
                foreach (var existingFeature in existingFeatures)
                {
                    if (existingFeature.Attributes == null)
                    {
                        result.Add(existingFeature);
                        moreRules = true;
                    }
                    else if (!existingFeature.Attributes.ContainsAttribute(AttributeTypeId))
                    {
                        result.Add(existingFeature);
                        moreRules = true;
                    }
                }
            }
            return result;
        }
    }
}
