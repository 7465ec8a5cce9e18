// Stand-in for Brimeto TrimBim: IPropertySetBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System;

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// Collects the named values of one property set.
    /// </summary>
    public interface IPropertySetBuilder
    {
        void AddStringValue(string name, string value);

        void AddIntValue(string name, int value);

        void AddDoubleValue(string name, double value);

        void AddDateTimeValue(string name, DateTime value);

        void AddBooleanValue(string name, bool value);

        /// <summary>
        /// Adds the property set to the model.
        /// </summary>
        PropertySetHandle Build();
    }
}
