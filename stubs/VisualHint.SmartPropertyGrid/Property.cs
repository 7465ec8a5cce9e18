// Stand-in for VisualHint Smart PropertyGrid: Property (VisualHint.SmartPropertyGrid), written from what our callers use.
using System.ComponentModel;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// One property as the grid shows it.
    /// </summary>
    public class Property
    {
        internal Property(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor;
            DisplayName = descriptor.DisplayName;
            Comment = descriptor.Description;
            Category = descriptor.Category;
        }

        internal PropertyDescriptor Descriptor { get; private set; }

        public string Name { get { return Descriptor.Name; } }

        public string DisplayName { get; set; }

        /// <summary>
        /// The text shown under the grid for the property.
        /// </summary>
        public string Comment { get; set; }

        public string Category { get; set; }
    }
}
