/*
 * Two bolt drawing styles. The upper-case name stands for Corners, value 0.
 */
namespace structure
{
    public enum RockSupportBoltPresentationStyle
    {
        Corners,
        Distributed,
        ROCKSUPPORTBOLTPRESENTATIONSTYLE_ORIGINAL = Corners
    }
}
