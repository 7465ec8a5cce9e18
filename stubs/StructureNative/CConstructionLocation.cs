// Stand-in for the native tunnel structure library: where rock support was put in, with the same
// numbers as structure.ConstructionLocation and the CONSTRUCTION_LOCATION code list.
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public struct CConstructionLocation
    {
        public enum Enum
        {
            Unknown,
            Face,
            InsideTunnel
        }
    }
}
