/*
 * Declares undo and redo, each paired with a bool query of the same name prefixed with Can.
 */
namespace Cyvovo.Core.UI
{
    public interface IUndoSupport
    {
        void Undo();
        bool CanUndo();
        void Redo();
        bool CanRedo();
    }
}
