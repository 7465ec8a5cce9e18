// Stand-in for Brimeto TrimBim: SurfaceMaterialHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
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
    public class SurfaceMaterialHandle : ModelHandle
    {
        internal SurfaceMaterialHandle(uint index)
            : base(index)
        {
        }
    }
}
