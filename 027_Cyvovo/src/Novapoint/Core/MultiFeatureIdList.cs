#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The ids of features carried through several copies one after another (e.g. a transformation, then the copy
    /// into the model): each list pairs the ids before and after its copy.
    /// </summary>
    public class MultiFeatureIdList
    {
        private readonly List<QuadriFeatureIdList> m_FeatureIdLists;

        /// <summary>
        /// The copies <paramref name="featureIdLists"/> list, in the order they were made.
        /// </summary>
        public MultiFeatureIdList(params QuadriFeatureIdList[] featureIdLists)
        {
            m_FeatureIdLists = new List<QuadriFeatureIdList>(featureIdLists);
        }

        /// <summary>
        /// The id the feature <paramref name="oldId"/> has after the last copy, or 0 when a copy left it out.
        /// </summary>
        public int GetNewId(int oldId)
        {
            int id = oldId;
            foreach (QuadriFeatureIdList featureIdList in m_FeatureIdLists)
            {
                id = featureIdList.GetNewId(id);
                if (0 == id)
                {
                    break;
                }
            }
            return id;
        }
    }
}
