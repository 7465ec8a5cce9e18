namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// Topology levels of ref links: the road links are the top level; detailed links lie on them at higher levels.
    /// </summary>
    public static class RefLinkTopologyLevel
    {
        public const int RoadLink = 0;
    }
}
