// Stand-in for VisualHint Smart PropertyGrid: PropertyCreatedEventArgs (VisualHint.SmartPropertyGrid), written from what our callers use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid.PropertyGridView;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// Tells that the grid took in a property.
    /// </summary>
    public class PropertyCreatedEventArgs : EventArgs
    {
        public PropertyCreatedEventArgs(PropertyEnumerator propertyEnum)
        {
            PropertyEnum = propertyEnum;
        }

        public PropertyEnumerator PropertyEnum { get; private set; }
    }
}
