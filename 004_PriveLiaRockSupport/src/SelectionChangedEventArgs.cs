/*
 * Event data for a selection change: SelectedObjects starts as an empty list, and Object stays
 * null until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace PriveLia.RockSupport
{
    class SelectionChangedEventArgs : EventArgs
    {
        public List<Support> SelectedObjects;
        public Support Object;
        
        public SelectionChangedEventArgs()
        {
            this.SelectedObjects = new List<Support>();
        }
    }
}
