// Stand-in for Brimeto TrimBim: PropertiesBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;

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
