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
        MajorUpgradeRequired,

        // The names other versions give these states.
        Invalid = Unknown,
        Old = UpgradeRequired,
        OutOfDate = UpgradeRequired,
        Requires_Version_Upgrade = UpgradeRequired,
        NewerVersionExists = UpgradeRequired,
        UpgradeAvailableAndStateOk = UpgradeRequired,
        Archive = MajorUpgradeRequired,
        IncompatibleWithAutoCAD = MajorUpgradeRequired,
        Obsolete = MajorUpgradeRequired
    }
}
