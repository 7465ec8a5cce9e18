// Stand-in for the native model engine (nvdb): the values a ShapeAttributeSet stands for.

namespace nvdb
{
    /// <summary>The shape attributes of a feature's geometry: how it was measured (medium) and its process history.</summary>
    public sealed class ShapeAttributeSetData
    {
        public string Medium = string.Empty;
        public string ProcessHistory = string.Empty;
    }
}
