// Stand-in for the Brimeto Connect client library: the folders and files of one Connect project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Models;

namespace Brimeto.Connect.Client
{
    public class FilesClient
    {
        private readonly ConnectHttp m_Http;
        private readonly string m_Project;

        internal FilesClient(ConnectHttp http, string projectPath)
        {
            m_Http = http;
            m_Project = projectPath;
        }

        /// <summary>The files and folders directly in a folder.</summary>
        public Task<List<FolderItem>> GetFolderItemsAsync(string folderId)
        {
            return m_Http.GetAsync<List<FolderItem>>(m_Project + "folders/" + Uri.EscapeDataString(folderId) + "/items");
        }

        public Task<FolderItem> CreateFolderAsync(string parentFolderId, string name)
        {
            return m_Http.PostAsync<FolderItem>(m_Project + "folders/" + Uri.EscapeDataString(parentFolderId) + "/folders?name=" + Uri.EscapeDataString(name), null);
        }

        /// <summary>Deletes a folder with all it holds.</summary>
        public Task DeleteFolderAsync(string folderVersionId)
        {
            return m_Http.DeleteAsync(m_Project + "folders/" + Uri.EscapeDataString(folderVersionId));
        }

        /// <summary>The latest version's content of a file.</summary>
        public Task<Stream> DownloadAsync(string fileId)
        {
            return m_Http.GetStreamAsync(m_Project + "files/" + Uri.EscapeDataString(fileId) + "/content");
        }

        public Task DeleteFileAsync(string fileVersionId)
        {
            return m_Http.DeleteAsync(m_Project + "files/" + Uri.EscapeDataString(fileVersionId));
        }

        /// <summary>Uploads a file into a folder; a file of that name already there gets a new version.</summary>
        public Task<FolderItem> UploadAsync(string folderId, Stream content, string fileName)
        {
            return m_Http.PostAsync<FolderItem>(m_Project + "folders/" + Uri.EscapeDataString(folderId) + "/files?name=" + Uri.EscapeDataString(fileName), new StreamContent(content));
        }
    }
}
