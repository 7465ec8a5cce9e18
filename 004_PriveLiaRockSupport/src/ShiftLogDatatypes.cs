/*
 * Defines numeric ordering keys for shift log properties and property categories, plus a progress
 * callback signature. PropertySortOrder splits its values into bands: general properties counting
 * up from 0, process-code properties from 100, additional data from 200, and a final marker at
 * 9999. CategorySortOrder numbers its categories consecutively from 0.
 */
namespace PriveLia.RockSupport
{
    /// <summary>
    /// Members without an explicit value take the previous value plus one, so eSurveyData is 0,
    /// eSupportType is 1, and eImageOffset ends this band at 32.
    /// </summary>
    public enum PropertySortOrder
    {
        eSurveyData = 0,
        eSupportType,
        eDocumentType,
        eBackgroundImageType,
        eLeakageType,
        eDateTime,
        eEndDateTime,
        eSurveyor,
        eComment,
        eFromChainage,
        eToChainage,
        eLeftBoundary,
        eRightBoundary,
        eSteelStrapFromChainage,
        eSteelStrapLeftBoundary,
        eSteelStrapToChainage,
        eSteelStrapRightBoundary,
        eBlastNumber,
        eNumberOfRibs,
        eConcreteThickness,
        eLengthOfSteelStraps,
        RockSupportBoltPresentation,
        eTextPosition,
        eNumberOfDocuments,
        eDocumentList,
        eNewDocument,
        eNumberOfBars1,
        eNumberOfBars2,
        eRibWidth,
        eRibThickness,
        eExtraCosts,
		/// <summary>
		/// Adding a member in the middle of a band renumbers every later member in that band. The
		/// explicit 100 and 200 keep the other bands' values fixed.
		/// </summary>
		eImageWidth,
		eImageOffset,

        //Process code specifik 100-199
        eProcessCodeData = 100,
        /// <summary>
        /// Counting on from 100, eWireMeshArea is 101 and eInjectionType is 125, so this band stays
        /// below the explicit 200.
        /// </summary>
        eWireMeshArea,
        eProcessCodeInjectionWork,
        eProcessCodeInjection,
        eProcessCode,
        eConstructionPhase,
        eProcessCodeReinforcement,
        eSprayedRibsReinforcement,
        eProcessCodeBolts,
        eBoltType,
        eSteelStrapBoltType,
        eBoltLength,
        eSteelStrapBoltLength,
        eNumberOfSteelStraps,
        eSteelStrapType,
        eSteelStrapCorrosionProtectionType,
        eNumberOfBolts,
		eSteelStrapCorrosionProtectionBolt,
        eProcessCodeConcrete,
        eQuantityM3,
        eDiameter,
        eConcreteGrade,
        eDurabilityClass,
        eEnergyAbsorbationClass,
        eDrillingDirection,
        eInjectionType,

        //Additional Data data specifik 200-999
        eAdditionalData = 200,
        /// <summary>
        /// Counting on from 200, eAngle is 201 and eBackgroundImageFile is 264.
        /// </summary>
        eAngle,
        eCenterDistanceCircumference,
        eCorrosionProtectionType,
        eBoltPlateType,
        eAdditiveCompoundType,
        eAdditiveCompoundQuantity,
        eFiberEnabled,
        eFiberType,
        eFiberQuantity,
        eOrderedThickness,
        eRoughnessFactor,
        eLostAdhesitivity,
        eExposureClass,
        eAdditionalConcreteGrade,
        eAdditionalDurabiltyClass,
        eSupervisonClass,
        eWaterproofMembrane,
        eWaterproofMembraneThickness,
        eDrainageClothType,
        eReinforcementSteelQuality,
        eReinforcementDiameter,
        RockFaceRebarCove,
        eRockSupportMaterialType,
        eWireMeshCorrosionProtectionType,
        eWireDiameter,
        eMeshWidth,
        eQuantityOfDryMass,
        ePlannedPressure,
        ePlannedWaterCement,
        eNumberOfDrillHoles,
        eDrillHoleDepth,
        eDrillHoleDiameter,
        eDrillHoleAngle,
        eZoneType,
        eRelativeTo,
        eStrike,
        eDip,
        eFrequency,
        eZoneWidth,
        eRockBurstType,
		eMaterialType,
		eMaterialPaintColor,
		eMaterialWeaknessZone,
		eMaterialColor,
		eMaterialWeatheringDegree,
		eMaterialStructure,
		eMaterialTexture,
		eMaterialCompressionStrength,
		eMaterialGrainSize,
		eTextRotation,
		eQValue,
		eQRQD,
		eQJn,
		eQJr,
		eQJa,
		eQJw,
		eQSRF,
		eStrikeDip,
		eRockBurst,
		eLeakageDescription,
		eLeakageValue,
		eWaterFrostType,
		eWaterFrostPaintColor,
		eBackgroundImageFile,

		/// <summary>
		/// 9999 sits above every other member, so it sorts last.
		/// </summary>
		eVeryVeryLast = 9999
    }

    /// <summary>
    /// Values run 0 through 9, with eGeneric at 0 and eQParameter at 9.
    /// </summary>
    public enum CategorySortOrder
	{
		eGeneric = 0,
		eGeometry,
		eSurvey,
		eLeakage,
		eWaterFrost,
		eProcesscode,
		eAdditional,
		eZone,
		eGeologyMaterial,
		eQParameter
	}

	/// <summary>
	/// Receives a current part number and a total count, and returns an int.
	/// </summary>
	public delegate int ProgressDelegate(int iPart, int iTotal);
}
