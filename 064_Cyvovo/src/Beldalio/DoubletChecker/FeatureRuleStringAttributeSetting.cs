namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// A doublet rule matching an imported feature with the existing ones whose string attribute of one type
    /// holds the same value.
    /// </summary>
    public class FeatureRuleStringAttributeSetting : RuleSetting
    {
        public int AttributeTypeId { get; set; }
    }
}
