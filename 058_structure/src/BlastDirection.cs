namespace structure
{
	/// <summary>
	/// Which way a face is blasted along the reference line; the numbers are those of the native
	/// BlastDirection. REVERSE is the shift log's name for DESCENDING.
	/// </summary>
	public enum BlastDirection
	{
		ASCENDING,
		DESCENDING,
		REVERSE = DESCENDING
	}
}
