namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The linear unit of a written drawing's coordinates; unknown until one is chosen.
    /// </summary>
    public enum LinearUnits
    {
        UNKNOWN
    }
}
