namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// A doublet rule matching an imported feature with the existing ones whose attribute of one name (the
    /// element name of the format) holds the same value.
    /// </summary>
    public class FeatureRuleGeneralListSetting : RuleSetting
    {
        public string ElementName { get; set; }
    }
}
