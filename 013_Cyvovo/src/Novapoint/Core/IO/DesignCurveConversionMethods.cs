namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Method for converting design curves
	/// </summary>
	public enum DesignCurveConversionMethods
	{
		/// <summary>
		/// Undefined, no method
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// Automatic
		/// </summary>
		Automatic = 1,
		/// <summary>
		/// Distance
		/// </summary>
		Distance = 2
	}
}
