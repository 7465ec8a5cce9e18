// Stand-in for Brimeto TrimBim: IHorizontalSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A piece of an alignment's horizontal curve.
    /// </summary>
    public interface IHorizontalSegment
    {
        /// <summary>
        /// The segment as text: its kind, then its data.
        /// </summary>
        string ToText();
    }
}
