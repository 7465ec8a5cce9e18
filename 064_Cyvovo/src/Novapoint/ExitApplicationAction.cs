namespace Cyvovo.Novapoint
{
    /// <summary>
    /// What the program does once the command line's work is done: stay open (None, or DonotExit
    /// when asked for), or exit after saving or after dropping the changes.
    /// </summary>
    public enum ExitApplicationAction
    {
        None,
        SaveChangeAndExit,
        DiscardChangeAndExit,
        DonotExit
    }
}
