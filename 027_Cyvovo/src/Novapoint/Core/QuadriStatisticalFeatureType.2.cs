using System.Runtime.CompilerServices;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriStatisticalFeatureType: the feature type whose statistics a task keeps, held in its native set.
    /// </summary>
    public partial class QuadriStatisticalFeatureType
    {
        /// <summary>
        /// Statistics of no feature type yet.
        /// </summary>
        public unsafe QuadriStatisticalFeatureType()
        {
            m_NativeStatisticalFeatureTypeSet = nvdb.NativeStore.Allocate<nvdb.StatisticalFeatureTypeSet>(new StrongBox<int>());
        }

        /// <summary>
        /// The id of the feature type the statistics are of.
        /// </summary>
        public unsafe int FeatureTypeID
        {
            get { return nvdb.NativeStore.Get<StrongBox<int>>(m_NativeStatisticalFeatureTypeSet).Value; }
            set { nvdb.NativeStore.Get<StrongBox<int>>(m_NativeStatisticalFeatureTypeSet).Value = value; }
        }

        /// <summary>
        /// Takes the feature type of the native set <paramref name="source"/>.
        /// </summary>
        private unsafe void Clone(nvdb.StatisticalFeatureTypeSet* source)
        {
            FeatureTypeID = nvdb.NativeStore.Get<StrongBox<int>>(source).Value;
        }

        protected override unsafe void ReleasingNative()
        {
            nvdb.NativeStore.Free(m_NativeStatisticalFeatureTypeSet);
            m_NativeStatisticalFeatureTypeSet = null;
        }
    }
}
