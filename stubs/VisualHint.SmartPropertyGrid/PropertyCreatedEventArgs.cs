// Stand-in for VisualHint Smart PropertyGrid: PropertyCreatedEventArgs (VisualHint.SmartPropertyGrid), written from what our callers use.
using System;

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
