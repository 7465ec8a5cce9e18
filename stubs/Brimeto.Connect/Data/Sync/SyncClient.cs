// Stand-in for the Brimeto Connect data library: the client that keeps local storage folders in step with Connect.
using System.IO;
using System.Threading.Tasks;

namespace Brimeto.Connect.Data.Sync
{
    public class SyncClient
    {
        /// <summary>Makes a local folder a storage folder: creates it and its ".storage" marker file.</summary>
        public Task<IStorage> CreateStorageAsync(string localPath)
        {
            Directory.CreateDirectory(localPath);
            File.WriteAllText(Path.Combine(localPath, ".storage"), "");
            return Task.FromResult<IStorage>(new Storage(localPath, this));
        }
    }
}
