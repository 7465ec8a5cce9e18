using Cyvovo.Core.Math;

namespace Cyvovo.Core.Interaction.Geometry
{
	/// <summary>
	/// The circle a circle interaction gives back.
	/// </summary>
	public class CircleResult : InteractionResult
	{
		public CircleResult(Circle2D circle)
		{
			Circle = circle;
		}

		/// <summary>
		/// The drawn circle.
		/// </summary>
		public Circle2D Circle { get; }
	}
}
