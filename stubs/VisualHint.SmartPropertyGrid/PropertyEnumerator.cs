// Stand-in for VisualHint Smart PropertyGrid: PropertyEnumerator (VisualHint.SmartPropertyGrid), written from what our callers use.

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
