/*
 * Matches candidates that share a parent with the checked feature, where parents are found through
 * the given affiliation type and compared by Guid. Only the feature's first parent is used, while
 * every parent of each candidate is tried. In MoreRules mode nothing is narrowed: the input list
 * comes back and moreRules only says whether any candidate shares the parent, which
 * FeatureRules.Filters reads as continue or stop.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRuleParentFeatureGuid : FeatureRule
    {
        public FeatureRuleParentFeatureGuid(QuadriAffiliationType affiliationType, RuleTypeEnum ruleType) : base(RuleTypeEnum.Sequencial)
        {
            AffiliationType = affiliationType;
            RuleType = ruleType;
        }

        public QuadriAffiliationType AffiliationType { get; set; }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = false;
            List<QuadriFeatureItem> result = null;
            // Other modes start from an empty list and add matches; MoreRules returns the caller's
            // own list object.
            if (RuleType != RuleTypeEnum.MoreRules)
            {
                result = new List<QuadriFeatureItem>();
            }
            else
            {
                result = existingFeatures;
            }

            var featureParents = feature.GetAssociationParents(AffiliationType);
            // A feature without parents gives no match, and moreRules stays false.
            if (featureParents == null)
            {
                return result;
            }
            List<QuadriFeatureItem> featureParentList = DoubletCheck.FeatureSetToList(featureParents);
            if (featureParentList.Count == 0)
            {
                return result;
            }
            var featureParent = featureParentList[0];

            foreach (var existingFeature in existingFeatures)
            {
                var existingParents = existingFeature.GetAssociationParents(AffiliationType);
                if (existingParents != null)
                {
                    List<QuadriFeatureItem> existingParentList = DoubletCheck.FeatureSetToList(existingParents);
                    foreach (var existingParent in existingParentList)
                    {
                        if (featureParent.Guid == existingParent.Guid)
                        {
                            // moreRules becomes true only when some candidate shares the parent.
                            moreRules = true;
                            if (RuleType == RuleTypeEnum.MoreRules)
                            {
                                break;
                            }
                            result.Add(existingFeature);
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
