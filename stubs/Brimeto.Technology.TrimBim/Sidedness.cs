// Stand-in for Brimeto TrimBim: Sidedness (Brimeto.Technology.TrimBim), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Which sides of a surface are drawn.
    /// </summary>
    public enum Sidedness
    {
        Single,
        OneSided,
        DoubleSided,
        SOLID
    }
}
