using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Takes the built-in texture of an object around the primitives drawn with it: a drawer of
	/// textured primitives, so a filter that passes textures on passes the primitives too.
	/// </summary>
	public interface IDrawTexture : IDrawBasicPrimitive
	{
		/// <summary>
		/// Begin drawing with the given texture
		/// </summary>
		void beginTexture( FeatureBuiltinTextureWrapper builtinTexture );

		/// <summary>
		/// End drawing with the texture
		/// </summary>
		void endTexture();
	}
}
