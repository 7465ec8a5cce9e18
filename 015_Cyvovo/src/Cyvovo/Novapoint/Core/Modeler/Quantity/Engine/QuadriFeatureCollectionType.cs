namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// The feature collections of a task that the quantity engine queries (TaskService.QueryFeatureItems).
    /// </summary>
    public static class QuadriFeatureCollectionType
    {
        /// <summary>The features of the task's result.</summary>
        public const string RESULT = TaskService.ResultCollection;
    }
}
