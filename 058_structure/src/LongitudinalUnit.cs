namespace structure
{
	/// <summary>
	/// What the elements laid along the tunnel (the plan drawing's longitudinal units) share: the
	/// drawing attributes of the cross-section they are drawn with, set by the main window.
	/// </summary>
	public static class LongitudinalUnit
	{
		public static BaseDrawAtt DrawingAttributes { get; set; }
	}
}
