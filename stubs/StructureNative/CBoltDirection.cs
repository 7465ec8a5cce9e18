// Stand-in for the native tunnel structure library: the direction bolts are drilled in, with the
// same numbers as structure.BoltDirection.
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public struct CBoltDirection
    {
        public enum Enum
        {
            BOLTDIRECTION_UNKNOWN,
            BOLTDIRECTION_VERTICAL,
            BOLTDIRECTION_HORIZONTAL,
            BOLTDIRECTION_LONGITUDINAL,
            BOLTDIRECTION_ROTATION_PLANE,
            BOLTDIRECTION_CIRCUMFERENCE,
            BOLTDIRECTION_POINT
        }
    }
}
