using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Matches features by the attribute the file format names (its element name): an existing feature
    /// matches when its attribute of that name holds the value the incoming feature's does.
    /// </summary>
    public class FeatureRuleGeneralList : FeatureRule
    {
        private readonly string m_ElementName;
        private readonly StringComparison m_StringComparison;

        public FeatureRuleGeneralList(Cyvovo.Beldalio.DoubletChecker.RuleSetting setting, RuleTypeEnum ruleType, string elementName, StringComparison stringComparison)
            : base(ruleType)
        {
            Setting = setting;
            m_ElementName = elementName;
            m_StringComparison = stringComparison;
        }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            string value = ValueOf(feature);
            List<QuadriFeatureItem> result = value == null
                ? new List<QuadriFeatureItem>()
                : existingFeatures.Where(existing => string.Compare(value, ValueOf(existing), m_StringComparison) == 0).ToList();
            moreRules = result.Count > 0;
            return result;
        }

        private string ValueOf(QuadriFeatureItem feature)
        {
            if (feature.Attributes == null)
            {
                return null;
            }
            for (int i = 0; i < feature.Attributes.Count; i++)
            {
                QuadriBaseAttribute attribute = feature.Attributes.GetAttributeAt(i);
                if (string.Equals(attribute.AttributeType.Name, m_ElementName, StringComparison.OrdinalIgnoreCase))
                {
                    return Convert.ToString(attribute.GetValue(), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return null;
        }
    }
}
