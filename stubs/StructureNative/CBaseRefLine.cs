// Stand-in for the native tunnel structure library: a reference line of the tunnel, with its number,
// chainage range and the elements placed along it, kept by kind in the order they were added.
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public struct CBaseRefLine
    {
        private int m_handle;
    }
}
