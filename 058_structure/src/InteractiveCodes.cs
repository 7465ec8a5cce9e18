namespace structure
{
	/// <summary>
	/// What the reference line answers when an item drawn or edited on the plan drawing is
	/// handed in: an item without the wrapper its kind needs, or geometry outside the model's
	/// data or angle range.
	/// </summary>
	public enum InteractiveCodes
	{
		IC_UndefinedCode = 0,
		IC_GeometryNotIC3Wrapper = -12,
		IC_GeometryNotInDCMDataRange = -13,
		IC_GeometryNotInDCMAngleRange = -14
	}
}
