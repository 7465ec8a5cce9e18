/*
 * Repeats the undo, clipboard, delete, select-all and find members of the smaller interfaces
 * without inheriting them, so an implementer is not thereby an IUndoSupport or any of the others.
 */
namespace Cyvovo.Core.UI
{
    public interface IEditSupport
    {
        void Undo();

        bool CanUndo();

        void Redo();

        bool CanRedo();

        void Cut();

        bool CanCut();

        void Copy();

        bool CanCopy();

        void Paste();

        bool CanPaste();

        void Delete();

        bool CanDelete();

        void SelectAll();

        bool CanSelectAll();

        void ShowFindDialog();
        
        bool CanShowFindDialog();
    }
}
