/*
 * Profile kinds as integer codes, plus older names that reuse existing codes. Comparisons and
 * switches therefore match a profile whichever of its names it was written with.
 */
namespace structure.ProfileTypeDefs
{
    public enum ProfileTypes_e
    {
        TYPE_PROFILE_INVALID_VALUE= 0,
        TYPE_PROFILE_T4 = 1,
        TYPE_PROFILE_T8 = 2,
        TYPE_PROFILE_T9 = 3,
        /// <summary>
        /// T10 takes 30, so the T types are not consecutive codes. It still stays below MAX_VALUE
        /// at 31.
        /// </summary>
        TYPE_PROFILE_T10 = 30,
        TYPE_PROFILE_RAILWAY = 4,
        TYPE_PROFILE_PARAMETRIC = 5,
        TYPE_PROFILE_FROMLIBRARY = 6, 
        TYPE_PROFILE_ASYMMETRIC = 7,
        TYPE_PROFILE_LEFTRIGHT = 8,
        TYPE_PROFILE_FREEFORM = 9,
        TYPE_PROFILE_MAX_VALUE = 31,
        // Files of other versions name some values by other names: those stand for the same value.
        InnerTunnel = TYPE_PROFILE_PARAMETRIC,
        /// <summary>
        /// These add no new values. Enum.GetName or ToString on a shared value such as 5 may return
        /// any of its names.
        /// </summary>
        ProfileTypePerimeterParam = TYPE_PROFILE_PARAMETRIC,
        ProfileTypePerimeterParamLeftRight = TYPE_PROFILE_LEFTRIGHT,
        ProfileTypePerimeterParamLeft = TYPE_PROFILE_ASYMMETRIC,
        ciProfileTypeGeneralParametricProfile = TYPE_PROFILE_PARAMETRIC,
        ciProfileTypeCurvedWalls = TYPE_PROFILE_LEFTRIGHT,
        ciProfileTypeFreeForm = TYPE_PROFILE_FREEFORM,
        ciProfileTypeFromLibrary = TYPE_PROFILE_FROMLIBRARY
    }
}
