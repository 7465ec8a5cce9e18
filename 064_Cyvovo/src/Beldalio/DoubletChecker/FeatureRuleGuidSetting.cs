namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// A doublet rule matching an imported feature with the existing ones of the same guid.
    /// </summary>
    public class FeatureRuleGuidSetting : RuleSetting
    {
    }
}
