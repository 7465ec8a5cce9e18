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
		UserDefined = 2
	}
}
