/*
 * Receives selection changes, reports a selection lock, and loads selected IObjectBase items with
 * an append flag.
 */
using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public interface ISelectionChangeListener
    {
        bool CurrentSelectionChanged(object sender, SelectionChangedEventArgs e);

        bool IsLockSelection { get; }

        void LoadFrom(IEnumerable<IObjectBase> selectedItems, bool append);
    }
}
