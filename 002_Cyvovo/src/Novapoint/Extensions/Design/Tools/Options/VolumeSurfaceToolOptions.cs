/*
 * Holds the settings for a volume surface tool: base and comparison surface selections, an outer
 * boundaries selection, the output geometry type and the chosen output feature type. Possible
 * feature types are the project's non-abstract volume feature types, cached per model id in a
 * static dictionary that all instances share. Setting a different feature type records it in a
 * static recently used list and raises a change notification, while Reset only restores the
 * feature type id.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.Options
{
    using Novapoint = Cyvovo.Novapoint;

    public class VolumeSurfaceToolOptions : AttachedProjectFileToolOptions, Novapoint.Core.Tools.IFeatureTypeToolOptions
    {
        public enum OutputType
        {
            Polygon,
            LineString
        }

        /// <summary>
        /// These statics are shared across every instance of this class, so the per-model id cache
        /// and the recently used list, created with 10, survive individual option objects.
        /// </summary>
        protected static int[] m_emptyIdList = new int[0];
        protected static Dictionary<Guid, List<int>> m_featureTypeIds = new Dictionary<Guid, List<int>>();
        protected static RecentlyUsedLogic<int> m_recentlyUsedFeatureTypeIds = new RecentlyUsedLogic<int>(10);
        /// <summary>
        /// Starts at 0 and becomes 1111001 once Reset runs.
        /// </summary>
        protected int m_selectedFeatureTypeId = 0;
        private QuadriSelection m_ComparisonSurfaceSelection;
        private QuadriSelection m_BaseSurfaceSelection;
        private QuadriSelection m_OuterBoundariesSelection;

        /// <summary>
        /// All three selections are created here, so none of them is null unless a caller assigns
        /// null later.
        /// </summary>
        public VolumeSurfaceToolOptions()
        {
            //SurfaceInformation
            m_ComparisonSurfaceSelection = new QuadriSelection();
            m_BaseSurfaceSelection = new QuadriSelection();

            m_OuterBoundariesSelection = new QuadriSelection();
        }


        public override void Reset()
        {
            // Only the feature type id is restored, and the field is written directly. The
            // selections keep their contents, and the recently used list and notifications are not
            // touched.
            m_selectedFeatureTypeId = 1111001;
        }

        public ICollection<int> PossibleFeatureTypeIds
        {
            get
            {
                // Without a model the shared empty array is returned, so the project query never
                // runs without one.
                if (CurrentModel == null)
                    return m_emptyIdList;
                else
                {
                    List<int> idList;
                    // The first read for a model id queries the project and caches the list. Any
                    // later read, from any instance, gets that same list back.
                    if (!m_featureTypeIds.TryGetValue(CurrentModel.ModelId, out idList))
                    {
                        idList = GetPossibleTargetFeatureTypeIds();
                        m_featureTypeIds[CurrentModel.ModelId] = idList;
                    }
                    return idList;
                }
            }
        }

        public OutputType OutputType_ { get; set; }

        /// <summary>
        /// Builds the list of non-abstract volume feature type ids by walking the queried set by
        /// index, and disposes the query and the set once the ids are copied. It throws
        /// InvalidOperationException if CurrentModel is missing.
        /// </summary>
        protected List<int> GetPossibleTargetFeatureTypeIds()
        {
            if (CurrentModel == null)
            {
                throw new InvalidOperationException("CurrentModel is not set.");
            }

            var query = new QuadriFeatureTypeQuery();
            query.SpatialTypeFilter.Add(QuadriSpatialType.Volume);
            var featureTypeSet = CurrentModel.Project.GetFeatureTypes(query);
            var ids = new List<int>(featureTypeSet.Count);
            for (int i = 0; i < featureTypeSet.Count; i++)
            {
                var fti = featureTypeSet.GetItem(i);
                if (!fti.IsAbstract)
                {
                    ids.Add(fti.FeatureTypeId);
                }
            }
            query.Dispose();
            featureTypeSet.Dispose();
            return ids;
        }

        public int SelectedFeatureType
        {
            get { return m_selectedFeatureTypeId; }
            set
            {
                // An unchanged value is ignored, so repeated assignments neither grow the recently
                // used list nor fire notifications.
                if (m_selectedFeatureTypeId != value)
                {
                    m_selectedFeatureTypeId = value;
                    m_recentlyUsedFeatureTypeIds.Add(value);
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Forwards to the base class notification that the SelectedFeatureType setter relies on.
        /// </summary>
        public void NotifyChange()
        {
            base.NotifyChange();
        }

        public QuadriModel CurrentModel { get; set; }

        public ICollection<int> RecentlyUsedFeatureTypeIds => m_recentlyUsedFeatureTypeIds;

        public bool ReadOnly => false;

        public string EmptyText => string.Empty;

        /// <summary>
        /// Input comparison surfaces to compare via intersection
        /// </summary>
        public QuadriSelection ComparisonSurfaceSelection
        {
            get { return m_ComparisonSurfaceSelection; }
            set { m_ComparisonSurfaceSelection = value; }
        }

        /// <summary>BaseSurfaceSelection
        /// Input base surfaces to compare via intersection
        /// </summary>
        public QuadriSelection BaseSurfaceSelection
        {
            get { return m_BaseSurfaceSelection; }
            set { m_BaseSurfaceSelection = value; }
        }

        /// <summary>
        /// Input outer boundaries selection
        /// </summary>
        public QuadriSelection OuterBoundariesSelection
        {
            get { return m_OuterBoundariesSelection; }
            set { m_OuterBoundariesSelection = value; }
        }
    }
}
