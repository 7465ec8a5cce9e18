namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// Zooms a window to the result of a task, run on the thread that owns the window.
    /// </summary>
    public delegate void ZoomToTaskResultDelegate();
}
