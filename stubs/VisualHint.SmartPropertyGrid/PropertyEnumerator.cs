// Stand-in for VisualHint Smart PropertyGrid: PropertyEnumerator (VisualHint.SmartPropertyGrid), written from what our callers use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid.PropertyGridView;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// Points at one property of the grid.
    /// </summary>
    public class PropertyEnumerator
    {
        internal PropertyEnumerator(Property property)
        {
            Property = property;
        }

        public Property Property { get; private set; }
    }
}
