/*
 * Contract for a segment editor bound to a SegmentEditorView. It exposes its net elements and
 * features, and is told of activation and tool changes. It can be reset and reloaded, commits
 * in-progress cell editing, handles hot keys and offers selection commands.
 */
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public interface IEditor
    {
        SegmentEditorView View { get; set; }

        void EditorActivated();

        void EditorDeactivated();

        QuadriNetElementSet NetElements { get; }

        QuadriFeatureSet Features { get; }

        void Reset();

        /// <summary>
        /// checkForRemoved defaults to false, so a plain Reload() skips that check.
        /// </summary>
        void Reload(bool checkForRemoved = false);

        bool ObjModifiedByThisEditor { get; }

        string Title { get; }

        void UIUpdate();

        bool ProcessHotKey(Message key);

        void CommitEdit();

        int AttributeHeaderRowIndex { get; }

        Control EditingControl { get; }

        bool IsInEditing { get; }

        void ActiveToolChanged();

        bool ToggleLockSelection();

        bool CorrectSelectedObject();

        bool SelectColumnOfCurrentCell();
    }
}
