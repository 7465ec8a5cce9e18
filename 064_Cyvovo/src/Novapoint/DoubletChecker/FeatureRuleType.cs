/*
 * Keeps candidates with the same FeatureTypeId as the checked feature, returning a new list, and
 * always tells FeatureRules.Filters to continue with further rules.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRuleType : FeatureRule
    {
        public FeatureRuleType() : base(RuleTypeEnum.Sequencial)
        {
            RuleType = RuleTypeEnum.Sequencial;
        }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = true;
            return existingFeatures.Where(existingFeature => existingFeature.FeatureTypeId == feature.FeatureTypeId).ToList();
        }
    }
}
