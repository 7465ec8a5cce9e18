namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The message codes the engine reports its failures with (QuadriModelNvdbException.NvdbMessageCode).
    /// </summary>
    public static class NvdbMessageCodes
    {
        /// <summary>Event type 20: the topology of the model's database is corrupt.</summary>
        public const int ERROR_EVENT_TYPE_20_TOPO_CORRUPT = 20;
    }
}
