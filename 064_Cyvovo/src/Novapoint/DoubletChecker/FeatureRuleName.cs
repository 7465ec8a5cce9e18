/*
 * Narrows candidate features to those whose Name matches the checked feature's name under a
 * configurable string comparison, and always tells FeatureRules.Filters to go on applying rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRuleName : FeatureRule
    {
        /// <summary>
        /// Comparison used for names; the first constructor defaults it to OrdinalIgnoreCase, so
        /// "Pipe" and "PIPE" match.
        /// </summary>
        private readonly StringComparison m_StringComparison;

        public FeatureRuleName(StringComparison stringComparison = StringComparison.OrdinalIgnoreCase) : base(RuleTypeEnum.Sequencial)
        {
            m_StringComparison = stringComparison;
            RuleType = RuleTypeEnum.Sequencial;
        }


        /// <summary>
        /// The rule <paramref name="setting"/> describes.
        /// </summary>
        public FeatureRuleName(Cyvovo.Beldalio.DoubletChecker.RuleSetting setting, StringComparison stringComparison)
            : this(stringComparison)
        {
            Setting = setting;
        }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = true;
            // ToList builds a new list, so the caller's candidate list is not modified.
            return existingFeatures.Where(existingFeature => String.Compare(feature.Name, existingFeature.Name, m_StringComparison) == 0).ToList();
        }
    }
}
