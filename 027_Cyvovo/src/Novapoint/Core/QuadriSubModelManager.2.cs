namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriSubModelManager: sub-model wrappers added, and bound again to their model.
    /// </summary>
    public partial class QuadriSubModelManager
    {
        /// <summary>
        /// Keeps <paramref name="subModel"/> as the wrapper of its sub-model.
        /// </summary>
        internal void AddWrapper(QuadriSubModel subModel)
        {
            m_quadriSubModels[subModel.GUID] = subModel;
        }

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
