namespace Cyvovo.Beldalio.Service.Quadri
{
    /// <summary>
    /// Where a task stands in its approval: drafted, submitted, approved or archived (the engine keeps it as
    /// nvdb.TaskTypeStates.TaskVersionState, see HelperMethods.ConvertTaskVersionStateToNDAPI).
    /// </summary>
    public enum TaskVersionState
    {
        None,
        Draft,
        Submitted,
        Approved,
        Archived
    }
}
