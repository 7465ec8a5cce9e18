namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Enum. describing how the results from the Inspector is to be combined with its children.
	/// </summary>
	public enum BoolOperator
	{
		/// <summary>
		/// And is zero, so it is the combination used when none is set.
		/// </summary>
		And,
		Or,

		// Files of other versions name some values by other names: those stand for the same value.
		AND = And,
		AND_Op = And,
		OR_Op = Or
	}
}
