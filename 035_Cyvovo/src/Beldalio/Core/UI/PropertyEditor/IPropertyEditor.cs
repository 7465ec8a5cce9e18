/*
 * Contract for a property editor that shows a QuadriFeatureSet in a PropertyEditorView. It reacts
 * to selection changes and active tool changes, and reloads for a given ReloadReason. It also
 * reports whether it holds a selection lock and whether it selected or modified objects itself.
 */
using DevExpress.XtraBars.Docking;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor
{
    public interface IPropertyEditor
    {
        PropertyEditorView View { get; }

        void Activated();

        void Deactivated();

        bool IsLockSelection { get; }

        bool ObjIsSelectedByThisControl { get; }

        bool ObjModifiedByThisEditor { get; }

        bool CurrentSelectionChanged(object sender, SelectionChangedEventArgs e);

        void Reload(ReloadReason resion);

        void ActiveToolChanged();

        string Title { get; }

        void UpdateUI();

        void ShowPanelPopupMenu(PopupMenuShowingEventArgs e);

        QuadriFeatureSet Features { get; set; }

        QuadriModel Model { get; }
    }
}
