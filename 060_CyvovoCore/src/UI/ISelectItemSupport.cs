/*
 * Declares selecting a given item, typed as object, paired with a bool query on that same item.
 */
namespace Cyvovo.Core.UI
{
    public interface ISelectItemSupport
    {
        void SelectItem(object item);
        bool CanSelectItem(object item);
    }
}
