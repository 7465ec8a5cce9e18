// Stand-in for the native model engine (nvdb): FunctionType, written from what our callers use.

namespace nvdb
{
    /// <summary>The function of a field of a quantity report.</summary>
    public enum FunctionType
    {
        FUNCTIONTYPE_NULL,
        SYSTEM_INTERNAL,
        START_NAME,
        END_NAME,
        START_HP,
        END_HP,
        ROAD_NAME,
        LANE,
        SIDEPOS,
        POINT_ELEMENT,
        SEGMENTATION,
        NUMB,
        MIN,
        MAX,
        MID,
        ESTIMATE_VALUE,
    }
}
