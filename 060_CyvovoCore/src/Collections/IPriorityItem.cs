using System;
namespace Cyvovo.Core.Collections
{
    /// <summary>
    /// Describes an item that implements the 'MergePriority' concept.
    /// </summary>
    public interface IPriorityItem
    {
        /// <summary>
        /// Gets or sets the merge priority for the item.
        /// </summary>
        /// <remarks>Used as the default partial id for the item.
        /// E.g. a default name will be generated based on the order of the items in the collection sorted by MergePriority.
        /// </remarks>
        int MergePriority { get; set; }

        /// <summary>
        /// Raised when the MergePriority has been changed.
        /// </summary>
        event EventHandler MergePriorityChanged;
    }
}
