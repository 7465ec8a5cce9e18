/*
 * Arc construction methods a user can choose when inputting an arc.
 */
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Interaction.Geometry
{
	/// <summary>
	/// Supported arc input methods.
	/// </summary>
	public enum ArcMethod
	{
		/// <summary>
		/// None is zero, which is the default value of an unset ArcMethod field.
		/// </summary>
		None = 0,
		From3Points,
		StartCenterEnd,
		StartCenterAngle,
		StartCenterChordLength,
		StartEndAngle,
		StartEndTangentDirectionFromStart,
		StartEndRadius,
		CenterStartEnd,
		CenterStartAngle,
		CenterStartChordLength
	}
}
