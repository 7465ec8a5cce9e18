// Stand-in for Brimeto TrimBim: PropertySetBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Brimeto.Technology.TrimBim.Builder
{
    internal class PropertySetBuilder : IPropertySetBuilder
    {
        private readonly PropertiesBuilder m_Owner;
        private readonly PropertySet m_Set;

        public PropertySetBuilder(PropertiesBuilder owner, string name)
        {
            m_Owner = owner;
            m_Set = new PropertySet { Name = name };
        }

        private void Add(string name, string type, string value)
        {
            m_Set.Values.Add(new KeyValuePair<string, string>(name, type + ":" + value));
        }

        public void AddStringValue(string name, string value) { Add(name, "string", value); }

        public void AddIntValue(string name, int value) { Add(name, "int", value.ToString(CultureInfo.InvariantCulture)); }

        public void AddDoubleValue(string name, double value) { Add(name, "double", value.ToString("R", CultureInfo.InvariantCulture)); }

        public void AddDateTimeValue(string name, DateTime value) { Add(name, "datetime", value.ToString("o", CultureInfo.InvariantCulture)); }

        public void AddBooleanValue(string name, bool value) { Add(name, "bool", value ? "true" : "false"); }

        public PropertySetHandle Build()
        {
            m_Owner.Sets.Add(m_Set);
            return new PropertySetHandle((uint)(m_Owner.Sets.Count - 1));
        }
    }
}
