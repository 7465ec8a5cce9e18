using System;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Tells what happened to the items of a toolstrip or toolstrip item: the item added, removed
    /// or put in place of another (null for Clear).
    /// </summary>
    public class UiToolstripItemCollectionChangedArgs : EventArgs
    {
        public UiToolstripItemCollectionChangedArgs(CollectionChangeType changeType, UiToolstripItem item, int index)
        {
            ChangeType = changeType;
            Item = item;
            Index = index;
        }

        public CollectionChangeType ChangeType { get; }

        public UiToolstripItem Item { get; }

        /// <summary>
        /// Position of the item in the collection, or -1 for Clear.
        /// </summary>
        public int Index { get; }
    }
}
