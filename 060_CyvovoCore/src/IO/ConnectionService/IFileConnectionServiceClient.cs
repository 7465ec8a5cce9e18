using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvovo.Core.IO.ConnectionModel;

namespace Cyvovo.Core.IO.ConnectionService
{
	public interface IFileConnectionServiceClient : IConnectionServiceClient
	{
		/// <summary>
		/// Interactive sign-in. The result tells whether login succeeded.
		/// </summary>
		Task<bool> AuthenticateAndLogin ();
		/// <summary>
		/// Tries login without user interaction. On false, the caller can fall back to
		/// AuthenticateAndLogin.
		/// </summary>
		Task<bool> AuthenticateAndLoginSilent ();

		/// <summary>
		/// Provides list of root objects from a connection
		/// </summary>
		/// <returns></returns>
		Task<List<ConnectedObject>> GetRootObjects ();

		/// <summary>
		/// Child and subchild objects
		/// </summary>
		/// <param name="rootObject">root object</param>
		/// <param name="parentObj">child objects</param>
		/// <returns></returns>
		Task<List<ConnectedObject>> GetChildObjects (ConnectedObject rootObject, ConnectedObject parentObj);

		/// <summary>
		/// Update parent object - so children are properly filled and project is provided if needed
		/// </summary>
		/// <param name="parentObject"></param>
		/// <returns></returns>
		Task<ConnectedObject> UpdateChildObjects (ConnectedObject parentObject);

		/// <summary>
		/// Update parent object - so children are properly filled and project is provided if needed
		/// </summary>
		/// <param name="projectObject"></param>
		/// <param name="parentObject"></param>
		/// <returns></returns>
		Task<ConnectedObject> UpdateChildObjects (ConnectedObject projectObject, ConnectedObject parentObject);

		/// <summary>
		/// Projects only matter when DoNeedProjectNode is true. Otherwise the root objects act as
		/// projects.
		/// </summary>
		Task<List<ConnectedProject>> GetProjects ();
		/// <summary>
		/// Use the returned project in later calls rather than the argument that was passed in.
		/// </summary>
		Task<ConnectedProject> CreateProjectAsync (ConnectedProject newproject);

		/// <summary>
		/// Download the files for an root object
		/// </summary>
		/// <param name="rootInfo"></param>
		/// <param name="filesInfo"></param>
		/// <param name="outPath"></param>
		/// <returns></returns>
		Task<List<SelectedFileInfo>> DownloadFiles (IConnectedRoot rootInfo, List<SelectedFileInfo> filesInfo, string outPath);

		/// <summary>
		/// Downloads the given files of selectedObject into path and describes each one as a
		/// SelectedFileInfo.
		/// </summary>
		Task<List<SelectedFileInfo>> DownloadFiles (List<ConnectedFile> files, ConnectedObject selectedObject, string path);

		/// <summary>
		/// Single-file form of the overload above, with the same selectedObject and path roles.
		/// </summary>
		Task<SelectedFileInfo> DownloadFile (ConnectedFile file, ConnectedObject selectedObject, string path);

		/// <summary>
		/// Upload file to the connection
		/// </summary>
		/// <param name="rootObject">Root in the resource tree</param>
		/// <param name="selectedObject">object to which should upload file belongs</param>
		/// <param name="filename">name of the file to be loaded</param>
		/// <param name="path">path to the file to be load - can contain path to file or folder</param>
		/// <param name="fileDescription"></param>
		/// <param name="generatePrefix">should add prefix to filename to assure uniqueness</param>
		/// <returns>information with uploaded file Id</returns>
		Task<IUploadedFileInfo> UploadFile (ConnectedObject rootObject, ConnectedObject selectedObject, string filename, string path, string fileDescription = "", bool generatePrefix = false);

		/// <summary>
		/// Upload file to the connection
		/// </summary>
		/// <param name="rootObject">Root in the resource tree</param>
		/// <param name="selectedObject">object to which should upload file belongs</param>
		/// <param name="filename">name of the file to be loaded</param>
		/// <param name="bytes">bytes to be written to temp file which will be uploaded</param>
		/// <param name="fileDescription"></param>
		/// <returns>information with uploaded file Id</returns>
		Task<IUploadedFileInfo> UploadFile (ConnectedObject rootObject, ConnectedObject selectedObject, string filename, byte[] bytes, string fileDescription = "");

		/// <summary>
		/// Takes the file first, the reverse of IDataService.DeleteFile. The bool reports success.
		/// </summary>
		Task<bool> DeleteFile (ConnectedFile file, ConnectedProject project);

		/// <summary>
		/// Lists files of selectedObject. The root object is passed for services that need it to
		/// locate the files.
		/// </summary>
		Task<List<ConnectedFile>> GetFiles (ConnectedObject rootObject, ConnectedObject selectedObject);
		/// <summary>
		/// Overload without a root object. Only selectedObject identifies where to list.
		/// </summary>
		Task<List<ConnectedFile>> GetFiles (ConnectedObject selectedObject);
		
		/// <summary>
		/// Lists folders under parrentFolder within the project, like
		/// IDataService.GetFolderItemsAsync.
		/// </summary>
		Task<List<ConnectedFolder>> GetFolders (ConnectedProject project, ConnectedFolder parrentFolder);

		/// <summary>
		/// Same type as IAuthenticationResult.AuthenticationGrants.
		/// </summary>
		AuthenticationGrants AuthenticationGrants { get; }
		
		/// <summary>
		/// Data service to be used for getting the informations out of the service
		/// </summary>
		IDataService DataService { get; }

		/// <summary>
		/// Name of the root object for this service - "Local", "Graphisoft"
		/// </summary>
	    string RootName { get;  }

		/// <summary>
		/// weather this connection  needs project node for uploading/downloading/listing files (true it is). 
		/// If not, project tab is not visible and all root objects serves as project
		/// </summary>
	    bool DoNeedProjectNode { get; }
	}
}
