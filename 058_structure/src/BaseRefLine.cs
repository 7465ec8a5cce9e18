namespace structure
{
	/// <summary>
	/// The native reference line's own values, as the drawing attributes take them.
	/// </summary>
	public static class BaseRefLine
	{
		/// <summary>
		/// What a drawing of the line shows (BaseDrawAtt.SetDrawingMode): the plan drawing (1), or
		/// the cross-section without the blast symbols (2); 0 is the cross-section with them.
		/// </summary>
		public enum DrawingMode
		{
			ePlanDrawing = 1,
			eDrawNoBlast = 2
		}
	}
}
