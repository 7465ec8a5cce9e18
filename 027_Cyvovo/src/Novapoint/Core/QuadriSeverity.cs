namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How bad the worst fault found by a check is.
    /// </summary>
    public enum QuadriSeverity
    {
        OK,
        Warning,
        Error
    }
}
