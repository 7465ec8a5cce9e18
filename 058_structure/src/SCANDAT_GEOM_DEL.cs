namespace structure
{
	/// <summary>
	/// What becomes of the scanner data geometry files marked on a reference line when an edit
	/// ends (the codes RefLine.DeleteMarkedFiles takes, as its callers also pass them as 1 and 0):
	/// kept when the edit is saved, deleted when it is dropped.
	/// </summary>
	public static class SCANDAT_GEOM_DEL
	{
		public const int DELETE_THEM = 0;
		public const int SAVE_THEM = 1;
	}
}
