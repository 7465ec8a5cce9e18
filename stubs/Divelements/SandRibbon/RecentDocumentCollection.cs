// Stands in for Divelements SandRibbon: the recent documents of the application menu.
using System;
using System.Collections.ObjectModel;

namespace Divelements.SandRibbon
{
    /// <summary>The recent documents, in the order they are shown.</summary>
    public class RecentDocumentCollection : Collection<RecentDocument>
    {
        public RecentDocument Add(string path, string title, DateTime lastAccess)
        {
            var document = new RecentDocument(path, title, lastAccess);
            Add(document);
            return document;
        }
    }
}
