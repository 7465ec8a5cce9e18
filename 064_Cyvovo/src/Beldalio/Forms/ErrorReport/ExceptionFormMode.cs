namespace Cyvovo.Beldalio.Forms.ErrorReport
{
    /// <summary>
    /// Crashed shows the form after a failure; View opens it only to look at an error report;
    /// Feedback shows it after an unhandled failure, so the user can send a report before the program ends.
    /// </summary>
    public enum ExceptionFormMode
    {
        Crashed,
        View,
        Feedback
    }
}
