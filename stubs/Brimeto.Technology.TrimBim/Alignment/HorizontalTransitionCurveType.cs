// Stand-in for Brimeto TrimBim: HorizontalTransitionCurveType (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;

namespace Brimeto.Technology.TrimBim.Alignment
{
    public enum HorizontalTransitionCurveType
    {
        AsymTransitionCurve
    }
}
