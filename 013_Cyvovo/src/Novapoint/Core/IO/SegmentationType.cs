namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Segmentation type
	/// </summary>
	public enum SegmentationType
	{
		/// <summary>
		/// Undefined, no type
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// Intervall, i.e. step
		/// </summary>
		Interval = 1,
		/// <summary>
		/// User defined migth be station or PK position
		/// </summary>
		UserDefined = 2,

		// Files of other versions name some values by other names: those stand for the same value.
		UseAll = Undefined,
		FullLength = Undefined,
		UseSegment = Interval,
		UseSegmentationStep = Interval,
		Step = Interval,
		Manual = Interval,
		UseUserSegment = UserDefined,
		UserDefinedSegments = UserDefined,
		Quantity = UserDefined
	}
}
