namespace Cyvovo.Beldalio.Forms.ErrorReport
{
    /// <summary>
    /// Crashed shows the form after a failure; View opens it only to look at an error report.
    /// </summary>
    public enum ExceptionFormMode
    {
        Crashed,
        View
    }
}
