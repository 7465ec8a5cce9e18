/*
 * Type converter that shows an object as an expandable entry whose text is its ToString result. It
 * refuses conversion from any type and refuses to create new instances.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
public class SubItemConverter : ExpandableObjectConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return false;
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(string))
            return true;
        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == null)
            throw new ArgumentNullException(nameof(destinationType));
        // Any non-null destination type gets the ToString text, not only string.
        return value.ToString();
    }

    public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
    {
        // Returning false keeps the designer from rebuilding the object through CreateInstance
        // when one of its sub-properties changes.
        return false;
    }
}

}
