namespace structure
{
	/// <summary>
	/// What a rock support validation found wrong with an element.
	/// </summary>
	public enum ErrorCodeType
	{
		ChainageOutOfRangeError,
		DCMWarningChainageOutOfDCMRange,
		ErrorMinValue,
		ErrorMaxValue,
		ErrorUndefinedValue,
		ErrorOverlap,
		ErrorIdentical,
		ErrorSectorBoundaryReversed,
		ErrorProcessCodeRedefinition,
		ErrorProcessDataDuplication,
		ErrorAreaIsZero,
		ErrorFromChainageIsGreaterThanToChainage,
		ErrorStartDateTimeIsGreaterThanEndDateTime,
		ErrorDepthIsOutOfRange
	}
}
