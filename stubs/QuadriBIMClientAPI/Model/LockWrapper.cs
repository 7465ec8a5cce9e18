// Stand-in for the model server client library (QuadriBIMClientAPI): a reservation (lock) of a workset.
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    public class LockWrapper
    {
        public LockWrapper(int id, string userName)
        {
            Id = id;
            UserName = userName;
            FeatureTypes = new List<LockedFeatureType>();
        }

        /// <summary>The reservation's number: the id of the workset holding it.</summary>
        public int Id { get; private set; }

        /// <summary>Who holds it.</summary>
        public string UserName { get; private set; }

        public List<LockedFeatureType> FeatureTypes { get; private set; }
    }
}
