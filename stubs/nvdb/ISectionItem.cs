// Stand-in for the native model engine (nvdb): ISectionItem, written from what our callers use.

namespace Cyvovo.Novapoint.Core.Modeler.Sections
{
    /// <summary>
    /// An item cut by a section: a native object (see <see cref="nvdb.NativeStore"/>) the section render filters
    /// pick by its kind.
    /// </summary>
    public struct ISectionItem
    {
        /// <summary>The kinds of items a section holds.</summary>
        public enum SectionItemType
        {
            LINE_CROSS_SECTION,
            POINT_CROSS_SECTION,
            Symbol,
            Poly
        }

        /// <summary>The handle into the engine's store.</summary>
        public int Handle;

        /// <summary>The kind of the item at <paramref name="item"/>, which the store keeps for it.</summary>
        public static unsafe SectionItemType GetItemType(ISectionItem* item)
        {
            return (SectionItemType)nvdb.NativeStore.Get<object>(item);
        }
    }
}
