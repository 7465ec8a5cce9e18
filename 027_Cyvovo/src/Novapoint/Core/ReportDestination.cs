namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where a quantity report goes.
    /// </summary>
    public enum ReportDestination
    {
        Screen = 0,
        File,
        Printer
    }
}
