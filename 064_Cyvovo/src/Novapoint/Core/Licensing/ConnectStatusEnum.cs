namespace Cyvovo.Novapoint.Core.Licensing
{
    /// <summary>
    /// The state of the licence: NONE while no licence is held (also after the licence server
    /// refused one), AccessStarted while it is being taken, AccessGranted or VALID when held, and
    /// VALID_OFFLINE when held without a connection to the server.
    /// </summary>
    public enum ConnectStatusEnum
    {
        NONE,
        AccessStarted,
        AccessGranted,
        VALID,
        VALID_OFFLINE
    }
}
