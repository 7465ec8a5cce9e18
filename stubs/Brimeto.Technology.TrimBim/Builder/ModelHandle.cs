// Stand-in for Brimeto TrimBim: ModelHandle (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// Points at something added to a model builder, by its index in its list.
    /// </summary>
    public abstract class ModelHandle
    {
        protected ModelHandle(uint index)
        {
            Index = index;
        }

        public uint Index { get; private set; }
    }
}
