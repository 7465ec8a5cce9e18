/*
 * Applies an ordered list of rules to narrow the possible duplicates of a feature, letting each
 * rule's RuleType and moreRules output decide whether its result is returned, becomes the
 * candidates for the next rule, or is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRules : List<FeatureRule>
    {
        public List<QuadriFeatureItem> Filters(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures)
        {
            bool moreRules = true;
            // No rules leaves the input as is; a single rule is followed by its own child rules,
            // which only this path consults.
            if (Count <= 0)
            {
                return existingFeatures;
            }
            else if (Count == 1)
            {
                List<QuadriFeatureItem> oneFilteredResult = this[0].Filter(feature, existingFeatures, out moreRules);
                return this[0].FeatureRules.Filters(feature, oneFilteredResult);
            }

            List<QuadriFeatureItem> filteredResult = new List<QuadriFeatureItem>();
            foreach (var featureRule in this)
            {
                filteredResult = featureRule.Filter(feature, existingFeatures, out moreRules);
                // An empty Sequencial result is ignored and the next rule sees the same
                // candidates, though after the last rule that empty list is returned.
                if (!filteredResult.Any() && featureRule.RuleType != RuleTypeEnum.Sequencial
                    || filteredResult.Any())
                {
                    // MoreRules reporting false stops with the current candidates; reporting true
                    // makes its result the new candidates.
                    if (featureRule.RuleType == RuleTypeEnum.MoreRules && !moreRules)
                    {
                        filteredResult = existingFeatures;
                        break;
                    }
                    if (featureRule.RuleType == RuleTypeEnum.MoreRules && moreRules)
                    {
                        existingFeatures = filteredResult;
                    }
                    else if (!filteredResult.Any() && featureRule.RuleType == RuleTypeEnum.SkipRule && moreRules)
                    {
                        filteredResult = existingFeatures;
                    }
                    else
                    {
                        // A Sequencial result here is never empty, so the first Sequencial match
                        // ends the search; CompleteOnOne ends it on exactly one match.
                        if (filteredResult.Any() && featureRule.RuleType == RuleTypeEnum.Sequencial)
                        {
                            break;
                        }
                        if (filteredResult.Count == 1 && featureRule.RuleType == RuleTypeEnum.CompleteOnOne)
                        {
                            break;
                        }
                        existingFeatures = filteredResult;
                        if (existingFeatures.Count == 0)
                        {
                            return filteredResult;
                        }
                    }
                }
            }
            return filteredResult;
        }
    }
}
