/*
 * Matches candidates whose numeric attribute with AttributeTypeId equals the checked feature's
 * value within 0.001; moreRules is always true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRuleRealAttribute : FeatureRule
    {
        public FeatureRuleRealAttribute(RuleTypeEnum ruleType, int typeId) : base(RuleTypeEnum.Sequencial)
        {
            AttributeTypeId = typeId;
            RuleType = ruleType;
        }


        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = true;
            var result = new List<QuadriFeatureItem>();
            // No matches come back when there are no candidates, the feature lacks the attribute,
            // or its attribute is not a QuadriDoubleAttribute.
            if (existingFeatures.Count == 0)
            {
                return result;
            }
            if (!feature.Attributes.ContainsAttribute(AttributeTypeId))
            {
                return result;
            }

            QuadriBaseAttribute baseAttribute = feature.Attributes.GetAttribute(AttributeTypeId);
            QuadriDoubleAttribute realAttribute = baseAttribute as QuadriDoubleAttribute;
            if (realAttribute == null)
            {
                return result;
            }
            // Candidates with a null or empty attribute collection, or whose attribute is not a
            // double, are skipped. The difference must be strictly below 0.001: 2.0 against 2.0005
            // matches, 2.0 against 2.002 does not.
            result.AddRange(from item in existingFeatures
                            where item.Attributes != null && item.Attributes.Count > 0
                            let existingAttribute = item.Attributes.GetAttribute(AttributeTypeId)
                            let existingRealAttribute = existingAttribute as QuadriDoubleAttribute
                            where existingRealAttribute != null && Math.Abs((realAttribute.Value - existingRealAttribute.Value)) < 0.001
                            select item);
            return result;
        }
    }
}
