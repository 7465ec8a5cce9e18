using structure.NicheLocations;

namespace structure
{
    /// <summary>
    /// Explicit values from 0 to 7; UNDEF is the last and highest value.
    /// </summary>
    public enum NicheSortSequence_e
    {
        NICHE_SORTSEQUENCE_DEFAULT= 0
    , 	NICHE_SORTSEQUENCE_CHAINAGE_ASCENDING = 1
    , 	NICHE_SORTSEQUENCE_CHAINAGE_DESCENDING = 2
    , 	NICHE_SORTSEQUENCE_TYPE_ASCENDING = 3
    , 	NICHE_SORTSEQUENCE_TYPE_DESCENDING = 4
    , 	NICHE_SORTSEQUENCE_LOCATION_ASCENDING = 5
    , 	NICHE_SORTSEQUENCE_LOCATION_DESCENDING = 6
    , 	NICHE_SORTSEQUENCE_UNDEF= 7
        // Files of other versions name some values by other names: those stand for the same value.
    ,   eAscending = NICHE_SORTSEQUENCE_CHAINAGE_ASCENDING
    }
}
namespace structure.NicheLocations
{
    /// <summary>
    /// LEFT is 0, so a default-initialised location reads as left, not UNDEF.
    /// </summary>
    public enum NicheLocation_e
    {
        NICHE_LOCATION_LEFT = 0
    , 	NICHE_LOCATION_RIGHT = 1
    , 	NICHE_LOCATION_TOP = 2  
    , 	NICHE_LOCATION_UNDEF = 3
        // Files of other versions name some values by other names: those stand for the same value.
    ,   eUndefined = NICHE_LOCATION_UNDEF
    }
}
