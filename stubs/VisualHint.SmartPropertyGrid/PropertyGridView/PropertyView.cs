// Stand-in for VisualHint Smart PropertyGrid: PropertyView (VisualHint.SmartPropertyGrid.PropertyGridView), written from what our callers use.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VisualHint.SmartPropertyGrid.PropertyGridView
{
    /// <summary>
    /// Presents the selected object to the Windows Forms grid with the grid's properties, under the
    /// names, comments and categories they were given.
    /// </summary>
    internal class PropertyView : CustomTypeDescriptor
    {
        private readonly object m_Target;
        private readonly PropertyDescriptorCollection m_Properties;

        public PropertyView(object target, List<Property> properties)
            : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target))
        {
            m_Target = target;
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            foreach (Property property in properties)
                descriptors.Add(new PropertyViewDescriptor(property));
            m_Properties = new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return m_Properties;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return m_Properties;
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return m_Target;
        }
    }
}
