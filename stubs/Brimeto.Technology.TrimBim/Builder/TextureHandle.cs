// Stand-in for Brimeto TrimBim: TextureHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    public class TextureHandle : ModelHandle
    {
        internal TextureHandle(uint index)
            : base(index)
        {
        }

        /// <summary>
        /// The index a surface material names the texture by.
        /// </summary>
        public uint TextureIndex { get { return Index; } }
    }
}
