using Cyvovo.Core.Math;

namespace Cyvovo.Core.Interaction.Geometry
{
	/// <summary>
	/// Lets the user draw a new polygon in a view: the view adds each picked corner to
	/// <see cref="Polygon3D"/> and sends the result when the polygon is closed.
	/// </summary>
	public class CreatePolygonController : InteractionController
	{
		public CreatePolygonController(InteractionResultDelegate interactionResultDelegate)
			: base(interactionResultDelegate)
		{
		}

		/// <summary>
		/// The corners picked so far.
		/// </summary>
		public Polygon3D Polygon3D { get; set; } = new Polygon3D();

		/// <summary>
		/// The picked corners as a polygon result.
		/// </summary>
		public override InteractionResult CreateInteractionResult()
		{
			Polygon3D polygon = new Polygon3D();
			polygon.AddRange(Polygon3D);
			return new PolygonResult(polygon);
		}
	}
}
