namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The icon a <see cref="VnMessageBox"/> shows beside its text.
    /// </summary>
    public enum VnMessageBoxIcon
    {
        None,
        Error,
        Warning,
        Exclamation,
        Information,
        Question
    }
}
