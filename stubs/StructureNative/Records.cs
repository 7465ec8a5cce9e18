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

    public struct CRockBurst { private int m_handle; }

    public struct CGeologyRegistration { private int m_handle; }

    public struct CDocumentRegistration { private int m_handle; }

    public struct CBackgroundImage { private int m_handle; }

    public struct CLeakageInterval { private int m_handle; }

    public struct CQInterval { private int m_handle; }

    public struct CFace { private int m_handle; }

    public struct CShift { private int m_handle; }

    public struct CDiary { private int m_handle; }

    public struct CDiaryItem { private int m_handle; }

    public struct CRound { private int m_handle; }

    public struct CString { private int m_handle; }

    public struct CStructure { private int m_handle; }

    public struct CBaseStructure { private int m_handle; }

    public struct CNicheTypeCollection { private int m_handle; }

    public struct CCrossConnProfileCollection { private int m_handle; }

    public struct CNicheType { private int m_handle; }

    public struct CCrossConnProfile { private int m_handle; }

    public struct CDataManager { private int m_handle; }

    public struct CRockSupportBoltGroup { private int m_handle; }

    public struct CNovaPointEnviroment { private int m_handle; }

    public struct CStructurePaths { private int m_handle; }

    public struct CProjectFile { private int m_handle; }

    public struct CLeakagePoint { private int m_handle; }

    public struct CLeakageArea { private int m_handle; }

    public struct CStrikeDip { private int m_handle; }

    public struct CScannedData { private int m_handle; }

    public struct CBaseScannedData { private int m_handle; }

    public struct CBaseFileList { private int m_handle; }

    public struct CBaseFileScriptPair { private int m_handle; }

    public struct CAreaCalculationResult { private int m_handle; }

    public struct CGeologyZone { private int m_handle; }

    public struct CGeologyRockBoundary { private int m_handle; }

    public struct CWaterFrostInterval { private int m_handle; }

    public struct CAssociatedFileCollection { private int m_handle; }

    public struct CBaseCurbStone { private int m_handle; }

    /// <summary>A pavement: its curb stone, the road surface it connects to and how it is inclined.</summary>
    public struct CBasePavement
    {
        private int m_handle;

        public enum RotationTypes
        {
            BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_FIXVALUE = 1,
            BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_FIXVALUE_TUNNELROTATION = 2,
            BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_ROADSURFACEPOINTS = 3
        }
    }

    /// <summary>Any structure element (a pavement, a profile...) as the element functions take it.</summary>
    public struct CStructureElement { private int m_handle; }

    /// <summary>A structure element as the element wrappers' base (CBaseStructureElementWrapper) holds it.</summary>
    public struct IStructureElement { private int m_handle; }

    public struct CCurbStoneLibrary { private int m_handle; }

    public struct CProfileLibrary { private int m_handle; }

    public struct CBaseBolt { private int m_handle; }

    public struct CBaseSectPoint { private int m_handle; }

    /// <summary>A road model's cross-section at a chainage: its road surface and road base points.</summary>
    public struct CBaseRoadProfile { private int m_handle; }

    public struct CBasePolyLine { private int m_handle; }

    /// <summary>
    /// The native stream a library's XML attributes are written to.
    /// </summary>
    public struct SwitchingStream { private int m_handle; }

    public struct CBaseBoltGroup { private int m_handle; }

    public struct CBaseFreeSpace { private int m_handle; }

    public struct CBaseDesignedBase { private int m_handle; }

    public struct CNicheGroup { private int m_handle; }

    public struct CNiche { private int m_handle; }

    public struct CCrossConnectionGroup { private int m_handle; }

    public struct CBaseCrossConnection { private int m_handle; }

    /// <summary>The orders a cross connection group hands its connections out in.</summary>
    public enum CrossConnectionSortSequence_e
    {
        CROSSCONNECTION_SORTSEQUENCE_DEFAULT = 0,
        CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_ASCENDING = 1,
        CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_DESCENDING = 2
    }
}
