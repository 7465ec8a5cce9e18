using System.Collections.Generic;

namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// A doublet rule matching an imported feature with the existing ones whose string attributes of any of
    /// several types hold the same value.
    /// </summary>
    public class FeatureRuleMultipleStringAttributeSetting : RuleSetting
    {
        public List<int> AttributeTypeIdList { get; } = new List<int>();
    }
}
