namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How the version a task was saved with compares to the current version of its task type.
    /// </summary>
    public enum TaskVersionState
    {
        Unknown,
        OK,
        TooNew,
        UpgradeRequired,
        MajorUpgradeRequired
    }
}
