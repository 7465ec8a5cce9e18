/*
 * Declares the "ClassificationLocation" task type with two string-list properties and presents
 * each one as a Dictionary<int, string>. Each dictionary is stored as a flat list of alternating
 * items: an integer key as text, then its value. Both getters rebuild the dictionary from that
 * list, and both setters flatten it back. An empty dictionary is stored as null. The two property
 * definitions are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO.Properties;
using System.Globalization;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// The class used to de-stringify a script task for the NP auto-loc tool
    /// </summary>
    public class ClassificationLocationTaskSerializer : TaskSerializerBase
    {
        #region Fields

        /// <summary>
        /// The only allowed value for the TYPE attribute in 'ACTION' elements in script files with this type.
        /// </summary>
        public const string TAG = "ClassificationLocation";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Returns a definition of the task type for tasks of this type.
        /// </summary>
        /// <returns>The created definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The static definitions used here are initialized before any instance exists, so they
            // are already set when this runs.
            return new TaskTypeDefinition(
                            TAG,
                            Resources.ClassificationLocation_NAME,
                            Resources.ClassificationLocation_DESCRIPTION,
                            ConfigurationResources.CreateNetworkLocations_16,
                            new[] { m_defaultLocationFeatureCodesPropDef, m_defaultLocationFeatureDesriptionsPropDef });
        }


        #endregion

        #region properties


        /// <summary>
        /// The name, the caption and the description are all the same literal. The StringList type
        /// lets the property hold the flattened key/value list.
        /// </summary>
        private static readonly TaskPropertyDefinition m_defaultLocationFeatureCodesPropDef = new TaskPropertyDefinition(
                       "DefaultLocationFeatureCodes",
                       "DefaultLocationFeatureCodes",
                       "DefaultLocationFeatureCodes",
                       TaskPropertyType.StringList, false, true);

        /// <summary>
        /// The spelling "Desriptions" is kept as it stands. Both accessors of
        /// DefaultLocationFeatureDescriptions use this same definition object, so they always read
        /// and write the same entry.
        /// </summary>
        private static readonly TaskPropertyDefinition m_defaultLocationFeatureDesriptionsPropDef = new TaskPropertyDefinition(
               "DefaultLocationFeatureDesriptions",
               "DefaultLocationFeatureDesriptions",
               "DefaultLocationFeatureDesriptions",
               TaskPropertyType.StringList, false, true);


        /// <summary>
        /// Even indices of the stored list hold keys and odd indices hold values. For example,
        /// ["3","Road","8","Rail"] becomes {3:"Road", 8:"Rail"}.
        /// </summary>
        public Dictionary<int, string> DefaultLocationFeatureCodes
        {
            get
            {
                List<string> asStringList = GetStringListProperty(m_defaultLocationFeatureCodesPropDef);
                // A missing list, or one with a single item, gives null rather than an empty
                // dictionary.
                if (asStringList == null || asStringList.Count < 2) return null;
                Dictionary<int, string> fCodes = new Dictionary<int, string>(asStringList.Count / 2);

                // Integer division drops a trailing unpaired item. A list of 5 items yields 2
                // pairs, and the item at index 4 is ignored.
                for (int i = 0; i < asStringList.Count / 2; ++i)
                {
                    string key = asStringList[2 * i];
                    string value = asStringList[2 * i + 1];
                    // A key that is not an integer throws here. The indexer assignment lets a
                    // repeated key overwrite the earlier one, so ["7","A","7","B"] gives {7:"B"}.
                    fCodes[System.Int32.Parse(key)] = value;
                }

                return fCodes;
            }
            set
            {
                // Both null and an empty dictionary clear the property by storing null.
                if (value == null || value.Count < 1)
                {
                    SetStringListProperty(m_defaultLocationFeatureCodesPropDef, null);
                }
                else
                {
                    // Keys are written with the invariant culture, so -5 is written as "-5"
                    // whatever the current culture is.
                    CultureInfo inv = CultureInfo.InvariantCulture;
                    List<string> asList = new List<string>(value.Count * 2);
                    // Each key is followed at once by its value, in the dictionary's enumeration
                    // order. This keeps the even/odd layout that the getter expects.
                    foreach (KeyValuePair<int, string> kvp in value)
                    {
                        asList.Add(kvp.Key.ToString(inv));
                        asList.Add(kvp.Value);
                    }
                    SetStringListProperty(m_defaultLocationFeatureCodesPropDef, asList);
                }

            }
        }

        /// <summary>
        /// Uses the same pair encoding as DefaultLocationFeatureCodes, but stores it under its own
        /// separate property definition.
        /// </summary>
        public Dictionary<int, string> DefaultLocationFeatureDescriptions
        {
            get
            {
                List<string> asStringList = GetStringListProperty(m_defaultLocationFeatureDesriptionsPropDef);
                if (asStringList == null || asStringList.Count < 2) return null;
                Dictionary<int, string> fCodes = new Dictionary<int, string>(asStringList.Count / 2);

                for (int i = 0; i < asStringList.Count / 2; ++i)
                {
                    string key = asStringList[2 * i];
                    string value = asStringList[2 * i + 1];
                    fCodes[System.Int32.Parse(key)] = value;
                }

                return fCodes;
            }
            set
            {
                if (value == null || value.Count < 1)
                {
                    SetStringListProperty(m_defaultLocationFeatureDesriptionsPropDef, null);
                }
                else
                {
                    CultureInfo inv = CultureInfo.InvariantCulture;
                    List<string> asList = new List<string>(value.Count * 2);
                    foreach (KeyValuePair<int, string> kvp in value)
                    {
                        asList.Add(kvp.Key.ToString(inv));
                        asList.Add(kvp.Value);
                    }
                    SetStringListProperty(m_defaultLocationFeatureDesriptionsPropDef, asList);
                }

            }
        }

        #endregion


    }
}
