namespace structure
{
	/// <summary>
	/// The numbers reference lines are kept under in a structure.
	/// </summary>
	public static class REFLINE_IDS
	{
		/// <summary>
		/// The line the registered (raw) data is kept on.
		/// </summary>
		public const int RAWDATA_REFLINE_ID = 1;
	}
}
