// Stand-in for the native tunnel structure library: the native enumerations the wrappers in
// 058_structure cast their own to by number (same members, same order).
namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    /// <summary>
    /// Which way the faces of a tube are blasted along the reference line.
    /// </summary>
    public enum BlastDirection
    {
        ASCENDING,
        DESCENDING
    }

    /// <summary>
    /// The kinds of geology registration.
    /// </summary>
    public enum GeologyEntity
    {
        eGeoEntityUndef,
        eGeoEntityCrack,
        eGeoEntityCrackSet,
        eGeoEntityFoliation,
        eGeoEntityGougeFault,
        eGeoEntityQValue,
        eGeoEntityRockBoundary,
        eGeoEntityRockBurstInterval,
        eGeoEntityRockTypeArea,
        eGeoEntityRockTypeInterval,
        eGeoEntityText,
        eGeoEntityWeaknessZoneGT,
        eGeoEntityWeaknessZoneLT
    }

    /// <summary>
    /// What the program works on (the application modes of the Structure wrapper, same numbers):
    /// a task of a model task type, or a file import.
    /// </summary>
    public enum DCM_TaskCategories
    {
        AUTO = 0,
        FILE_IMPORT = 4,
        BLASTS_IMPORT = 5,
        SCANNEDDATA_IMPORT = 6,
        VERSION_UPGRADE = 7,
        DESIGN_TUNNEL = 24,
        AUTOTYPESCANNERDATA = 35,
        GEOLOGIC_REGISTRATION = 36,
        SHIFTLOG_REGISTRATION = 37
    }
}
