// Stand-in for Brimeto TrimBim: PropertiesBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Builder
{
    public class PropertiesBuilder
    {
        internal readonly List<PropertySet> Sets = new List<PropertySet>();

        public IPropertySetBuilder CreatePropertySetBuilder(string name)
        {
            return new PropertySetBuilder(this, name);
        }

        /// <summary>
        /// Binds the property set to the entities.
        /// </summary>
        public void Bind(PropertySetHandle propertySet, IEnumerable<EntityHandle> entities)
        {
            Sets[(int)propertySet.Index].Entities.AddRange(entities);
        }
    }
}
