/*
 * Serializer for the alignment design task type. SetupDefinition builds a versioned type
 * definition with an icon, a fixed property list and the conversion-file properties. Instance
 * members then read and write task properties through the base class helpers. Beside the typed
 * properties, the string indexer stores arbitrary named values directly in TaskProperties and
 * keeps their names in one comma-separated string under ALIGNMENTHISTORYKEYS. The history-key
 * members all work on that list, so it must stay in step with the stored values. Conversion-file
 * members forward to a ConversionFileProperties helper that wraps this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Specifically defines and accesses the properties of an <see cref="AlignmentTaskSerializer"/>
    /// </summary>
    /// <remarks>
    /// Also handles the serialization and deserialization of the properties
    /// </remarks>
    public class AlignmentTaskSerializer : CalculationBasisTaskSerializerBase, IConversionFileSerializer,IFeatureTemplateSerializer, IGenericAttribute, IPhase
    {
        private static readonly TaskPropertyDefinition m_AlignmentHistoryKeysPropDef = new TaskPropertyDefinition("ALIGNMENTHISTORYKEYS", Resources.ALIGNMENTHISTORY_PROPERTY_CAPTION, Resources.ALIGNMENTHISTORY_PROPERTY_DESCRIPTION, TaskPropertyType.String, false, false);
        /// <summary>
        /// Reuses the alignment history caption and description resources, but it is a separate
        /// StringList property stored under its own key.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AlternativesPropDef = new TaskPropertyDefinition("ALTERNATIVES", Resources.ALIGNMENTHISTORY_PROPERTY_CAPTION, Resources.ALIGNMENTHISTORY_PROPERTY_DESCRIPTION, TaskPropertyType.StringList, false, false);
        private static readonly TaskPropertyDefinition m_OutputFeatureTypeIdPropDef = new TaskPropertyDefinition("OUTPUT_FEATURETYPE_ID", Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION, Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
        private static readonly TaskPropertyDefinition m_Phase = new TaskPropertyDefinition("PHASE", Resources.PHASE_PROPERTY_CAPTION, Resources.MEDIUM_PROPERTY_CAPTION, TaskPropertyType.String);
        private static readonly TaskPropertyDefinition m_PossibleFeatureTypeIdsPropDef = new TaskPropertyDefinition("POSSIBLE_FEATURE_TYPES", Resources.POSSIBLE_FEATURETYPES_PROPERTY_CAPTION, Resources.LandUsePlanning_PossiblePlanTypes_PROPERTY_DESCRIPTION, TaskPropertyType.IntegerList, false);
        private static readonly TaskPropertyDefinition m_CreationModePropDef = new TaskPropertyDefinition("CREATION_MODE", Resources.CreationMode_PROPERTY_CAPTION, Resources.CreationMode_PROPERTY_DESCRIPTION, new [] {
                                    new TaskPropertyEnumValue((int)CreationModes.Unknown, Resources.CreationMode_Unknown),
                                    new TaskPropertyEnumValue((int)CreationModes.FeatureTemplate, Resources.CreationMode_FeatureTemplate),
                                    new TaskPropertyEnumValue((int)CreationModes.SelectedFeatureType, Resources.CreationMode_SelectedFeatureType),
                                    new TaskPropertyEnumValue((int)CreationModes.ConnectToExisting, Resources.CreationMode_ConnectToExisting)
                                   }, true);
        private static readonly TaskPropertyDefinition m_QuadriXmlFeatureTemplatePropDef = new TaskPropertyDefinition("QUADRI_XML_FEATURE_TEMPLATE", Resources.QuadriXmlTemplateFile_PROPERTY_CAPTION, Resources.QuadriXmlTemplateFile_PROPERTY_DESCRIPTION, TaskPropertyType.Attachment, false, false);
        private static readonly TaskPropertyDefinition m_NetworkFeaturesToBeCopiedPropDef = new TaskPropertyDefinition("NETWORK_FEATURES_TO_BE_COPIED", Resources.NETWORK_FEATURES_TO_BE_COPIED_PROPERTY_CAPTION, Resources.NETWORK_FEATURES_TO_BE_COPIED_PROPERTY_DESCRIPTION, TaskPropertyType.IntegerList, false);

        private static readonly TaskPropertyDefinition m_GenericProperties = new TaskPropertyDefinition("GenericProperties", Resources.GENERIC_PROPERTY_CAPTION, Resources.GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);

        /// <summary>
        /// Tag string used for identifying alignment task serializer
        /// </summary>
        public const string TAG = "AlignmentDesign";
        /// <summary>
        /// The same key string given to m_AlignmentHistoryKeysPropDef. The raw TaskProperties calls
        /// use this constant, while Get/SetStringProperty use the definition, and both address the
        /// key list.
        /// </summary>
        private const string ALIGNMENTHISTORYKEYS_PROPERTY = "ALIGNMENTHISTORYKEYS";
        private readonly ConversionFileProperties m_ConversionFileProperties;

        /// <summary>
        /// Passed as the type definition's version in SetupDefinition.
        /// </summary>
        static readonly Version m_CurrentVersion = new Version(2, 0);

        /// <summary>
        /// A constructor for base classes
        /// </summary>
        public AlignmentTaskSerializer() : base(SetupDefinition(), false)
        {
            // Created after the base constructor has run and given this instance. Every
            // conversion-file member below delegates to it.
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }

        public bool AlignmentHistoryExist(string key)
        {
            // This is an exact, case-sensitive match against the split key list. For example, the
            // stored "ROAD,RAIL" gives ["ROAD","RAIL"], so "RAIL" is found. An empty list splits
            // to [""], so an empty key also counts as existing. Reading AlignmentHistoryKeys may
            // first create the key property.
            var index = Array.IndexOf(AlignmentHistoryKeys, key);
            return index != -1;
        }

        public string GenericProperties
        {
            get
            {
                return base.GetStringProperty(m_GenericProperties);
            }
            set
            {
                base.SetStringProperty(m_GenericProperties, value);
            }
        }

        /// <summary>
        /// Accesses properties by key, key = 'ROAD', 'RAIL', 'ALIGNMENTKEY' and so on
        /// </summary>
        /// <param name="key">the name of the wanted property</param>
        /// <returns>Stores a property that is not handled here</returns>
        public string this[string key]
        {
            get
            {
                EnsureTaskPropertiesPresent();

                // Keys that were never stored return null rather than throwing.
                return (TaskProperties.ContainsStringProperty(key)) ? TaskProperties.get_StringProperties(key) : null;
            }
            set
            {
                // A key already listed is updated in place, or removed when the value is null or
                // empty. An unlisted key is appended to the list and stored even when the value is
                // null or empty.
                if (this.AlignmentHistoryExist(key))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        RemoveAlignmentHistory(key);
                    }
                    else
                    {
                        TaskProperties.set_StringProperties(key, value);
                    }
                }
                else
                {
                    AddNewAlignmentHistory(key, value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the phase to which this task is applicable
        /// </summary>
        public string Phase
        {
            get
            {
                var basePhase = base.GetStringProperty(m_Phase);
                return basePhase ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.P99);
            }

            set
            {
                base.SetStringProperty(m_Phase, value);
            }
        }

        /// <summary>
        /// Gets the Keys that refers to the history of the Alignment
        /// </summary>
        /// <value>
        /// Gets the Keys as an array
        /// </value>
        /// <remarks>
        /// The separating character is the comma (',')
        /// </remarks>
        public string[] AlignmentHistoryKeys
        {
            get
            {
                // Reading has a side effect: when the key list property is absent, an empty string
                // is written first so that Split always has a value to work on. For example, ""
                // splits to [""], and "ROAD,RAIL" splits to ["ROAD","RAIL"].
                if (!TaskProperties.ContainsStringProperty(ALIGNMENTHISTORYKEYS_PROPERTY))
                {
                    TaskProperties.set_StringProperties(ALIGNMENTHISTORYKEYS_PROPERTY, "");
                }
                var alignmentHistoryKeysAsArray = GetStringProperty(m_AlignmentHistoryKeysPropDef).Split(',');
                return alignmentHistoryKeysAsArray;
            }
        }

        /// <summary>
        /// Access to the output featuretype id for this task
        /// </summary>
        public int OutputFeatureTypeId
        {
            // An unset feature type id reads as 0.
            get { return GetIntegerProperty(m_OutputFeatureTypeIdPropDef) ?? 0; }
            set { SetIntegerProperty(m_OutputFeatureTypeIdPropDef, value); }
        }

        /// <summary>
        /// Access to properly access the possible feature type IDs
        /// </summary>
        public List<int> PossibleFeatureTypeIds
        {
            get { return GetIntegerListProperty(m_PossibleFeatureTypeIdsPropDef); }
            set { SetIntegerListProperty(m_PossibleFeatureTypeIdsPropDef, value); }
        }

        /// <summary>
        /// Access to properly access the LandUsePlanning specific properties
        /// </summary>
        public List<string> Alternatives
        {
            get { return GetStringListProperty(m_AlternativesPropDef); }
            set { SetStringListProperty(m_AlternativesPropDef, value); }
        }

        /// <summary>
        /// Gets the number of alternative definition plans
        /// </summary>
        public int AlternativeCount
        {
            // An absent alternatives list counts as zero entries.
            get { return GetStringListCount(m_AlternativesPropDef) ?? 0; }
            set { SetStringListCount(m_AlternativesPropDef, value); }
        }

        /// <summary>
        /// Gets the alternative, stored at a certain index, from the list of alternatives
        /// </summary>
        /// <param name="index">Index for the alternative definition plan</param>
        /// <returns>Alternative definition plan</returns>
        public string GetAlternative(int index)
        {
            return base.GetStringListItem(m_AlternativesPropDef, index);
        }

        /// <summary>
        /// Sets the value (a alternative definition plan) for a given index in the list of alternative definition plans
        /// </summary>
        /// <param name="index">Index for the alternative definition plan</param>
        /// <param name="value">Alternative definition plan</param>
        public void SetAlternative(int index, string value)
        {
            base.SetStringListItem(m_AlternativesPropDef, index, value);
        }

        /// <summary>
        /// Removes a alternative definition plan
        /// </summary>
        /// <param name="index">Index for the alternative definition plan in the list of alternatives</param>
        public void RemoveAlternative(int index)
        {
            base.RemoveItemFromStringList(m_AlternativesPropDef, index);
        }

        /// <summary>
        /// Reached only when AlignmentHistoryExist found no match, so the indexer does not append a
        /// key that is already listed. For example, "ROAD" plus key "RAIL" becomes "ROAD,RAIL", and
        /// an empty list becomes just "RAIL".
        /// </summary>
        private void AddNewAlignmentHistory(string key, string value)
        {
            var alignmentHistoryKeysFromProperty = TaskProperties.get_StringProperties(ALIGNMENTHISTORYKEYS_PROPERTY);
            if (string.IsNullOrEmpty(alignmentHistoryKeysFromProperty))
            {
                alignmentHistoryKeysFromProperty = key;
            }
            else
            {
                alignmentHistoryKeysFromProperty = alignmentHistoryKeysFromProperty + ',' + key;
            }
            SetStringProperty(m_AlignmentHistoryKeysPropDef, alignmentHistoryKeysFromProperty);
            TaskProperties.set_StringProperties(key, value);
        }

        private void RemoveAlignmentHistory(string key)
        {
            // Nothing changes when the key has no stored string value, even if its name is in the
            // list.
            if (TaskProperties.ContainsStringProperty(key))
            {
                var alignmentHistoryKeysArray = AlignmentHistoryKeys;
                // The indexer calls this only after AlignmentHistoryExist matched the key, so the
                // index here is never -1.
                var index = Array.IndexOf(alignmentHistoryKeysArray, key);
                var startOfIndex = 0;
                var k = 0;
                // Sums each earlier entry's length plus its comma to find where the key starts in
                // the joined string. For "ROAD,RAIL,SEA" and key "RAIL", the index is 1 and
                // startOfIndex is 4+1=5.
                if (index > 0)
                {
                    do
                    {
                        startOfIndex += alignmentHistoryKeysArray[k].Length + 1;
                        k++;
                    } while (k < index);
                }
                var alignmentHistoryKeys = GetStringProperty(m_AlignmentHistoryKeysPropDef);
                // At the front, the key is cut together with its trailing comma when others
                // follow: "ROAD,RAIL" minus "ROAD" is Remove(0,5), giving "RAIL". When it is the
                // only key, just the key is cut, Remove(0,4), giving "".
                if (index == 0)
                {
                    int removeCount;
                    if (alignmentHistoryKeysArray.Length > 1)
                    {
                        removeCount = key.Length + 1;
                    }
                    else
                    {
                        removeCount = key.Length;
                    }
                    alignmentHistoryKeys = alignmentHistoryKeys.Remove(startOfIndex, removeCount);
                }
                else
                {
                    // Later keys are cut together with the comma before them: "ROAD,RAIL,SEA"
                    // minus "RAIL" is Remove(4,5), giving "ROAD,SEA".
                    alignmentHistoryKeys = alignmentHistoryKeys.Remove(startOfIndex - 1, key.Length + 1);
                }
                SetStringProperty(m_AlignmentHistoryKeysPropDef, alignmentHistoryKeys);
                // The value is blanked rather than deleted, so the indexer getter may still find
                // the key and return "" instead of null.
                TaskProperties.set_StringProperties(key, "");
            }
        }

        /// <summary>
        /// These four members forward unchanged to the ConversionFileProperties helper created in
        /// the constructor.
        /// </summary>
        public string ConversionFileToMakeResult
        {
            get
            {
                return m_ConversionFileProperties.ConversionFileToMakeResult;
            }
        }

        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);
        }

        public string ConversionFileToGetInput
        {
            get
            {
                return m_ConversionFileProperties.ConversionFileToGetInput;
            }
        }

        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);
        }

        public string QuadriXmlTemplateFile
        {
            get
            {
                // Resolves the stored attachment to its full file path through the base helper
                // rather than returning the raw property value.
                return GetFullPathOfAttachment(m_QuadriXmlFeatureTemplatePropDef);
            }
        }

        public HashSet<int> NetworkFeaturesToBeCopied
        {
            get
            {
                // Returns a new set on each call, so duplicate ids collapse (for example [3,3,5]
                // becomes {3,5}). Changing the set does not update the task. A missing list gives
                // null, not an empty set.
                var copiedFeatureIds = base.GetIntegerListProperty(m_NetworkFeaturesToBeCopiedPropDef);
                if (copiedFeatureIds!=null)
                {
                    return new HashSet<int>(copiedFeatureIds);
                }
                return null;
            }
        }

        /// <summary>
        /// Only 0 to 3 are distinct values; every other member below is an alias of one of them, so
        /// comparisons treat aliases as equal.
        /// </summary>
        public enum CreationModes
        {
            Unknown = 0,
            FeatureTemplate = 1,
            SelectedFeatureType = 2,
            ConnectToExisting = 3,

            // Files of other versions name some values by other names: those stand for the same value.
            TemplateQuadriXml = FeatureTemplate,
            ImportFromQuaidri = FeatureTemplate,
            TemplateUserInput = SelectedFeatureType,
            ExistingDesignline = SelectedFeatureType,
            None = Unknown,
            FromFeatureTemplate = FeatureTemplate,
            FromSelectedFeatureType = SelectedFeatureType,
            UserDefined = SelectedFeatureType,
            ConnectToExistingFeature = ConnectToExisting
        }

        public CreationModes CreationMode
        {
            get
            {
                // A missing enum property reads as Unknown. IsDefined checks the raw number, so
                // any stored value outside 0 to 3 (for example 7) also becomes Unknown instead of
                // an undeclared enum value.
                var propertyValue = GetEnumProperty(m_CreationModePropDef)?.Value ?? (int)CreationModes.Unknown;
                return (System.Enum.IsDefined(typeof(CreationModes), propertyValue)) ? (CreationModes)propertyValue : CreationModes.Unknown;
            }
            set
            {
                // The mode is stored as its int value, so assigning an alias writes the same
                // number as its target.
                base.SetEnumProperty(m_CreationModePropDef, (int)value);
            }
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // The same SVG resource is both rendered to a 16x16 bitmap icon here and passed raw to
            // the definition below. Because this static method runs for every constructed
            // instance, each instance renders its own image.
            var image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingAlignment_svg", ConfigurationResources.ModelingAlignment_svg, 16, 16);

            var definition = new TaskTypeDefinition(TAG, Resources.AlignmentTaskSerializer_NAME,
                Resources.AlignmentTaskSerializer_DESCRIPTION,
                image,
                ConfigurationResources.ModelingAlignment_svg,
                new [] {  m_Phase, m_AlignmentHistoryKeysPropDef, m_AlternativesPropDef, m_OutputFeatureTypeIdPropDef, m_CreationModePropDef, m_QuadriXmlFeatureTemplatePropDef, m_GenericProperties }, 
                null, false, m_CurrentVersion);
            // Adds the conversion-file property definitions to this same definition, so the
            // ConversionFileProperties helper can read and write them on this task.
            ConversionFileProperties.SetupDefinitions(definition);
            return definition;
        }
    }
}
