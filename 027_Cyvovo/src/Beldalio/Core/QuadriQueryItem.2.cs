using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {
    /// <summary>
    /// The rest of QuadriQueryItem: a query (the engine's feature and location query, owned by the item's pool) held
    /// as an item of a model.
    /// </summary>
    public partial class QuadriQueryItem {

        internal unsafe QuadriQueryItem(QuadriModel quadriModel, QuadriProjectBase project, nvdb.FeatureQuery* featureQuery,
                                        nvdb.LocationQuery* locationQuery, nvdb.ObjectPool* objectPool)
            : base(quadriModel, project) {
            m_FeatureQuery = featureQuery;
            m_LocationQuery = locationQuery;
            m_ObjectPool = objectPool;
        }

        /// <summary>
        /// The box around the features of the model the query finds; null when it finds none with geometry.
        /// </summary>
        public override unsafe BoundingBox3D BoundingBox {
            get {
                this.EnsureNotDisposed();
                using (QuadriFeatureQuery query = new QuadriFeatureQuery(m_FeatureQuery, m_LocationQuery))
                using (QuadriFeatureSet features = Project.GetFeatures(query, true)) {
                    return features.BoundingBox;
                }
            }
        }

        /// <summary>
        /// Frees the engine's queries (with the pool that owns them).
        /// </summary>
        private unsafe void FreeManagedMemory() {
            nvdb.ObjectPool.Release(m_ObjectPool);
            m_ObjectPool = null;
            m_FeatureQuery = null;
            m_LocationQuery = null;
        }
    }
}
