/*
 * Holds an integer texture id together with its unsigned width and height in public fields.
 */
using System;

namespace Cyvovo.Beldalio.Core.UI
{
	public class GlSymbolTextureData
	{
		public int textureId;
		public UInt32 width;
		public UInt32 height;

		public GlSymbolTextureData(int id, UInt32 w, UInt32 h)
		{
			textureId = id;
			width = w;
			height = h;
		}
	}
}
