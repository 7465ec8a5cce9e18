namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The work of a server operation (<see cref="ServerOperations.StartProcess"/>); true when it succeeded.
    /// </summary>
    public delegate bool WorkerDelegate();
}
