/*
 * Keeps the existing features whose Guid equals the incoming feature's Guid, and is registered as
 * an alternative rule rather than a sequential one.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// This class always works as alternative
    /// </summary>
    public class FeatureRuleGuid : FeatureRule
	{
	    public FeatureRuleGuid()
	        : base(RuleTypeEnum.Sequencial, 0)
		{
		    // Overwrites the Sequencial type passed to the base constructor.
		    RuleType = RuleTypeEnum.Alternative;
		}

	    /// <summary>
	    /// The rule <paramref name="setting"/> describes.
	    /// </summary>
	    public FeatureRuleGuid(Cyvovo.Beldalio.DoubletChecker.RuleSetting setting)
	        : this()
	    {
	        Setting = setting;
	    }

	    public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
		{
			moreRules = true;
            // Returns a new list, which may be empty or may hold several features sharing the
            // Guid.
            return existingFeatures.Where(existingFeature => feature.Guid == existingFeature.Guid).ToList();
        }
	}
}
