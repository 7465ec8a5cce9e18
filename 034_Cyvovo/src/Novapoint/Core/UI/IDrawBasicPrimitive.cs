using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Takes the geometry of an object as primitives: each one begins with its type, passes its
	/// vertices (and indices) and ends.
	/// </summary>
	public interface IDrawBasicPrimitive
	{
		/// <summary>
		/// Begin drawing primitives of the given type
		/// </summary>
		void beginDrawPrimitive( DrawPrimitiveType primitiveType );

		/// <summary>
		/// Pass the next vertex without height
		/// </summary>
		void vertex2D( double x, double y );

		/// <summary>
		/// Pass the next vertex
		/// </summary>
		void vertex3D( double x, double y, double z );

		/// <summary>
		/// Pass the next vertex of a shape that may lack heights
		/// </summary>
		void vertex3DWithUndefinedZ( double x, double y, double z );

		/// <summary>
		/// Pass the next vertex with its fourth value
		/// </summary>
		void vertex4D( double x, double y, double z, double w );

		/// <summary>
		/// Pass the next index
		/// </summary>
		void index( uint index );

		/// <summary>
		/// Finish the primitive
		/// </summary>
		void endDrawPrimitive();
	}
}
