// Stand-in for Brimeto TrimBim: HorizontalTransitionCurveType (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Alignment
{
    public enum HorizontalTransitionCurveType
    {
        AsymTransitionCurve
    }
}
