namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for serializing project files in a document task
	/// </summary>
	public interface IProjectFileSerializer
	{
		/// <summary>
		/// Property for the main projet file
		/// </summary>
		string MainProjectFile
		{
			get;
		}

		/// <summary>
		/// Method for applying main projet file
		/// </summary>
		/// <param name="fullFileName"></param>
		void ApplyMainProjectFile(string fullFileName);


		/// <summary>
		/// Sets the main project file by absolute path, apart from ApplyMainProjectFile.
		/// </summary>
		void SetAbsoluteMainProjectFile(string fullFileName);


		/// <summary>
		/// Property for the miscellaneous projet files
		/// </summary>
		string[] MiscProjectFiles
		{
			get;
		}

		/// <summary>
		/// Method for applying miscellaneous projet files
		/// </summary>
		/// <param name="fullFileNames"></param>
		void ApplyMiscProjectFiles(string[] fullFileNames);

		/// <summary>
		/// Method for applying miscellaneous projet files
		/// </summary>
		/// <param name="fullFileNames"></param>
		/// <param name="basePath"></param>
		void ApplyMiscProjectFiles(string[] fullFileNames, string basePath);

		/// <summary>
		/// Sets misc project files by absolute path; the overload of ApplyMiscProjectFiles also
		/// takes a base path for relative names.
		/// </summary>
		void SetAbsoluteMiscProjectFiles(string[] fullFileNames);
	}
}
