using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// A link in a render handler's drawing chain: render filters and render handlers both take the
	/// object being rendered and the draw visitors that walk its geometry.
	/// </summary>
	public interface IDrawPrimitive
	{
		/// <summary>
		/// Prepare rendering of an object; false when it is not to be drawn
		/// </summary>
		bool BeginRenderObject( IObjectItem objectItem, RenderArgs args, TraversalType traversalType );

		/// <summary>
		/// Cleanup after rendering an object
		/// </summary>
		void EndRenderObject( IObjectItem objectItem, TraversalType traversalType );

		/// <summary>
		/// Prepare drawing traversal on the visitor identified by visitorId; false when it is not to be used
		/// </summary>
		bool BeginDrawVisitor( string visitorId );

		/// <summary>
		/// Finish drawing traversal on the visitor identified by visitorId
		/// </summary>
		void EndDrawVisitor( string visitorId );
	}
}
