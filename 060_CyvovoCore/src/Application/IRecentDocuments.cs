using System;
using System.Collections.Generic;
namespace Cyvovo.Core.Application
{
    /// <summary>
    /// Interface of a class that maintains a recent (document) list.
    /// </summary>
    public interface IRecentDocuments : IEnumerable<IDocumentInformation>
    {
        /// <summary>
        /// Returns whether the specified document can be loaded.
        /// </summary>
        /// <param name="path">Path to the document.</param>
        /// <returns>True if the specified document can be loaded, otherwise false.</returns>
        bool CanLoad(string path);

        /// <summary>
        /// Load the specified document.
        /// </summary>
        /// <param name="path">Path to the document to load.</param>
        /// <exception cref="ArgumentNullException">Thrown if path parameter is null.</exception>
        /// <exception cref="LoadException">Thrown if things go wrong while loading.</exception>
        void Load(string path);

        /// <summary>
        /// Event raised when the list content has changed.
        /// </summary>
        event EventHandler Changed;
    }
}
