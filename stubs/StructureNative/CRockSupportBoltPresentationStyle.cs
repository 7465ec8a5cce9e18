// Stand-in for the native tunnel structure library: how a bolt group's marks are placed, with the
// same numbers as structure.RockSupportBoltPresentationStyle.
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public struct CRockSupportBoltPresentationStyle
    {
        public enum Enum
        {
            Corners,
            Distributed
        }
    }
}
