// Stand-in for Brimeto TrimBim: IVerticalSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A piece of an alignment's vertical curve (its profile).
    /// </summary>
    public interface IVerticalSegment
    {
        string ToText();
    }
}
