using System;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The id of a UI item as a key: ordered and compared by its text, ignoring case.
    /// </summary>
    public sealed class ItemID : IComparable<ItemID>, IComparable
    {
        public ItemID(string id)
        {
            ID = id ?? string.Empty;
        }

        public string ID { get; }

        public int CompareTo(ItemID other)
        {
            return other == null ? 1 : string.Compare(ID, other.ID, StringComparison.OrdinalIgnoreCase);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as ItemID);
        }

        public override bool Equals(object obj)
        {
            return CompareTo(obj as ItemID) == 0;
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(ID);
        }

        public override string ToString()
        {
            return ID;
        }
    }
}
