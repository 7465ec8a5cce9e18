// Stands in for DevExpress: lets a handler change (order, filter) the properties a property grid shows as rows.
using System;
using System.ComponentModel;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CustomPropertyDescriptorsEventArgs : EventArgs
    {
        public CustomPropertyDescriptorsEventArgs(object source, PropertyDescriptorCollection properties)
        {
            Source = source;
            Properties = properties;
        }

        public object Source { get; private set; }

        public PropertyDescriptorCollection Properties { get; set; }
    }

    public delegate void CustomPropertyDescriptorsEventHandler(object sender, CustomPropertyDescriptorsEventArgs e);
}
