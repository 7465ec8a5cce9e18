namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How many features, net elements and tasks of a model are new, updated or deleted since it was last saved (the
    /// changes it has to share with its server).
    /// </summary>
    public class QuadriModelChanges
    {
        public int NumberOfNewFeatures { get; internal set; }
        public int NumberOfUpdatedFeatures { get; internal set; }
        public int NumberOfDeletedFeatures { get; internal set; }
        public int NumberOfNewNetElements { get; internal set; }
        public int NumberOfUpdatedNetElements { get; internal set; }
        public int NumberOfDeletedNetElements { get; internal set; }
        public int NumberOfNewTasks { get; internal set; }
        public int NumberOfUpdatedTasks { get; internal set; }
        public int NumberOfDeletedTasks { get; internal set; }
    }
}
