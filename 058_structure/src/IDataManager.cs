namespace structure
{
	/// <summary>
	/// The structure's keeper of the data files it refers to (the triangulated scanner data files).
	/// </summary>
	public interface IDataManager
	{
		/// <summary>
		/// Forgets every file it keeps.
		/// </summary>
		void Clear();
	}
}
