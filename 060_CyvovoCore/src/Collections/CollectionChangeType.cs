namespace Cyvovo.Core.Collections
{
    /// <summary>
    /// Specifies what happened to a collection.
    /// </summary>
    public enum CollectionChangeType
    {
        /// <summary>
        /// An item has been added to the collection.
        /// </summary>
        Add,
        /// <summary>
        /// An item has been removed from the collection.
        /// </summary>
        Remove,
        /// <summary>
        /// A collection item has been replaced by another collection item.
        /// </summary>
        Replace,
        /// <summary>
        /// The collection has been cleared and all items have been removed.
        /// </summary>
        Clear,

        /// <summary>
        /// Unspecified change happened to the collection.
        /// </summary>
        Undefined,

        // Files of other versions name some values by other names: those stand for the same value.
        Added = Add,
        Removed = Remove,
        Replaced = Replace,
        CollectionClearing = Clear,
    }
}
