// Stand-in for Teigha (Open Design Alliance): LineWeight (OdDb), written from what our callers use.

namespace OdDb
{
    /// <summary>
    /// The weight of a line.
    /// </summary>
    public enum LineWeight
    {
    }
}
