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
        /// <summary>The design extension's name for <see cref="UpgradeRequired"/>: the task needs an upgrade before it is started.</summary>
        OutOfDate = UpgradeRequired,
        /// <summary>The design extension's name for <see cref="MajorUpgradeRequired"/>: the task must be upgraded in its design program.</summary>
        IncompatibleWithAutoCAD = MajorUpgradeRequired,

        // The names other versions give these states.
        Invalid = Unknown,
        Old = UpgradeRequired,
        Requires_Version_Upgrade = UpgradeRequired,
        NewerVersionExists = UpgradeRequired,
        UpgradeAvailableAndStateOk = UpgradeRequired,
        Archive = MajorUpgradeRequired,
        Obsolete = MajorUpgradeRequired
    }
}
