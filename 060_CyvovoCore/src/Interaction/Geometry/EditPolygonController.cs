using Cyvovo.Core.Math;

namespace Cyvovo.Core.Interaction.Geometry
{
	/// <summary>
	/// Lets the user move, add and remove the corners of an existing polygon in a view: the tool
	/// sets <see cref="Polygon3D"/> before it activates the controller, the view edits it and sends the result.
	/// </summary>
	public class EditPolygonController : InteractionController
	{
		public EditPolygonController(InteractionResultDelegate interactionResultDelegate)
			: base(interactionResultDelegate)
		{
		}

		/// <summary>
		/// The polygon being edited.
		/// </summary>
		public Polygon3D Polygon3D { get; set; }

		/// <summary>
		/// The edited corners as a polygon result.
		/// </summary>
		public override InteractionResult CreateInteractionResult()
		{
			Polygon3D polygon = new Polygon3D();
			if (Polygon3D != null)
				polygon.AddRange(Polygon3D);
			return new PolygonResult(polygon);
		}
	}
}
