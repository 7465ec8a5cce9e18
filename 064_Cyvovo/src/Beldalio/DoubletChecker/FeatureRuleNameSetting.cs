namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// A doublet rule matching an imported feature with the existing ones of the same name.
    /// </summary>
    public class FeatureRuleNameSetting : RuleSetting
    {
    }
}
