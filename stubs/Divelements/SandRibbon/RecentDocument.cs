// Stands in for Divelements SandRibbon: a document in the application menu's recent list.
using System;

namespace Divelements.SandRibbon
{
    /// <summary>A recently used document: its path, title and when it was last used.</summary>
    public class RecentDocument
    {
        public RecentDocument(string path, string title, DateTime lastAccess)
        {
            Path = path;
            Title = title;
            LastAccess = lastAccess;
        }

        public string Path { get; }

        public string Title { get; }

        public DateTime LastAccess { get; }
    }
}
