namespace structure
{
	/// <summary>
	/// Two numbers that belong together, such as the from and to chainage of a range.
	/// </summary>
	public class CDoublePair
	{
		public CDoublePair(double first, double second)
		{
			First = first;
			Second = second;
		}

		public double First { get; set; }

		public double Second { get; set; }
	}
}
