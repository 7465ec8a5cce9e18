using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// The values are powers of two so changes can combine, e.g. Added | Removed = 3.
	/// </summary>
	[Flags]
	public enum ChangeFlags : short
	{
		None = 0,
		Added = 1,
		Removed = 2,
		Replaced = 4,
		Cleared = 8,
	}

	internal enum ChangeType
	{
		Added,
		Removed,
		Replaced,
		Cleared
	}

	/// <summary>
	/// What changed in a rule tree. The conditions and the render system name some of the kinds
	/// by other names: those stand for the same flag.
	/// </summary>
	[Flags]
	public enum RuleChangeFlags : short
	{
		None = 0,
		Condition = 1,
		ConditionPremise = 2,
		RuleNode = 4,
		RuleTree = 8,
		Drawing = 16,

		AttributeValue = Condition,
		ChangeData = Condition,
		ChangeFlag1 = Condition,
		ConditionModified = Condition,
		Criteria = Condition,
		KeySensitive = Condition,
		RuleTuned = Condition,
		RuleDataChanged = Condition,
		HandlerAdded = Drawing,
		RuleAdded = RuleTree
	}
}
