namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriModel: the features a task definition made.
    /// </summary>
    public partial class QuadriModel
    {
        /// <summary>The features of the model that the task definition of the id made.</summary>
        public QuadriFeatureSet GetFeaturesByTaskDefinitionId(int taskDefinitionId)
        {
            var selection = new QuadriSelection(ModelId);
            selection.FeatureQuery.SelectAll = true;
            selection.FeatureQuery.SelectAllLocations = true;
            selection.ChoosenTaskDefinitionIds.Add(taskDefinitionId);
            return Project.GetFeaturesBySelection(selection, TaskTree, false);
        }
    }
}
