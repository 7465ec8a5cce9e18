/*
 * Contract for a data service that works per project. It lists projects, uploads and deletes
 * files, and lists, creates and deletes folders. Every method returns a task, so callers await
 * each call. The file and folder calls take the owning project as their first argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvovo.Core.IO.ConnectionModel;

namespace Cyvovo.Core.IO.ConnectionService
{
	public interface IDataService
	{
		//--------------------------------
		// Project methods
		//--------------------------------
		Task<List<ConnectedProject>> GetProjects ();

		//--------------------------------
		// File methods
		//--------------------------------
		Task<IUploadedFileInfo> UploadFile (ConnectedProject project, ConnectedFolder folder, string fileName, string path, string fileDescription = "");
		Task DeleteFile (ConnectedProject project, ConnectedFile file);

		//--------------------------------
		// Folder methods
		//--------------------------------
		Task<List<ConnectedFolder>> GetFolderItemsAsync (ConnectedProject project, ConnectedFolder parrentFolder);
		Task<ConnectedFolder> MakeFolderAsync (ConnectedProject project, ConnectedFolder parrentFolder, string folderName);
		/// <summary>
		/// Deletes a folder by its version id string rather than by a ConnectedFolder object,
		/// unlike the two folder methods above.
		/// </summary>
		Task DeleteFolderAsync (ConnectedProject project, string folderVersionId);
	}
}
