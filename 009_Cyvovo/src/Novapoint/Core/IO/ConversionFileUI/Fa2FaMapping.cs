/*
 * Builds and edits the value mapping rules of one attribute conversion row and writes them back to
 * it, all from the constructor. The constructor picks one of four mapping kinds from whether the
 * source and destination attributes have enumeration rows. It fills a list of MapValue rows with
 * defaults and the row's saved rules, then opens the matching dialog on that list and on the
 * collected source and destination choices. The populate methods share the SourceValues and
 * DestinationValues dictionaries, which they fill as a side effect. The constructor reads those
 * dictionaries both for the dialog lists and, on save, to turn chosen enum pids back into keys.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.ConversionSet;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public class Fa2FaMapping
    {
        /// <summary>
        /// Named source-to-destination: Value means free values, Enum means the attribute has
        /// enumeration rows; chosen by SetMappingType.
        /// </summary>
        private enum MappingType
        {
            Value2Enum,
            Enum2Value,
            Enum2Enum,
            Value2Value
        }

        private readonly AttributeTypesRow m_sourceAttribute;
        private readonly AttributeTypesRow m_destinationAttribute;
        private readonly FA2FAsRow m_fa2Fa;
        private readonly QuadriModel m_sourceModel;

        private MappingType m_mappingType;

        /// <summary>
        /// Choice lists keyed by what a MapValue row stores: the enum pid for enum sides, the text
        /// itself for value sides, and the enum key for Enum2Value destinations. Values are
        /// EnumsRow, string, or bool false for Boolean destinations.
        /// </summary>
        private Dictionary<string, object> SourceValues { get; set; }
        private Dictionary<string, object> DestinationValues { get; set; }

        public Fa2FaMapping(AttributeTypesRow sourceAttribute, AttributeTypesRow destinationAttribute, FA2FAsRow fa2Fa, QuadriModel sourceModel)
        {
            m_sourceAttribute = sourceAttribute;
            m_destinationAttribute = destinationAttribute;
            m_fa2Fa = fa2Fa;
            m_sourceModel = sourceModel;
            SourceValues = new Dictionary<string, object>();
            DestinationValues = new Dictionary<string, object>();
            if (!SetMappingType())
                return;
            var mapValues = PopulateMapValues();
            if (mapValues == null)
                return;
            var sourceValueList = new BindingList<object>(SourceValues.Values.ToList());
            var destinationValueList = new BindingList<object>(DestinationValues.Values.ToList());
            Form mapForm;
            switch (m_mappingType)
            {
                case MappingType.Value2Enum:
                    mapForm = new MapValueToEnum(mapValues, sourceValueList, destinationValueList);
                    break;
                case MappingType.Enum2Value:
                    mapForm = new MapEnumToValue(mapValues, sourceValueList);
                    break;
                case MappingType.Enum2Enum:
                    mapForm = new MapEnumToEnum(mapValues, sourceValueList, destinationValueList);
                    break;
                case MappingType.Value2Value:
                    mapForm = new MapValueToValue(mapValues, sourceValueList, destinationValueList);
                    break;
                default:
                    return;
            }
            // Cancelling leaves the row's saved rules untouched and discards the dialog rows.
            if (mapForm.ShowDialog() != DialogResult.OK)
                return;
            // Rules are rebuilt only from the dialog rows, so saved rules that were skipped while
            // populating because their enum no longer resolves are dropped here.
            fa2Fa.MappingValues.Clear();
            foreach (var mapValue in mapValues)
            {
                if(mapValue.DestinationValue == null || mapValue.SourceValue == null)
                    continue;
                // Text and Number destinations (no legal values), and Enum2Value rules, store the destination
                // string as entered; the other cases translate an enum id to its key.
                if (m_mappingType == MappingType.Value2Value || m_mappingType == MappingType.Enum2Value)
                {
                    fa2Fa.MappingValues.Add(new MappingValue(mapValue.SourceValue, mapValue.DestinationValue));
                }
                else
                {
                    object destinationValue;
                    // For Value2Enum and Enum2Enum the row destination is an enum pid, looked up
                    // in DestinationValues and saved as that enum's key; a row ("road", "7") whose
                    // pid 7 has key "K" is saved as ("road", "K"). Rows whose destination matches
                    // no enum row are not saved. The source is saved unchanged, so Enum2Enum
                    // sources stay as pids.
                    if (DestinationValues.TryGetValue(mapValue.DestinationValue, out destinationValue) && destinationValue is EnumsRow)
                    {
                        var destinationEnumRow = destinationValue as EnumsRow;
                        fa2Fa.MappingValues.Add(new MappingValue(mapValue.SourceValue, destinationEnumRow.Key));
                    }
                }
            }
            // Marks the row as edited so its state reflects the new rules; the check is needed
            // because DataRow.SetModified throws on rows that are not Unchanged, such as Added or
            // Modified ones.
            if (fa2Fa.RowState == DataRowState.Unchanged)
            {
                fa2Fa.SetModified();
            }
        }

        /// <summary>
        /// Both sides with enums gives Enum2Enum, only the source Enum2Value, only the destination
        /// Value2Enum, neither Value2Value; it returns true in every case.
        /// </summary>
        private bool SetMappingType()
        {
            EnumsRow[] sourceEnums = m_sourceAttribute.GetEnumsRows();
            EnumsRow[] destinationEnums = m_destinationAttribute.GetEnumsRows();
            if (sourceEnums.Length != 0 && destinationEnums.Length != 0)
            {
                m_mappingType = MappingType.Enum2Enum;
            }
            else if (sourceEnums.Length != 0)
            {
                m_mappingType = MappingType.Enum2Value;
            }
            else if (destinationEnums.Length != 0)
            {
                m_mappingType = MappingType.Value2Enum;
            }
            else
            {
                m_mappingType = MappingType.Value2Value;
            }
            return true;
        }

        private BindingList<MapValue> PopulateMapValues()
        {
            switch (m_mappingType)
            {
                case MappingType.Value2Enum:
                    return PopulateDefaultValue2Enums();
                case MappingType.Enum2Value:
                    return PopulateDefaultEnum2Values();
                case MappingType.Enum2Enum:
                    return PopulateDefaultEnum2Enums();
                case MappingType.Value2Value:
                    return PopulateDefaultValue2Values();
            }
            return null;
        }

        /// <summary>
        /// Value2Value rows come only from saved rules, while model values are only offered as
        /// source choices. A saved rule whose destination already has a row merges into it only if
        /// that row is unchanged, but rows built with the object initializer have null originals
        /// and count as changed once they hold a value, so each saved rule gets its own row: saved
        /// A→X then B→X give rows A→X and B→X.
        /// </summary>
        private BindingList<MapValue> PopulateDefaultValue2Values()
        {
            BindingList<MapValue> fa2FaTableMapItems = new BindingList<MapValue>();
            List<string> sourceValues = GetValuesFromModel();
            if (sourceValues != null)
            {
                foreach (var sourceValue in sourceValues)
                {
                    // Dictionary.Add throws on a repeated key, so this relies on the model values
                    // being distinct and being added before anything else.
                    SourceValues.Add(sourceValue,sourceValue);
                }
            }

            foreach (var mappingValue in m_fa2Fa.MappingValues)
            {
                if(!SourceValues.ContainsKey(mappingValue.SourceValue))
                {
                    SourceValues.Add(mappingValue.SourceValue,mappingValue.SourceValue);
                }
                if (!DestinationValues.ContainsKey(mappingValue.DestinationValue))
                {
                    DestinationValues.Add(mappingValue.DestinationValue, mappingValue.DestinationValue);
                }
                var hasFound = false;
                foreach (MapValue fa2Fa in fa2FaTableMapItems)
                {
                    if (mappingValue.DestinationValue == fa2Fa.DestinationValue)
                    {
                        if (fa2Fa.Changed)
                            break;
                        fa2Fa.SourceValue = mappingValue.SourceValue;
                        hasFound = true;
                        break;
                    }
                }
                if (hasFound)
                    continue;
                fa2FaTableMapItems.Add(new MapValue {SourceValue = mappingValue.SourceValue, DestinationValue = mappingValue.DestinationValue});
            }
            return fa2FaTableMapItems;
        }

        /// <summary>
        /// Starts with one row per destination enum mapping its key text to its pid, then applies
        /// saved rules. With key "K" and pid "7" the default row is ("K","7"); saved "road"→"K" is
        /// rewritten to "road"→"7", finds that unchanged row and replaces its source, giving
        /// ("road","7"); a further saved "path"→"K" finds the row now changed and gets its own row.
        /// </summary>
        private BindingList<MapValue> PopulateDefaultValue2Enums()
        {
            BindingList<MapValue> fa2FaTableMapItems = new BindingList<MapValue>();
            EnumsRow[] destinationEnums = m_destinationAttribute.GetEnumsRows();
            List<string> sourceValues = GetValuesFromModel();
            if (sourceValues != null)
            {
                foreach (var sourceValue in sourceValues)
                {
                    SourceValues.Add(sourceValue, sourceValue);
                }
            }

            foreach (EnumsRow destinationEnum in destinationEnums)
            {
                fa2FaTableMapItems.Add(new MapValue(destinationEnum.Key, destinationEnum.EnumPid));
                if (!SourceValues.ContainsKey(destinationEnum.Key))
                {
                    SourceValues.Add(destinationEnum.Key, destinationEnum.Key);
                }
                DestinationValues.Add(destinationEnum.EnumPid, destinationEnum);
            }

            foreach (MappingValue mappingValue in m_fa2Fa.MappingValues)
            {
                // Saved rules whose destination matches no enum by pid or by key are left out of
                // the rows and so are lost on OK.
                if(!ExistDestinationEnum(destinationEnums, mappingValue))
                    continue;
                if (!SourceValues.ContainsKey(mappingValue.SourceValue))
                {
                    SourceValues.Add(mappingValue.SourceValue, mappingValue.SourceValue);
                }
                bool hasFound = false;
                foreach (MapValue fa2Fa in fa2FaTableMapItems)
                {
                    if (mappingValue.DestinationValue == fa2Fa.DestinationValue)
                    {
                        if (fa2Fa.Changed)
                            break;
                        fa2Fa.SourceValue = mappingValue.SourceValue;
                        hasFound = true;
                        break;
                    }
                }
                if (hasFound)
                    continue;
                fa2FaTableMapItems.Add(new MapValue { SourceValue = mappingValue.SourceValue, DestinationValue = mappingValue.DestinationValue });
            }
            return fa2FaTableMapItems;
        }

        /// <summary>
        /// Returns null when there is no model or, for name-value list attributes, no source
        /// attribute name. Name-value lists are read by attribute type pid and name, other
        /// attributes by the row's source attribute type ids, and -1 is passed when the row has no
        /// source feature type id.
        /// </summary>
        private List<string> GetValuesFromModel()
        {
            if(m_sourceModel == null)
                return null;
            List<string> sourceValues;
            if (m_sourceAttribute.IsAttributeNameValueList)
            {
                if(m_fa2Fa.IsSourceAttributeNameNull())

                    return null;
                if (m_fa2Fa.IsSourceFeatureTypeIdNull())
                {
                   sourceValues = ModelAdapter.GetAttributeNameValues(m_sourceModel, -1, m_sourceAttribute.AttributeTypePid, m_fa2Fa.SourceAttributeName);    
                }
                else
                {
                    sourceValues = ModelAdapter.GetAttributeNameValues(m_sourceModel, m_fa2Fa.SourceFeatureTypeId, m_sourceAttribute.AttributeTypePid, m_fa2Fa.SourceAttributeName);    
                }
                
            }
            else
            {
                if (m_fa2Fa.IsSourceFeatureTypeIdNull())
                {
                     sourceValues = ModelAdapter.GetAttributeValues(m_sourceModel, -1, m_fa2Fa.SourceAttributeTypeIds);        
                }
                else
                {
                    sourceValues = ModelAdapter.GetAttributeValues(m_sourceModel, m_fa2Fa.SourceFeatureTypeId, m_fa2Fa.SourceAttributeTypeIds);    
                }
            }
            return sourceValues;
        }

        /// <summary>
        /// Gives each source enum a row from its pid to a default destination: the text "false" for
        /// a Boolean destination, otherwise the enum's own key. Saved rules whose source resolves
        /// to an enum then overwrite the destination of every row with that source, compared
        /// ignoring case, so the last matching rule wins.
        /// </summary>
        private BindingList<MapValue> PopulateDefaultEnum2Values()
        {
            BindingList<MapValue> fa2FaTableMapItems = new BindingList<MapValue>();
            EnumsRow[] sourceEnums = m_sourceAttribute.GetEnumsRows();
            foreach (EnumsRow sourceEnum in sourceEnums)
            {
                if (m_destinationAttribute.AttributeTypeEnum == AttributeTypesRow.AttributeTypesEnum.Boolean)
                {
                    fa2FaTableMapItems.Add(new MapValue(sourceEnum.EnumPid, "false"));
                    // Keyed by enum key with a bool value while rows hold the text "false";
                    // repeated enum keys would make Add throw.
                    DestinationValues.Add(sourceEnum.Key, false);
                }
                else
                {
                    fa2FaTableMapItems.Add(new MapValue(sourceEnum.EnumPid, sourceEnum.Key));
                    DestinationValues.Add(sourceEnum.Key, sourceEnum.Key);
                }
                SourceValues.Add(sourceEnum.EnumPid, sourceEnum);
            }

            foreach (var mappingValue in m_fa2Fa.MappingValues)
            {
                if(!ExistSourceEnum(sourceEnums, mappingValue))
                    continue;
                foreach (MapValue mapValue in fa2FaTableMapItems)
                {
                    if (string.Compare(mapValue.SourceValue, mappingValue.SourceValue, System.StringComparison.OrdinalIgnoreCase) != 0)
                        continue;
                    if (!DestinationValues.ContainsKey(mappingValue.DestinationValue))
                    {
                        DestinationValues.Add(mappingValue.DestinationValue, mappingValue.DestinationValue);
                    }
                    mapValue.DestinationValue = mappingValue.DestinationValue;
                }
            }

            return fa2FaTableMapItems;
        }

        /// <summary>
        /// Pairs each source enum with the first destination enum that has the same pid or the same
        /// key ignoring case, else with an empty destination; source pid "3" with key "Gravel" and
        /// destination key "gravel" with pid "9" give the row ("3","9"). Saved rules apply only
        /// when both sides resolve to enums, and then set the destination on each row with that
        /// source pid.
        /// </summary>
        private BindingList<MapValue> PopulateDefaultEnum2Enums()
        {
            BindingList<MapValue> fa2FaTableMapItems = new BindingList<MapValue>();
            EnumsRow[] sourceEnums = m_sourceAttribute.GetEnumsRows();
            EnumsRow[] destinationEnums = m_destinationAttribute.GetEnumsRows();

            foreach (EnumsRow destinationEnum in destinationEnums)
            {
                DestinationValues.Add(destinationEnum.EnumPid, destinationEnum);
            }

            foreach (EnumsRow sourceEnum in sourceEnums)
            {
                SourceValues.Add(sourceEnum.EnumPid, sourceEnum);
                EnumsRow destinationsRow = null;
                foreach (EnumsRow destinationEnum in destinationEnums)
                {
                    if (destinationEnum.EnumPid == sourceEnum.EnumPid ||
                        string.Compare(destinationEnum.Key, sourceEnum.Key, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        destinationsRow = destinationEnum;
                        break;
                    }
                }
                if (destinationsRow != null)
                {
                    fa2FaTableMapItems.Add(new MapValue(sourceEnum.EnumPid, destinationsRow.EnumPid));
                }
                else
                {
                    fa2FaTableMapItems.Add(new MapValue(sourceEnum.EnumPid, string.Empty));
                }
            }
            
            foreach (var mappingValue in m_fa2Fa.MappingValues)
            {
                if(!ExistSourceEnum(sourceEnums, mappingValue))
                    continue;
                if (!ExistDestinationEnum(destinationEnums, mappingValue))
                    continue;
                foreach (MapValue mapValue in fa2FaTableMapItems)
                {
                    if (string.Compare(mapValue.SourceValue, mappingValue.SourceValue, System.StringComparison.OrdinalIgnoreCase) != 0)
                        continue;
                    mapValue.DestinationValue = mappingValue.DestinationValue;
                }
            }
            return fa2FaTableMapItems;
        }

        /// <summary>
        /// Accepts a saved source that is already a SourceValues key, or one that matches an enum
        /// key ignoring case. In the second case it assigns the enum's pid to the rule's
        /// SourceValue so the caller's later comparisons with pid-based rows match: "gravel"
        /// against key "Gravel" with pid "3" becomes "3".
        /// </summary>
        private bool ExistSourceEnum(IEnumerable<EnumsRow> sourceEnums, MappingValue savedMappingValue)
        {
            if (SourceValues.ContainsKey(savedMappingValue.SourceValue))
                return true;
            foreach (EnumsRow enumRow in sourceEnums)
            {
                if (string.Compare(enumRow.Key, savedMappingValue.SourceValue, System.StringComparison.OrdinalIgnoreCase) != 0)
                    continue;
                savedMappingValue.SourceValue = enumRow.EnumPid;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors ExistSourceEnum for the destination side, checked against DestinationValues; in
        /// Value2Enum and Enum2Enum that dictionary is keyed by pid, so a rule already holding a
        /// pid passes at once.
        /// </summary>
        private bool ExistDestinationEnum(IEnumerable<EnumsRow> destinationEnums, MappingValue savedMappingValue)
        {
            if (DestinationValues.ContainsKey(savedMappingValue.DestinationValue))
                return true;
            foreach (EnumsRow enumRow in destinationEnums)
            {
                if (string.Compare(enumRow.Key, savedMappingValue.DestinationValue, System.StringComparison.OrdinalIgnoreCase) != 0)
                    continue;
                savedMappingValue.DestinationValue = enumRow.EnumPid;
                return true;
            }
            return false;
        }
    }
}
