/*
 * Enumerations used across the design code. OutputVolumeType and DesignedOrExisting give their
 * members fixed numbers, so int casts yield those exact values.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Extensions.Design.Misc
{
    public enum DisplayBy
    {
        FeatureType,
        Attribute
    }

    public enum OutputVolumeType
    {
        Fill = 121001,
        Cut = 121002,
        CorridorStructureLayer = 121004,
    }        

    public enum SourceSurfaceSide
    {
        Top,
        Bottom
    }

    public enum DesignedOrExisting
    {
        Designed = 119115,
        Existing = 119116
    }    
}
