using System;
using Cyvovo.Core.Actions;
namespace Cyvovo.Core.Application
{
    /// <summary>
    /// Document meta data information.
    /// </summary>
    public interface IDocumentInformation
    {
        /// <summary>
        /// Path to the document instance.
        /// </summary>
        string Path
        {
            // Used as the key passed to IRecentDocuments.Load.
            get;
        }

        /// <summary>
        /// Title of the document instance.
        /// </summary>
        string Title
        {
            get;
        }

        /// <summary>
        /// Date/time of the last document instance access
        /// </summary>
        DateTime LastAccess
        {
            get;
        }

        /// <summary>
        /// Thumbnail of the document instance
        /// </summary>
        IconHandler Thumbnail
        {
            // May be used for recent document lists; whether it can be null is left to the
            // implementation.
            get;
        }
    }
}
