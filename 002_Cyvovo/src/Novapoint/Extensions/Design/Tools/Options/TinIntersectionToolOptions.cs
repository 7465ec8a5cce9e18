/*
 * Holds the settings for a TIN intersection tool: output geometry type, current model and chosen
 * output feature type. Possible feature types are the project's non-abstract volume feature types.
 * They are cached per model id in a static dictionary, so all instances share one list per model.
 * Choosing a different feature type records it in a static recently used list and raises a change
 * notification through the base class.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.Options
{
    using Novapoint = Cyvovo.Novapoint;

    public class TinIntersectionToolOptions : AttachedProjectFileToolOptions, Novapoint.Core.Tools.IFeatureTypeToolOptions
    {
        public enum OutputType
        {
            Polygon,
            LineString
        }

        /// <summary>
        /// These static fields are shared by every instance of this class: one empty array, the
        /// cached id lists keyed by model id, and one recently used list created with 10.
        /// </summary>
        protected static int[] m_emptyIdList = new int[0];
        protected static Dictionary<Guid, List<int>> m_featureTypeIds = new Dictionary<Guid, List<int>>();
        protected static RecentlyUsedLogic<int> m_recentlyUsedFeatureTypeIds = new RecentlyUsedLogic<int>(10);
        /// <summary>
        /// Starts at 0 and becomes 1111001 only when Reset runs.
        /// </summary>
        protected int m_selectedFeatureTypeId = 0;

        public override void Reset()
        {
            // This writes the field directly, so a reset neither adds to the recently used list
            // nor raises a notification.
            m_selectedFeatureTypeId = 1111001;
        }

        public ICollection<int> PossibleFeatureTypeIds
        {
            get
            {
                // Without a model the shared empty array is returned and no query runs, so
                // GetPossibleTargetFeatureTypeIds is never reached without a model.
                if (CurrentModel == null)
                    return m_emptyIdList;
                else
                {
                    List<int> idList;
                    // The first read for a model id runs the project query and stores the result.
                    // Later reads from any instance return that stored list unchanged.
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
        /// Asks the model's project for volume feature types and keeps only the non-abstract ones,
        /// returning their ids in the order the set lists them. The query and the result set are
        /// disposed once the ids are copied out.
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
                // Assigning the value already held does nothing, so the id is not pushed to the
                // recently used list again and no notification fires.
                if (m_selectedFeatureTypeId != value)
                {
                    m_selectedFeatureTypeId = value;
                    m_recentlyUsedFeatureTypeIds.Add(value);
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Forwards to the base class notification so that the setter above can raise it.
        /// </summary>
        public void NotifyChange()
        {
            base.NotifyChange();
        }

        public QuadriModel CurrentModel { get; set; }

        public ICollection<int> RecentlyUsedFeatureTypeIds => m_recentlyUsedFeatureTypeIds;

        public bool ReadOnly => false;

        public string EmptyText => string.Empty;
    }
}
