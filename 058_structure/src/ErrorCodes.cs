namespace structure
{
	/// <summary>
	/// The errors the structure library records while it reads a tunnel file (Structure.GetErrorCodes).
	/// </summary>
	public enum ErrorCodes
	{
		/// <summary>
		/// The file names a file that is not there (arguments: the file, the scanner data naming it).
		/// </summary>
		TUNNEL_REFERENCES_FILE_ERROR = 1
	}
}
