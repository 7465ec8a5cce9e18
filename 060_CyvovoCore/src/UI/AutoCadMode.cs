namespace Cyvovo.Core.UI
{
    /// <summary>
    /// NotInstalled is zero, so it is the value of an unset field.
    /// </summary>
    public enum AutoCadMode
    {
        NotInstalled, 
        NotStarted,
        Start,
        Started,
        Stopped,

        // Files of other versions name some values by other names: those stand for the same value.
        NotAvailable = NotInstalled,
        NotRunning = NotStarted,
        Starting = Start,
        Lost = Stopped,
    }
}
