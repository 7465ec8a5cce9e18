// Stand-in for Brimeto TrimBim: ProductHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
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
    public class ProductHandle : ModelHandle
    {
        internal ProductHandle(uint index)
            : base(index)
        {
        }
    }
}
