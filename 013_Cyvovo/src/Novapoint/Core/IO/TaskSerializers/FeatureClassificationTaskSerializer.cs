/*
 * Declares the "FeatureClassification" task type with eight properties: a selected node, three
 * running numbers, two booleans, a tolerance and a node path. The typed getters fill in defaults
 * when a property is missing. Functional and constructive numbers default to 1, the component
 * number to -1, increasing-to-north to true, same-number-at-location to false and the tolerance to
 * 0.1. ClassificationNodePath is stored as a flat string list of alternating key and value items
 * and is rebuilt into pairs on read. All setters write their value without checking it.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// The class used to de-stringify a script task for the NP Feature Classification Assistant
    /// </summary>
    public class FeatureClassificationTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// Does nothing itself. The type definition comes from InitializeDefinition.
        /// </summary>
        public FeatureClassificationTaskSerializer()
        { }

        #region Fields

        /// <summary>
        /// The only allowed value for the TYPE attribute in 'ACTION' elements in script files with this type.
        /// </summary>
        public const string TAG = "FeatureClassification";

        /// <summary>
        /// Returns a definition of the task type for tasks of this type.
        /// </summary>
        /// <returns>The created definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The array order is the order in which the eight properties appear in the definition.
            return new TaskTypeDefinition(
                            TAG,
                            Resources.FeatureClassification_NAME,
                            Resources.FeatureClassification_DESC,
                            ConfigurationResources.Classify_features_along_Network_16,
                            new[] {
                            m_selectedClassificationNodePropertyDefinition,
                            m_funcRNPropertyDefinition,
                            m_consRNPropertyDefinition,
                            m_compRNPropertyDefinition,
                            m_IncreasingRNToNorthPropertyDefinition,
                            m_useSameRNForObjsAtSameLocationPropertyDefininition,
                            m_sameNetLocTolPropertyDefininition,
                            m_classificationNodePathPropertyDefininition });
        }


        #endregion

        #region properties

        /// <summary>
        /// Holds the text returned by LastSelectedClassificaitonNode.
        /// </summary>
        private static readonly TaskPropertyDefinition m_selectedClassificationNodePropertyDefinition = new TaskPropertyDefinition(
                       "SELECTED_CLASSIFICATION_NODE",
                       Resources.SELECTED_CLASSIFICATION_NODE_CAP,
                       Resources.SELECTED_CLASSIFICATION_NODE_DES,
                       TaskPropertyType.String, true, false);

        /// <summary>
        /// An Integer property. FunctionalRN reads it and defaults to 1 when it is absent.
        /// </summary>
        private static readonly TaskPropertyDefinition m_funcRNPropertyDefinition = new TaskPropertyDefinition(
                        "FUNCTIONAL_RN",
                        Resources.FUNCTIONAL_RN_CAP,
                        Resources.FUNCTIONAL_RN_DES,
                        TaskPropertyType.Integer, true, true);

        private static readonly TaskPropertyDefinition m_consRNPropertyDefinition = new TaskPropertyDefinition(
                        "CONSTRUCTIVE_RN",
                        Resources.CONSTRUCTIVE_RN_CAP,
                        Resources.CONSTRUCTIVE_RN_DES,
                        TaskPropertyType.Integer, true, true);

        /// <summary>
        /// The default for this number, -1, differs from the functional and constructive defaults.
        /// </summary>
        private static readonly TaskPropertyDefinition m_compRNPropertyDefinition = new TaskPropertyDefinition(
                        "COMPONENT_RN",
                        Resources.COMPONENT_RN_CAP,
                        Resources.COMPONENT_RN_DES,
                        TaskPropertyType.Integer, true, true);

        private static readonly TaskPropertyDefinition m_IncreasingRNToNorthPropertyDefinition = new TaskPropertyDefinition(
                        "INCREASINGRNTONORTH",
                        Resources.INCREASINGRNTONORTH_CAP,
                        Resources.INCREASINGRNTONORTH_DES,
                        TaskPropertyType.Boolean, true, true);

        private static readonly TaskPropertyDefinition m_useSameRNForObjsAtSameLocationPropertyDefininition = new TaskPropertyDefinition(
                        "SAME_RN_FOR_OBJS_AT_SAME_NETLOC",
                        Resources.SAME_RN_FOR_OBJS_AT_SAME_NETLOC_CAP,
                        Resources.SAME_RN_FOR_OBJS_AT_SAME_NETLOC_DES,
                        TaskPropertyType.Boolean, true, true);

        /// <summary>
        /// A Double property. SameNetLocTolerance reads it and gives 0.1 when it is absent.
        /// </summary>
        private static readonly TaskPropertyDefinition m_sameNetLocTolPropertyDefininition = new TaskPropertyDefinition(
                        "SAME_NETLOC_TOL",
                        Resources.SAME_NETLOC_TOL_CAP,
                        Resources.SAME_NETLOC_TOL_DES,
                        TaskPropertyType.Double, true, true);

        /// <summary>
        /// The name, the caption and the description are the same literal. The StringList holds the
        /// flattened pairs of ClassificationNodePath.
        /// </summary>
        private static readonly TaskPropertyDefinition m_classificationNodePathPropertyDefininition = new TaskPropertyDefinition(
                        "CLASSIFICATION_NODE_PATH",
                        "CLASSIFICATION_NODE_PATH",
                        "CLASSIFICATION_NODE_PATH", TaskPropertyType.StringList, false, false);


        /// <summary>
        /// A list of strings in order gipId(string), networkGiuid(string), etc
        /// </summary>
        public List<KeyValuePair<string, string>> ClassificationNodePath
        {
            get
            {
                List<string> gipIdsAndNames = GetStringListProperty(m_classificationNodePathPropertyDefininition);
                // Only a missing or empty list gives null. A list with one item passes this check
                // and yields an empty result, because the pair count becomes 0.
                if (gipIdsAndNames == null || gipIdsAndNames.Count == 0) return null;

                // Integer division drops a trailing unpaired item. 5 items give 2 pairs.
                int count = gipIdsAndNames.Count / 2;
                List<KeyValuePair<string, string>> res = new List<KeyValuePair<string, string>>(count);

                for (int i = 0; i < count; i = i + 1)
                {
                    // Keys and values are copied as strings without parsing, and the stored order
                    // is kept.
                    res.Add(new KeyValuePair<string, string>(gipIdsAndNames[i * 2], gipIdsAndNames[i * 2 + 1]));
                }
                return res;
            }
            set
            {
                if (value == null || value.Count == 0)
                {
                    // A null or empty path removes the property entirely rather than storing an
                    // empty list.
                    RemoveProperty(m_classificationNodePathPropertyDefininition);
                    return;
                }
                List<string> gipIdsAndNames = new List<string>(value.Count + 2);
                // Each key is followed by its value, matching the even/odd layout that the getter
                // reads.
                foreach (KeyValuePair<string, string> kvp in value)
                {
                    gipIdsAndNames.Add(kvp.Key);
                    gipIdsAndNames.Add(kvp.Value);
                }
                SetStringListProperty(m_classificationNodePathPropertyDefininition, gipIdsAndNames);
            }
        }


        public bool UseSameRunningNumberAtSameNetLoc
        {
            get
            {
                bool? useSameRNForObjsAtSameLocation = GetBooleanProperty(m_useSameRNForObjsAtSameLocationPropertyDefininition);
                // An unset value reads as false.
                if (useSameRNForObjsAtSameLocation == null) return false;
                return useSameRNForObjsAtSameLocation.Value;
            }
            set
            {
                SetBooleanProperty(m_useSameRNForObjsAtSameLocationPropertyDefininition, value);
            }
        }
        public double SameNetLocTolerance
        {
            get
            {
                double? sameNetLocTol = GetDoubleProperty(m_sameNetLocTolPropertyDefininition);
                // If no tolerance is stored, 0.1 is returned.
                if (sameNetLocTol == null) return 0.1;
                return sameNetLocTol.Value;
            }
            set
            {
                SetDoubleProperty(m_sameNetLocTolPropertyDefininition, value);
            }
        }

        public string LastSelectedClassificaitonNode
        {
            get
            {
                // The property name "LastSelectedClassificaitonNode" is used as it stands.
                return GetStringProperty(m_selectedClassificationNodePropertyDefinition);
            }
            set
            {
                SetStringProperty(m_selectedClassificationNodePropertyDefinition, value);
            }
        }

        public int FunctionalRN
        {
            get
            {
                int? value = GetIntegerProperty(m_funcRNPropertyDefinition);
                // If no value is stored, 1 is returned.
                return (value.HasValue ? value.Value : 1);
            }
            set
            {
                SetIntegerProperty(m_funcRNPropertyDefinition, value);
            }
        }
        public int ConstructiveRN
        {
            get
            {
                int? value = GetIntegerProperty(m_consRNPropertyDefinition);
                // If no value is stored, 1 is returned.
                return (value.HasValue ? value.Value : 1);
            }
            set
            {
                SetIntegerProperty(m_consRNPropertyDefinition, value);
            }
        }
        public int ComponentRN
        {
            get
            {
                int? value = GetIntegerProperty(m_compRNPropertyDefinition);
                // If no value is stored, -1 is returned, unlike the other two running numbers.
                return (value.HasValue ? value.Value : -1);
            }
            set
            {
                SetIntegerProperty(m_compRNPropertyDefinition, value);
            }
        }
        public bool IncreasingRNToNorth
        {
            get
            {
                bool? value = GetBooleanProperty(m_IncreasingRNToNorthPropertyDefinition);
                // Missing counts as true. Only an explicitly stored false makes this return false.
                return (value == null || value.Value);
            }
            set
            {
                SetBooleanProperty(m_IncreasingRNToNorthPropertyDefinition, value);
            }
        }

        #endregion


    }
}
