/*
 * Reads and edits road network data on Quadri features and reference-link parts for the grid UI.
 * Road reference lookups are wrapped so that a failure is logged and an empty set is returned.
 * Locational-attribute helpers look only at the first locational attribute type. When that type
 * has a list extent, they work on the items of its nested list. Lane helpers read and write lane
 * lists on main or detailed link parts, and build a table from lane code to display text. That
 * table is cached for the whole process on the first call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    internal static class NetworkHelper
    {
        /// <summary>
        /// Class-wide logger. Failures that are caught by the road-reference helpers are reported
        /// here.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Lane-code table built once by GetLaneCodes(QuadriProject) and returned on every later
        /// call, whatever project is passed. It stays null until the first call.
        /// </summary>
        private static Dictionary<string, string> m_laneCodes;

        /// <summary>
        /// Returns the road references that NvdbTools finds for the feature. If that lookup throws,
        /// the exception does not reach the caller.
        /// </summary>
        public static QuadriRoadRefSet GetRoadRefs(this QuadriFeatureItem feature)
        {
            QuadriRoadRefSet roadRefs = null;
            try
            {
                roadRefs = NvdbTools.GetRoadRefs(feature);
            }
            catch (Exception ex)
            {
                // An empty set from the feature's own model stands in for the result, so a failed
                // lookup looks like "no road references" to callers.
                roadRefs = feature.Model.CreateRoadRefSet();
                m_Log.Error("Exception when getting road refs from feature", ex);
            }

            return roadRefs;
        }

        /// <summary>
        /// Same fallback as the feature overload, applied to a detailed ref-link part.
        /// </summary>
        public static QuadriRoadRefSet GetRoadRefs(this QuadriRefLinkPart detailedRefLinkPart)
        {
            QuadriRoadRefSet roadRefs = null;
            try
            {
                roadRefs = NvdbTools.GetRoadRefs(detailedRefLinkPart);
            }
            catch (Exception ex)
            {
                roadRefs = detailedRefLinkPart.Model.CreateRoadRefSet();
                m_Log.Error("Exception when getting road refs from detailed ref link part", ex);
            }

            return roadRefs;
        }

        /// <summary>
        /// Extent type of the feature type's first locational attribute type, skipping list
        /// wrappers. See the set overload for how the recursion works.
        /// </summary>
        public static QuadriExtentType? GetExtentTypeNotList(this QuadriFeatureItem feature)
        {
            return GetExtentTypeNotList(feature.FeatureType.LocationalAttributeTypes);
        }

        /// <summary>
        /// Creates a locational attribute for the first locational attribute type of the feature.
        /// Returns null if the feature type has no such types. Also returns null if the attribute
        /// already exists and does not have a list extent.
        /// </summary>
        public static QuadriBaseLocationalAttribute AddLocationalAttribute(this QuadriFeatureItem feature)
        {
            QuadriBaseLocationalAttribute locationalAttribute = null;
            var locationalAttributeTypeSet = feature.FeatureType.LocationalAttributeTypes;
            if (locationalAttributeTypeSet.Count > 0)
            {
                var locationalAttributeType = locationalAttributeTypeSet[0];
                var locationalAttributeSet = feature.LocationalAttributes;
                // The top-level attribute is created only once per type. A second call reuses the
                // existing one.
                if (!locationalAttributeSet.ContainsLocationalAttribute(locationalAttributeType.Id))
                {
                    locationalAttribute = locationalAttributeSet.CreateNewLocationalAttribute(locationalAttributeType.Id);
                }

                // Fetched again so that an attribute created earlier and one created just now are
                // handled the same way.
                var locationalAttributeInFeature = locationalAttributeSet.GetLocationalAttribute(locationalAttributeType.Id);
                // For a list extent the top-level attribute is only a container. A new item is
                // added to its list, and that item replaces any value set above as the return
                // value.
                if (QuadriExtentType.List == locationalAttributeInFeature.LocationalAttributeType.ExtentType)
                {
                    var locationalAttributeList = ((QuadriListExtentAttribute)locationalAttributeInFeature).List;
                    locationalAttribute = locationalAttributeList.CreateNewLocationalAttribute();
                }
            }

            return locationalAttribute;
        }

        /// <summary>
        /// Removes the given attribute from the set. It first searches the top-level attributes,
        /// then the items inside list-extent attributes. Returns true if a match was removed.
        /// </summary>
        public static bool DeleteLocationalAttribute(this QuadriLocationalAttributeSet locationalAttributes, QuadriBaseLocationalAttribute locationalAttribute)
        {
            bool success = false;

            for (int i = 0; i < locationalAttributes.Count; i++)
            {
                QuadriBaseLocationalAttribute locationalAttributeExist = locationalAttributes.GetLocationalAttributeAt(i);
                // Matching uses Equals, not the attribute type id. Only the first match is
                // removed.
                if (locationalAttributeExist.Equals(locationalAttribute))
                {
                    // A top-level attribute is deleted by its type id, not by its index.
                    locationalAttributes.DeleteLocationalAttribute(locationalAttributeExist.LocationalAttributeType.Id);
                    success = true;
                    break;
                }
            }

            // No top-level match, so the search moves into the nested lists of list-extent
            // attributes.
            if (!success)
            {
                for (int i = 0; i < locationalAttributes.Count; i++)
                {
                    QuadriBaseLocationalAttribute locationalAttributeExist = locationalAttributes.GetLocationalAttributeAt(i);
                    if (QuadriExtentType.List == locationalAttributeExist.LocationalAttributeType.ExtentType)
                    {
                        var listExtentAttribute = locationalAttributeExist as QuadriListExtentAttribute;
                        var locationalAttributeList = listExtentAttribute.List;
                        for (int ii = 0; ii < locationalAttributeList.Count; ii++)
                        {
                            QuadriBaseLocationalAttribute listLocationalAttribute = locationalAttributeList.GetLocationalAttributeAt(ii);
                            if (listLocationalAttribute.Equals(locationalAttribute))
                            {
                                // An item inside a list is deleted by its position in that list.
                                locationalAttributeList.DeleteLocationalAttributeAt(ii);
                                success = true;
                                break;
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// True when the feature type's first locational attribute type has a list extent.
        /// </summary>
        public static bool CanHaveListExtent(this QuadriFeatureItem feature)
        {
            return feature.FeatureType.LocationalAttributeTypes.HasListExtent();
        }

        /// <summary>
        /// Descends through list extents until it reaches a concrete type. For example, if the
        /// first type is List and the first of its sub-types is Line, the result is Line. Returns
        /// null if the set, or any set reached on the way down, is empty.
        /// </summary>
        public static QuadriExtentType? GetExtentTypeNotList(this QuadriLocationalAttributeTypeSet locationalAttributeTypeSet)
        {
            if (locationalAttributeTypeSet.Count > 0)
            {
                var extentType = locationalAttributeTypeSet[0].ExtentType;
                if (QuadriExtentType.List == extentType)
                {
                    // Only the first entry of each sub-type set is followed.
                    return GetExtentTypeNotList(locationalAttributeTypeSet[0].SubLocationalAttributeTypes);
                }

                return extentType;
            }

            return null;
        }

        /// <summary>
        /// Checks only the first type in the set. Returns false for an empty set.
        /// </summary>
        static private bool HasListExtent(this QuadriLocationalAttributeTypeSet locationalAttributeTypeSet)
        {
            bool hasListExtent = false;
            if (locationalAttributeTypeSet.Count > 0)
            {
                var extentType = locationalAttributeTypeSet[0].ExtentType;
                if (QuadriExtentType.List == extentType)
                    hasListExtent = true;
            }

            return hasListExtent;
        }

        /// <summary>
        /// Detailed parts keep lanes on the part itself. Main parts keep them on their first
        /// locational attribute, and only when that attribute is a line extent. Every other part
        /// type, or a missing attribute, gives null.
        /// </summary>
        public static List<string> GetLanesOnMainOrDetailed(this QuadriRefLinkPart refLinkPart)
        {
            List<string> lanes = null;
            switch (refLinkPart.RefLinkPartType)
            {
                case QuadriRefLinkPartType.Detailed:
                    lanes = refLinkPart.Lanes;
                    break;
                case QuadriRefLinkPartType.Main:
                    var locationalAttributeSet = refLinkPart.LocationalAttributes;
                    if (locationalAttributeSet.Count > 0)
                    {
                        // The `as` cast yields null for any other attribute kind, so nothing is
                        // read in that case.
                        QuadriLineExtentAttribute LEA = locationalAttributeSet.GetLocationalAttributeAt(0) as QuadriLineExtentAttribute;
                        if (null != LEA)
                        {
                            lanes = LEA.Lanes;
                        }
                    }
                    break;
            }

            return lanes;
        }

        /// <summary>
        /// Writes lanes on the same owner that the getter reads. Link parts are handled like
        /// detailed parts and trimming parts like main parts. Nothing is written for other types or
        /// when there is no line-extent attribute.
        /// </summary>
        public static void SetLanesOnMainOrDetailed(this QuadriRefLinkPart refLinkPart, List<string> lanes)
        {
            // Lanes are stored in natural order. For example, "10", "2", "1" is stored as "1",
            // "2", "10".
            var sortedLanes = Utilities.SortNatural(lanes);
            switch (refLinkPart.RefLinkPartType)
            {
                case QuadriRefLinkPartType.Detailed:
                case QuadriRefLinkPartType.Link:
                    refLinkPart.Lanes = sortedLanes;
                    break;
                case QuadriRefLinkPartType.Main:
                case QuadriRefLinkPartType.Trimming:
                    var locationalAttributeSet = refLinkPart.LocationalAttributes;
                    if (locationalAttributeSet.Count > 0)
                    {
                        QuadriLineExtentAttribute LEA = locationalAttributeSet.GetLocationalAttributeAt(0) as QuadriLineExtentAttribute;
                        if (null != LEA)
                        {
                            LEA.Lanes = sortedLanes;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Filters the project's lane-code table for one link part. On topology level 1 only the
        /// keys "", "1" and "2" are kept. Every other level keeps the full table. The result is a
        /// new dictionary, so the cached table is not changed.
        /// </summary>
        public static Dictionary<string, string> GetLaneCodes(QuadriRefLinkPart refLinkPart)
        {
            Dictionary<string, string> laneCodes = new Dictionary<string, string>();
            var laneCodesForProject = NetworkHelper.GetLaneCodes(refLinkPart.Model.Project);
            int topologyLevel = refLinkPart.RefLink.TopologyLevel;
            foreach (var lanCode in laneCodesForProject)
            {
                if (1 == topologyLevel)
                {
                    if("" == lanCode.Key || "1" == lanCode.Key || "2" == lanCode.Key)
                    {
                        laneCodes[lanCode.Key] = lanCode.Value;
                    }
                }
                else
                {
                    laneCodes[lanCode.Key] = lanCode.Value;
                }
            }
            return laneCodes;
        }

        /// <summary>
        /// Builds the lane-code table from the legal values of the lane-code enum attribute of the
        /// project.
        /// </summary>
        public static Dictionary<string, string> GetLaneCodes(QuadriProject project)
        {
            // The table is built only on the first call. Later projects get the same table.
            if (m_laneCodes == null)
            {
                m_laneCodes = new Dictionary<string, string>();
                var laneCodesEnumAttribute = SpecialCases.GetLaneCodesEnumAttribute(project);
                // With no enum attribute, the cached table stays empty and is not built again.
                if (laneCodesEnumAttribute != null)
                {
                    foreach (var legalValue in laneCodesEnumAttribute.LegalValues)
                    {
                        string laneCode = "";
                        if (legalValue is QuadriEnumStringValue)
                        {
                            string value = (legalValue.GetValue() as string);
                            // For string values the code is the text before the first space. For
                            // example, "1 Right" gives key "1", and that key maps to the value's
                            // full ToString() text. A value with no space gives the key "".
                            int pos = value.IndexOf(' ');
                            if (-1 != pos)
                            {
                                laneCode = value.Substring(0, pos);
                            }
                        }
                        else if(legalValue is QuadriEnumIntValue)
                        {
                            // Integer values use their short value as text for the key.
                            laneCode = ((object)legalValue.GetUsableOrNotUsableShortValue()).ToString();
                        }
                        // Empty codes map to an empty description. A later legal value with the
                        // same code overwrites an earlier one.
                        if("" == laneCode)
                            m_laneCodes[laneCode] = "";
                        else
                            m_laneCodes[laneCode] = legalValue.ToString();
                    }
                    // Makes sure a blank entry is always present once an enum attribute was found.
                    if(!m_laneCodes.ContainsKey(""))
                        m_laneCodes[""] = "";
                }
            }
            return m_laneCodes;
        }
    }
}
