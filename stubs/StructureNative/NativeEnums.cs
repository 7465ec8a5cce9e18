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
    /// The kinds of task the program works on (the application modes of the Structure wrapper,
    /// same numbers).
    /// </summary>
    public enum DCM_TaskCategories
    {
        AUTO,
        DESIGN_TUNNEL,
        GEOLOGIC_REGISTRATION,
        AUTOTYPESCANNERDATA,
        SHIFTLOG_REGISTRATION,
        FILE_IMPORT,
        BLASTS_IMPORT,
        SCANNEDDATA_IMPORT,
        VERSION_UPGRADE
    }
}
