/// <summary>
/// Two location rules: DoNotFilter is 0, so it is the default.
/// </summary>
public enum LocationRuleTypes
{
	DoNotFilter,
	OnlyRelevantRefLinks
}
