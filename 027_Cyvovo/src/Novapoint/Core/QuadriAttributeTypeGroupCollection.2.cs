/*
 * Builds a project's attribute type groups from its type registry. It gathers the attribute types
 * of all feature types into one set that every group shares for lookups, then makes one group per
 * registry entry, keyed by group id.
 */
#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeTypeGroupCollection: the attribute type groups of a project, as its type registry
    /// gives them.
    /// </summary>
    public unsafe partial class QuadriAttributeTypeGroupCollection
    {
        internal QuadriAttributeTypeGroupCollection(QuadriModel quadriModel, QuadriProjectBase project, nvdb.TypeRegistryData typeRegistry)
            : base(quadriModel, project)
        {
            m_AttributeTypeGroups = new SortedList<int, QuadriAttributeTypeGroup>();
            SortedDictionary<int, nvdb.AttributeTypeData> attributeTypes = new SortedDictionary<int, nvdb.AttributeTypeData>();
            foreach (nvdb.FeatureTypeData featureType in typeRegistry.FeatureTypes.Values)
            {
                foreach (nvdb.AttributeTypeData attributeType in featureType.AttributeTypes.Values)
                {
                    // An id found in several feature types keeps its last one, so the set holds
                    // one entry per id.
                    attributeTypes[attributeType.Id] = attributeType;
                }
            }
            QuadriAttributeTypeSet attributeTypeSet = QuadriAttributeTypeSet.Create(quadriModel, project, attributeTypes);
            foreach (KeyValuePair<int, KeyValuePair<string, List<int>>> groupData in typeRegistry.AttributeTypeGroups)
            {
                string description;
                // A group without a description gets null here, which the group constructor turns
                // into an empty string.
                typeRegistry.AttributeTypeGroupDescriptions.TryGetValue(groupData.Key, out description);
                m_AttributeTypeGroups.Add(groupData.Key, new QuadriAttributeTypeGroup(groupData.Key, groupData.Value.Key, groupData.Value.Value, attributeTypeSet, description));
            }
        }
    }
}
