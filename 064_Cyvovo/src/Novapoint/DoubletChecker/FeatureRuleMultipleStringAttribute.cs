using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Matches features sharing a value with the incoming feature in any of several string attribute types: an
    /// existing feature matches when one of the types holds the same string in both.
    /// </summary>
    public class FeatureRuleMultipleStringAttribute : FeatureRule
    {
        private readonly List<int> m_AttributeTypeIds;
        private readonly StringComparison m_StringComparison;

        public FeatureRuleMultipleStringAttribute(Cyvovo.Beldalio.DoubletChecker.RuleSetting setting, RuleTypeEnum ruleType, List<int> attributeTypeIds, StringComparison stringComparison)
            : base(ruleType)
        {
            Setting = setting;
            m_AttributeTypeIds = attributeTypeIds ?? new List<int>();
            m_StringComparison = stringComparison;
        }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            var values = m_AttributeTypeIds
                .Select(id => new { id, value = StringValue(feature, id) })
                .Where(v => v.value != null)
                .ToList();
            List<QuadriFeatureItem> result = existingFeatures
                .Where(existing => values.Any(v => string.Compare(v.value, StringValue(existing, v.id), m_StringComparison) == 0))
                .ToList();
            moreRules = result.Count > 0;
            return result;
        }

        private static string StringValue(QuadriFeatureItem feature, int attributeTypeId)
        {
            if (feature.Attributes == null || !feature.Attributes.TryGetAttribute(attributeTypeId, out QuadriBaseAttribute attribute))
            {
                return null;
            }
            return (attribute as QuadriStringAttribute)?.Value;
        }
    }
}
