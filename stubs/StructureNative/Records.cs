// Stand-in for the native tunnel structure library: the record object types the wrappers in
// 058_structure hold pointers to. Their values live in a NativeRecord (NativeRecord.New).
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public struct CGeoPoint { private int m_handle; }

    public struct CGeologyMaterial { private int m_handle; }

    public struct CErrorCode { private int m_handle; }

    public struct CBoltTechnicalSpecification { private int m_handle; }

    public struct CQParameter { private int m_handle; }
}
