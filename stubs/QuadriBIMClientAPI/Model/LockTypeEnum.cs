// Stand-in for the model server client library (QuadriBIMClientAPI): what a reservation (lock) holds.
namespace QuadriBIMClientAPI.Model
{
    public enum LockTypeEnum
    {
        /// <summary>A task, by its task type id.</summary>
        Task,
        /// <summary>The objects of a feature type.</summary>
        FeatureType,
    }
}
