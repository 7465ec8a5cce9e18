// Stand-in for Brimeto TrimBim: Sidedness (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Which sides of a surface are drawn.
    /// </summary>
    public enum Sidedness
    {
        Single,
        OneSided,
        DoubleSided,
        SOLID
    }
}
