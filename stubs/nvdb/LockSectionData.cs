// Stand-in for the native model engine (nvdb): a section of a net element locked for editing.

namespace nvdb
{
    /// <summary>A locked section: the net element and the start and end positions (0 to 1) along it.</summary>
    public sealed class LockSectionData
    {
        public int NetElementId;
        public double Start;
        public double End;
    }
}
