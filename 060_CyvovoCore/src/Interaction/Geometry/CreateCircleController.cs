using Cyvovo.Core.Math;

namespace Cyvovo.Core.Interaction.Geometry
{
	/// <summary>
	/// Lets the user draw a circle in a view: the view sets <see cref="Circle"/> from the picked centre
	/// and radius and sends the result.
	/// </summary>
	public class CreateCircleController : InteractionController
	{
		public CreateCircleController(InteractionResultDelegate interactionResultDelegate)
			: base(interactionResultDelegate)
		{
		}

		/// <summary>
		/// The circle drawn so far.
		/// </summary>
		public Circle2D Circle { get; set; }

		/// <summary>
		/// The drawn circle as a circle result.
		/// </summary>
		public override InteractionResult CreateInteractionResult()
		{
			return new CircleResult(Circle);
		}
	}
}
