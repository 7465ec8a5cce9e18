namespace structure
{
	/// <summary>
	/// The orders a cross connection group hands its connections out in (as the native
	/// CrossConnectionSortSequence_e).
	/// </summary>
	public enum CrossConnectionSortSequence_e
	{
		CROSSCONNECTION_SORTSEQUENCE_DEFAULT = 0,
		CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_ASCENDING = 1,
		CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_DESCENDING = 2
	}
}
