namespace structure
{
	/// <summary>
	/// The drawing modes of the cross-section canvas that are plan drawing actions: in
	/// PDA_Select (drawing mode 1) the plan drawing's items are selected and edited.
	/// </summary>
	public static class PlanDrawingAction
	{
		public const int PDA_Select = 1;
	}
}
