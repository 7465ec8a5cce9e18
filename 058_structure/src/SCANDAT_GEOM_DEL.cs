namespace structure
{
	/// <summary>
	/// What becomes of the scanner data geometry files marked for deletion on a reference line:
	/// kept (the line was saved with them gone) or deleted (the edit is dropped).
	/// </summary>
	public enum SCANDAT_GEOM_DEL
	{
		SAVE_THEM,
		DELETE_THEM
	}
}
