// Stand-in for the native model engine (nvdb): one port of a net element.

namespace nvdb
{
    /// <summary>
    /// A port of a net element: its number, its location along a reference link (0 to 1; unused on a node), and the
    /// port of another net element it connects to (net element 0 for none).
    /// </summary>
    public sealed class PortData
    {
        public int Number;
        public double Location;
        public int ConnectedNetElementId;
        public int ConnectedPortNumber;
    }
}
