namespace structure
{
	/// <summary>
	/// The kinds of geology registration (numbered as the native GeologyEntity), followed by the
	/// further kinds of entry the geology plan drawing shows and filters.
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
		eGeoEntityWeaknessZoneLT,
		eAdvance,
		eDownVeinRand,
		eGeologyCicle,
		eLengthToBottomOfExcavation,
		eLiningCrossSection,
		eLiningPlan,
		eNotation,
		ePoint,
		eQInterval,
		eRoundLength,
		eTextTag,
		eVerticalDistanceToRadarSurvey,
		eZone,
		// The zone kinds whose width the geology zone's property checks against their own bounds.
		GEOLOGY_CURVATURE,
		GEOLOGY_ECCENTRIC,
		GEOLOGY_DEPOSIT,
		GEOLOGY_TRACK_EXPANSION,
		// Geology as a whole, the item type the plan drawing selects before the user picks one.
		GEO_GEOLOGY,
		// The weakness zones under the names the geology registration's properties use.
		eGeoEntityWeaknessZoneGT1 = eGeoEntityWeaknessZoneGT,
		eGeoEntityWeaknessZoneLT1 = eGeoEntityWeaknessZoneLT,
		// The kinds under the names the geology editor's tree and canvas use (none requested is 0).
		GEO_NOGEO = eGeoEntityUndef,
		ge_Crack = eGeoEntityCrack,
		ge_CrackSet = eGeoEntityCrackSet,
		ge_Foliation = eGeoEntityFoliation,
		ge_GougeFault = eGeoEntityGougeFault,
		ge_QValue = eGeoEntityQValue,
		ge_RockBurstInterval = eGeoEntityRockBurstInterval,
		ge_RockTypeArea = eGeoEntityRockTypeArea,
		ge_RockTypeInterval = eGeoEntityRockTypeInterval,
		ge_Text = eGeoEntityText,
		ge_WeaknessZoneGT1 = eGeoEntityWeaknessZoneGT,
		ge_WeaknessZoneLT1 = eGeoEntityWeaknessZoneLT
	}
}
