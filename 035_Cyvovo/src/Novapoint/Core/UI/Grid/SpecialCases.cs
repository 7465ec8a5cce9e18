/*
 * Holds per-standard tables of attribute and feature-type ids that need special handling in the
 * grid. These cover hyperlinks, a label taken from another attribute, hidden internal attributes
 * and an attached image. Each check reads the standard name of the feature's catalogue and looks
 * it up in its table. A standard not in the table gives false, and the NVDB lists are empty, so
 * those checks are false for NVDB. The class also finds the lane-code enum attribute that
 * NetworkHelper uses to build lane codes.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    internal class SpecialCases
    {

        // QuadriFeatureItem feature          0..1
        // QuadriAttributeType attributeType
        public static bool ShowAsHyperLink(QuadriFeatureItem feature, QuadriAttributeType attributeType)
        {
            // The standard name selects the table, so an id matches only within its own standard.
            var standard = feature.Model.Project.FeatureCatalogue.Standard;
            List<int> attributeTypeIDs;
            if (m_hyperLinkAttributeTypeIDs.TryGetValue(standard, out attributeTypeIDs))
            {
                return attributeTypeIDs.Contains(attributeType.Id);
            }

            return false;
        }

        /// <summary>
        /// Keys are standard names and values are the attribute type ids shown as hyperlinks.
        /// </summary>
        private static readonly Dictionary<string, List<int>> m_hyperLinkAttributeTypeIDs = new Dictionary<string, List<int>>
        {
            { "QuadriDCM", new List<int> {2001188}},
            { "NVDB",      new List<int>() }
        };


        // QuadriFeatureItem feature
        // QuadriAttributeType attributeType
        public static bool ReplaceStructLabelWithAttribute(QuadriFeatureItem feature,
                                                           QuadriAttributeType attributeType,
                                                           out int replaceAttributeTypeId)
        {
            var standard = feature.Model.Project.FeatureCatalogue.Standard;
            // Set before the lookup so the out value is -1 whenever the method returns false.
            replaceAttributeTypeId = -1;

            List<Tuple<int, int>> attributeTypeIDs;
            if (m_attributeToReplaceStructNameIDs.TryGetValue(standard, out attributeTypeIDs))
            {
                // Exists and Find use the same predicate. If an id appears in more than one tuple,
                // the first one wins.
                if (attributeTypeIDs.Exists(t => t.Item1 == attributeType.Id))
                {
                    var tuple = attributeTypeIDs.Find(t => t.Item1 == attributeType.Id);
                    // Item2 is the attribute type id whose value replaces the label.
                    replaceAttributeTypeId = tuple.Item2;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each tuple pairs the attribute type id to match with the attribute type id to use
        /// instead.
        /// </summary>
        private static readonly Dictionary<string, List<Tuple<int, int>>> m_attributeToReplaceStructNameIDs = new Dictionary<string, List<Tuple<int, int>>>
        {
            { "QuadriDCM", new List<Tuple<int, int>> { Tuple.Create(1500279, 1500273) } },
            { "NVDB",      new List<Tuple<int, int>>() }
        };


        // QuadriFeatureItem feature
        // QuadriAttributeType attributeType
        public static bool InternalAttribute(QuadriFeatureItem feature, QuadriAttributeType attributeType)
        {
            var standard = feature.Model.Project.FeatureCatalogue.Standard;
            List<Tuple<int, int>> attributeTypeIDs;
            if (m_internalAttributeTypesForFeaturesIDs.TryGetValue(standard, out attributeTypeIDs))
            {
                // Both the feature type id and the attribute type id must match the same tuple. An
                // attribute id alone is not enough.
                if (attributeTypeIDs.Exists(t => t.Item1 == feature.FeatureType.FeatureTypeId && t.Item2 == attributeType.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each tuple is a feature type id followed by an attribute type id.
        /// </summary>
        private static readonly Dictionary<string, List<Tuple<int, int>>> m_internalAttributeTypesForFeaturesIDs = new Dictionary<string, List<Tuple<int, int>>>
        {
            { "QuadriDCM", new List<Tuple<int, int>> { Tuple.Create(1500025, 1500127) } },
            { "NVDB",      new List<Tuple<int, int>>() }
        };


        // QuadriFeatureItem feature
        // QuadriAttributeType attributeType
        public static bool AddImageToAttribute(QuadriFeatureItem feature, QuadriAttributeType attributeType, out int imageId)
        {
            var standard = feature.Model.Project.FeatureCatalogue.Standard;
            // Set to -1 so the out value is defined when no image applies.
            imageId = -1;

            List<Tuple<int, int>> attributeTypeIDs;
            if (m_attributeToAddImages.TryGetValue(standard, out attributeTypeIDs))
            {
                if (attributeTypeIDs.Exists(t => t.Item1 == attributeType.Id))
                {
                    var tuple = attributeTypeIDs.Find(t => t.Item1 == attributeType.Id);
                    imageId = tuple.Item2;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each tuple pairs an attribute type id with an image id.
        /// </summary>
        private static readonly Dictionary<string, List<Tuple<int, int>>> m_attributeToAddImages = new Dictionary<string, List<Tuple<int, int>>>
        {
            { "QuadriDCM", new List<Tuple<int, int>> { Tuple.Create(1500360, 1) } },
            { "NVDB",      new List<Tuple<int, int>>() }
        };

        /// <summary>
        /// Only models from NVDB have this attribute. For any other model the method returns null
        /// at once.
        /// </summary>
        public static QuadriAttributeType GetLaneCodesEnumAttribute(QuadriProject project)
        {
            if (!project.Model.IsFromNVDB())
                return null;

            var featureTypes = project.FeatureTypes;
            List<Tuple<int, int>> l = new List<Tuple<int, int>>()
            {
                Tuple.Create(615, 5523), //Vägrenbredd - Vägren per kantväg per partiell sidoväg
                Tuple.Create(793, 11431)//Körfältsbredd- Filbredd per körbana per partiell sidoväg
            };

            // Pairs are tried in order. The first feature type that exists and has the attribute
            // type supplies the result.
            foreach (Tuple<int, int> t in l)
            {
                QuadriFeatureTypeItem ft;
                if (featureTypes.TryGetValue(t.Item1, out ft))
                {
                    var attributeTypes = ft.AttributeTypes;
                    var find = attributeTypes.Find(t.Item2);
                    if(find != null)
                        return find;
                }
            }

            return null;
        }
    }
}
