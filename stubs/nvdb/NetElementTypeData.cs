// Stand-in for the native model engine (nvdb): a net element type of a type registry.

namespace nvdb
{
    /// <summary>A net element type: its id, its name and whether its elements are nodes (else reference links).</summary>
    public sealed class NetElementTypeData
    {
        public int Id;
        public string Name = string.Empty;
        public bool IsNode;
    }
}
