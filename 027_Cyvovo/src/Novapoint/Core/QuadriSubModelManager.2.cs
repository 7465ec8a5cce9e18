namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriSubModelManager: the sub-model wrappers bound again to their model.
    /// </summary>
    public partial class QuadriSubModelManager
    {
        /// <summary>
        /// Binds every sub-model wrapper to <paramref name="quadriModel"/> again (after the model's batch update).
        /// </summary>
        internal void RebuildWrappers(QuadriModel quadriModel)
        {
            foreach (QuadriSubModel subModel in m_quadriSubModels.Values)
            {
                subModel.SetModel(quadriModel);
            }
        }
    }
}
