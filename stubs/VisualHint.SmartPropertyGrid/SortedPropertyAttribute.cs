// Stand-in for VisualHint Smart PropertyGrid: SortedPropertyAttribute (VisualHint.SmartPropertyGrid), written from what our callers use.
using System;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// Gives a property its place in the grid: lower values come first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SortedPropertyAttribute : Attribute
    {
        public SortedPropertyAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }
}
