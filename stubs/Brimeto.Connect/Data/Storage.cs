// Stand-in for the Brimeto Connect data library: a local storage folder, marked by its ".storage" file.
using Brimeto.Connect.Data.Sync;

namespace Brimeto.Connect.Data
{
    public class Storage : IStorage
    {
        /// <param name="path">The local folder.</param>
        /// <param name="syncClient">The client that keeps it in step with Connect, if any.</param>
        public Storage(string path, SyncClient syncClient)
        {
            Path = path;
            SyncClient = syncClient;
        }

        public string Path { get; private set; }

        public SyncClient SyncClient { get; private set; }
    }
}
