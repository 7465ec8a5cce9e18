namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Enumeration of search status that encapculate whether a search was successfull or failed.
	/// </summary>
	public enum SearchStatus
	{
		/// <summary>
		/// Success is zero, so an unset status reads as Success.
		/// </summary>
		Success,
		Failure,

		// Files of other versions name some values by other names: those stand for the same value.
		Error = Failure
	}
}
