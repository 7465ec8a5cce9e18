// Stand-in for the native tunnel structure library: the record object types the wrappers in
// 058_structure hold pointers to. Their values live in a NativeRecord (NativeRecord.New).
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public struct CGeoPoint { private int m_handle; }

    public struct CGeologyMaterial { private int m_handle; }

    public struct CErrorCode { private int m_handle; }

    public struct CBoltTechnicalSpecification { private int m_handle; }

    public struct CQParameter { private int m_handle; }

    public struct CBaseShotCrete { private int m_handle; }

    public struct CBaseSprayedRibs { private int m_handle; }

    public struct CBaseSteelStrap { private int m_handle; }

    public struct CBaseWireMesh { private int m_handle; }

    public struct CBaseCastedConcreteLining { private int m_handle; }

    public struct CBaseInjection { private int m_handle; }
}
