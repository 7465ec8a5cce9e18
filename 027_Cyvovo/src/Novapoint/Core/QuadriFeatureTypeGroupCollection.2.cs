#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureTypeGroupCollection: the feature type groups of a project's type registry, and for
    /// every feature type of the registry the groups it is in (none for most).
    /// </summary>
    public partial class QuadriFeatureTypeGroupCollection
    {
        internal QuadriFeatureTypeGroupCollection(QuadriModel quadriModel, QuadriProjectBase project, nvdb.TypeRegistryData typeRegistry)
            : base(quadriModel, project)
        {
            m_FeatureTypeGroups = new SortedList<Int32, QuadriFeatureTypeGroup>();
            m_FeatureTypeIdToGroupsMap = new Dictionary<Int32, List<QuadriFeatureTypeGroup>>();
            foreach (Int32 featureTypeId in typeRegistry.FeatureTypes.Keys)
            {
                m_FeatureTypeIdToGroupsMap.Add(featureTypeId, new List<QuadriFeatureTypeGroup>());
            }

            foreach (KeyValuePair<Int32, KeyValuePair<String, List<Int32>>> groupData in typeRegistry.FeatureTypeGroups)
            {
                QuadriFeatureTypeGroup group = new QuadriFeatureTypeGroup(groupData.Key, groupData.Value.Key, groupData.Value.Value);
                m_FeatureTypeGroups.Add(group.ID, group);
                foreach (Int32 featureTypeId in groupData.Value.Value)
                {
                    List<QuadriFeatureTypeGroup> groups;
                    if (m_FeatureTypeIdToGroupsMap.TryGetValue(featureTypeId, out groups))
                    {
                        groups.Add(group);
                    }
                }
            }
        }
    }
}
