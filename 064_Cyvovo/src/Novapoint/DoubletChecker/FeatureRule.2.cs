/*
 * Defines the base duplicate-candidate filter and the rule kinds that FeatureRules.Filters reads
 * to decide whether a rule's result ends the search, narrows the candidates or is ignored.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public enum RuleTypeEnum
    {
        Sequencial,
        SkipRule,
        CompleteOnOne,
        MoreRules
    };

    public class FeatureRule
    {
        public int AttributeTypeId { get; set; }
        public RuleTypeEnum RuleType { get; set; }
        public FeatureRules FeatureRules { get; set; }

        public FeatureRule(RuleTypeEnum ruleType, int typeId = 0)
        {
            FeatureRules = new FeatureRules();
            AttributeTypeId = typeId;
            RuleType = ruleType;
        }

        /// <summary>
        /// Keeps every candidate and reports that no further rules are needed; the subclasses
        /// override it.
        /// </summary>
        public virtual List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = false;
            return existingFeatures;
        }
    }
}
