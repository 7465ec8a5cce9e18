/*
 * Declares showing a find dialog, paired with a bool query, CanShowFindDialog.
 */
namespace Cyvovo.Core.UI
{
    public interface IFindSupport
    {
        void ShowFindDialog();
        bool CanShowFindDialog();
    }
}
