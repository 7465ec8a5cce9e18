namespace Cyvovo.Novapoint.Core
{
    using Cyvovo.Beldalio.Core;

    /// <summary>
    /// Told how far a binder has come while it loads: its file, then each of its models.
    /// </summary>
    public delegate void BinderProgressReport(BinderProgressArgs args);
}
