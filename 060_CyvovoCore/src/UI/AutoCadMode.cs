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
        Stopped
    }
}
