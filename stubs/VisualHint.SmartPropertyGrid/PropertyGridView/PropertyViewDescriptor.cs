// Stand-in for VisualHint Smart PropertyGrid: PropertyViewDescriptor (VisualHint.SmartPropertyGrid.PropertyGridView), written from what our callers use.
using System;
using System.ComponentModel;

namespace VisualHint.SmartPropertyGrid.PropertyGridView
{
    /// <summary>
    /// One property of the selected object, shown under the name, comment and category of its
    /// <see cref="Property"/>; reads and writes go to the object.
    /// </summary>
    internal class PropertyViewDescriptor : PropertyDescriptor
    {
        private readonly Property m_Property;

        public PropertyViewDescriptor(Property property)
            : base(property.Descriptor)
        {
            m_Property = property;
        }

        private PropertyDescriptor Inner { get { return m_Property.Descriptor; } }

        public override string DisplayName { get { return m_Property.DisplayName; } }

        public override string Description { get { return m_Property.Comment; } }

        public override string Category { get { return m_Property.Category; } }

        public override Type ComponentType { get { return Inner.ComponentType; } }

        public override bool IsReadOnly { get { return Inner.IsReadOnly; } }

        public override Type PropertyType { get { return Inner.PropertyType; } }

        public override TypeConverter Converter { get { return Inner.Converter; } }

        public override object GetEditor(Type editorBaseType)
        {
            return Inner.GetEditor(editorBaseType);
        }

        public override bool CanResetValue(object component)
        {
            return Inner.CanResetValue(Owner(component));
        }

        public override object GetValue(object component)
        {
            return Inner.GetValue(Owner(component));
        }

        public override void ResetValue(object component)
        {
            Inner.ResetValue(Owner(component));
        }

        public override void SetValue(object component, object value)
        {
            Inner.SetValue(Owner(component), value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return Inner.ShouldSerializeValue(Owner(component));
        }

        private static object Owner(object component)
        {
            ICustomTypeDescriptor view = component as ICustomTypeDescriptor;
            return view is PropertyView ? view.GetPropertyOwner(null) : component;
        }
    }
}
