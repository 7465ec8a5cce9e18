using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Selection
{
    /// <summary>
    /// Carries the selection as it is after a change.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="SelectionChangedEventArgs"/> class.</summary>
        /// <param name="selection">The selection after the change.</param>
        public SelectionChangedEventArgs(ReadOnlySelectionSet selection)
        {
            Selection = selection;
        }

        /// <summary>Gets the selection after the change.</summary>
        public ReadOnlySelectionSet Selection { get; private set; }

        /// <summary>Gets the number of selected objects.</summary>
        public int SelectableObjectCount
        {
            get { return Selection == null ? 0 : Selection.Count; }
        }
    }
}
