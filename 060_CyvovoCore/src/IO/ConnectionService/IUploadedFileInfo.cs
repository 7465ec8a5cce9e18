namespace Cyvovo.Core.IO.ConnectionService
{
	/// <summary>
	/// Check UploadedSuccessfully before relying on Id, which is the key for fetching the file
	/// later.
	/// </summary>
	public interface IUploadedFileInfo
	{
		/// <summary>
		/// Weather upload to resource manager server was success
		/// </summary>
		bool UploadedSuccessfully { get; }

		/// <summary>
		/// Filename by which is file to be used/stored on the 
		/// </summary>
		string Filename { get;  }

		/// <summary>
		/// Id returned by resource manager and which can be used for getting this file from resource manager
		/// </summary>
		string Id { get; }
	}
}
