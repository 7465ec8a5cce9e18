// Stands in for Divelements SandRibbon: the data of a request to open a recent document.
using System;

namespace Divelements.SandRibbon
{
    public delegate void DocumentInformationEventHandler(object sender, DocumentInformationEventArgs e);

    /// <summary>The recent document chosen.</summary>
    public class DocumentInformationEventArgs : EventArgs
    {
        public DocumentInformationEventArgs(RecentDocument document)
        {
            Document = document;
        }

        public RecentDocument Document { get; }
    }
}
