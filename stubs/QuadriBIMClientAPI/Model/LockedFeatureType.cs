// Stand-in for the model server client library (QuadriBIMClientAPI): one thing a reservation (lock) holds.
namespace QuadriBIMClientAPI.Model
{
    public class LockedFeatureType
    {
        public LockedFeatureType(int id, LockTypeEnum lockType, bool updateable)
        {
            Id = id;
            LockType = lockType;
            Updateable = updateable;
        }

        /// <summary>The task type id (a task) or the feature type id.</summary>
        public int Id { get; private set; }

        public LockTypeEnum LockType { get; private set; }

        /// <summary>Whether the holder may change the objects (else they are only read).</summary>
        public bool Updateable { get; private set; }
    }
}
