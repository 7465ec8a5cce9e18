/*
 * Declares select-all, paired with a bool query, CanSelectAll.
 */
namespace Cyvovo.Core.UI
{
    public interface ISelectAllSupport
    {
        void SelectAll();
        bool CanSelectAll();
    }
}
