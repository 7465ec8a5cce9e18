using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.ConversionSet;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// Runs the whole mapping flow in the constructor: picks a dialog by which side has enums,
    /// preloads rows, and on OK rewrites the saved mapping values of the shape attribute.
    /// </summary>
    public class Sa2SaMapping
    {
        #region Enumerations
        private enum MappingType
        {
            Value2Enum,
            Enum2Value,
            Enum2Enum
        }
        #endregion

        private readonly SAShapeAttributeRow m_shapeAttribute;

        private readonly AttributeTypesRow m_destinationAttribute;

        private MappingType m_mappingType;

        public Sa2SaMapping(SAShapeAttributeRow shapeAttribute, AttributeTypesRow destinationAttribute)
        {
            m_shapeAttribute = shapeAttribute;
            m_destinationAttribute = destinationAttribute;
            SourceValues = new Dictionary<string, object>();
            DestinationValues = new Dictionary<string, object>();
            // Without enums on either side there is nothing to map, so no dialog is shown and the
            // saved mappings stay untouched.
            if (!SetMappingType()) return;
            var mapValues = PopulateMapValues();
            if (mapValues == null) return;

            // Dialogs get snapshots of the dictionaries, so they must be filled by
            // PopulateMapValues before this point.
            var sourceValues = new BindingList<object>(SourceValues.Values.ToList());
            var destinationValues = new BindingList<object>(DestinationValues.Values.ToList());
            Form dialog;
            switch (m_mappingType)
            {
                case MappingType.Value2Enum:
                    dialog = new MapValueToEnum(mapValues, sourceValues, destinationValues);
                    break;
                case MappingType.Enum2Value:
                    // Enum-to-value takes no destination list because destinations are free values
                    // typed by the user.
                    dialog = new MapEnumToValue(mapValues, sourceValues);
                    break;
                case MappingType.Enum2Enum:
                    dialog = new MapEnumToEnum(mapValues, sourceValues, destinationValues);
                    break;
                default:
                    return;
            }

            if (dialog.ShowDialog() != DialogResult.OK) return;
            // Existing mappings are replaced wholesale, not merged; a cancelled dialog returns
            // above and keeps them.
            shapeAttribute.MappingValues.Clear();
            foreach (var item in mapValues)
            {
                // Only rows the user touched with both ends set are stored; untouched defaults are
                // not persisted.
                if (item.Changed && item.DestinationValue != null && item.SourceValue != null)
                    shapeAttribute.MappingValues.Add(new MappingValue(item.SourceValue, item.DestinationValue));
            }

            // Added or already modified rows keep their state; an unchanged row is flagged so the
            // edit is picked up as a change.
            if (shapeAttribute.RowState == DataRowState.Unchanged)
                shapeAttribute.SetModified();
        }

        /// <summary>
        /// Gets or sets the original values.
        /// </summary>
        /// <value>
        /// Enumeration of the original values.
        /// </value>
        private Dictionary<string, object> SourceValues { get; set; }

        /// <summary>
        /// Gets or sets the destination values.
        /// </summary>
        /// <value>
        /// Enumeration of the destination values.
        /// </value>
        private Dictionary<string, object> DestinationValues { get; set; }

        /// <summary>
        /// Sets the type of the mapping.
        /// </summary>
        /// <returns><c>false</c> when neither the source nor the destination attribute has enumerations.</returns>
        private bool SetMappingType()
        {
            // Enum2Enum wins when both sides have enums, so the checks below must stay in this
            // order.
            var sourceEnumsRows = m_shapeAttribute.ShapeAttributeType.GetEnumsRows();
            var destinationEnumsRows = m_destinationAttribute.GetEnumsRows();

            //enum to enum
            if (sourceEnumsRows.Length > 0 && destinationEnumsRows.Length > 0)
                m_mappingType = MappingType.Enum2Enum;
            //enum to value
            else if (sourceEnumsRows.Length > 0)
                m_mappingType = MappingType.Enum2Value;
            //value to enum
            else if (destinationEnumsRows.Length > 0)
                m_mappingType = MappingType.Value2Enum;
            else return false;
            return true;
        }

        /// <summary>
        /// Checks the mapping type to call the respective population of the map values.
        /// </summary>
        /// <returns>It returns <c>null</c> when the mapping type is not a known one.</returns>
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
                default:
                    return null;
            }
        }

        private BindingList<MapValue> PopulateDefaultValue2Enums()
        {
            var retVal = new BindingList<MapValue>();
            var destinationEnums = m_destinationAttribute.GetEnumsRows();
            foreach (var destinationEnum in destinationEnums)
            {
                retVal.Add(new MapValue(destinationEnum.Key, destinationEnum.EnumPid));
                // Keys may repeat across destination enums, so the source list is deduplicated,
                // while EnumPid is used as a unique dictionary key and a duplicate would throw.
                if (!SourceValues.ContainsKey(destinationEnum.Key)) SourceValues.Add(destinationEnum.Key, destinationEnum.Key);
                DestinationValues.Add(destinationEnum.EnumPid, destinationEnum);
            }

            // Populate the rest of the values with already saved mapping
            foreach (var savedMappingValue in m_shapeAttribute.MappingValues)
            {
                // Check that the destination value of the mapping value exists (if not this mapping is no longer needed)
                if (!ExistDestinationEnum(destinationEnums, savedMappingValue)) continue;
                // If the source value does not exist as an option for this attribute we add it
                if (!SourceValues.ContainsKey(savedMappingValue.SourceValue)) SourceValues.Add(savedMappingValue.SourceValue, savedMappingValue.SourceValue);
                // Check if this enum is already in list (i.e multiple values mapped to the same enum)
                var enumAlreadyInList = false;
                foreach (var mapValue in retVal)
                {
                    // Reference inequality on the compared values; this relies on them being the
                    // same string instance or equal as the MapValue properties' type defines.
                    if (savedMappingValue.DestinationValue != mapValue.DestinationValue) continue;
                    // A row already taken by an earlier saved mapping is left alone and the later
                    // source gets its own row below, so several sources can map to one enum.
                    if (mapValue.Changed) break;
                    mapValue.SourceValue = savedMappingValue.SourceValue;
                    enumAlreadyInList = true;
                    break;
                }
                // Insert new case
                if (enumAlreadyInList) continue;
                // Saved mappings whose destination row is already claimed become extra rows.
                var item = new MapValue
                {
                    SourceValue = savedMappingValue.SourceValue,
                    DestinationValue = savedMappingValue.DestinationValue
                };
                retVal.Add(item);
            }
            return retVal;
        }

        private BindingList<MapValue> PopulateDefaultEnum2Values()
        {
            var retVal = new BindingList<MapValue>();
            var sourceEnums = m_shapeAttribute.ShapeAttributeType.GetEnumsRows();
            foreach (var sourceEnum in sourceEnums)
            {
                retVal.Add(new MapValue(sourceEnum.EnumPid, sourceEnum.Key));
                // Add throws if two source enums share an EnumPid or a Key.
                SourceValues.Add(sourceEnum.EnumPid, sourceEnum);
                DestinationValues.Add(sourceEnum.Key, sourceEnum.Key);
            }

            // Populate the rest of the values with already saved mapping
            foreach (var savedMappingValue in m_shapeAttribute.MappingValues)
            {
                // Check that the source value of the mapping value exists (if not this mapping is no longer needed)
                if (!ExistSourceEnum(sourceEnums, savedMappingValue)) continue;
                foreach (var mapValue in retVal)
                {
                    // Ids are matched case-insensitively, so a saved value differing only in case
                    // still applies.
                    if (string.Compare(mapValue.SourceValue, savedMappingValue.SourceValue, StringComparison.OrdinalIgnoreCase) != 0) continue;
                    // If the destination value does not exist as an option for this attribute we add it
                    if (!DestinationValues.ContainsKey(savedMappingValue.DestinationValue))
                        DestinationValues.Add(savedMappingValue.DestinationValue, savedMappingValue.DestinationValue);
                    // No break: every row matching the source gets the saved destination, and for
                    // duplicates the last saved mapping wins.
                    mapValue.DestinationValue = savedMappingValue.DestinationValue;
                }
            }
            return retVal;
        }

        private BindingList<MapValue> PopulateDefaultEnum2Enums()
        {
            var retVal = new BindingList<MapValue>();
            var sourceEnums = m_shapeAttribute.ShapeAttributeType.GetEnumsRows();
            var destinationEnums = m_destinationAttribute.GetEnumsRows();
            foreach (var destinationEnum in destinationEnums) DestinationValues.Add(destinationEnum.EnumPid, destinationEnum);
            foreach (var sourceEnum in sourceEnums)
            {
                SourceValues.Add(sourceEnum.EnumPid, sourceEnum);
                // A source enum defaults to the destination with the same EnumPid, or failing that
                // the same key ignoring case; e.g. source key "A" matches destination key "a".
                var destinationEnum = destinationEnums.FirstOrDefault(e => e.EnumPid == sourceEnum.EnumPid || string.Compare(e.Key, sourceEnum.Key, StringComparison.OrdinalIgnoreCase) == 0);
                retVal.Add(destinationEnum != null
                    ? new MapValue(sourceEnum.EnumPid, destinationEnum.EnumPid)
                    : new MapValue(sourceEnum.EnumPid, string.Empty));
            }

            // Enum to Enum mapping adds all values. Now Populate the rest of the values with already saved mapping
            foreach (var savedMappingValue in m_shapeAttribute.MappingValues)
            {
                // Check that both values of the mapping value exist (if not this mapping is no longer needed)
                if (!ExistSourceEnum(sourceEnums, savedMappingValue) || !ExistDestinationEnum(destinationEnums, savedMappingValue)) continue;
                foreach (var mapValue in retVal)
                {
                    if (string.Compare(mapValue.SourceValue, savedMappingValue.SourceValue, StringComparison.OrdinalIgnoreCase) != 0) continue;
                    mapValue.DestinationValue = savedMappingValue.DestinationValue;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Determines whether the source enum exists in the <see cref="MappingValue.SourceValue"/>.
        /// First checks if the id exist.
        /// Then checks if the key, so it can change it to the new id.
        /// </summary>
        /// <param name="sourceEnums">The source enumeration collection to search for the key or id.</param>
        /// <param name="savedMappingValue">The value to search for as key or id.</param>
        /// <returns>
        ///   <c>true</c> if the source value exists as id or key; otherwise, <c>false</c>.
        /// </returns>
        private bool ExistSourceEnum(IEnumerable<EnumsRow> sourceEnums, MappingValue savedMappingValue)
        {
            // Check if already exist in set of source enums
            if (SourceValues.ContainsKey(savedMappingValue.SourceValue)) return true;

            // Check if exist by key (and update value to new id)
            foreach (var sourceEnum in sourceEnums)
            {
                // Falls back to key matching so a mapping saved before an enum's id changed still
                // resolves; the stored value is rewritten in place to the new id.
                if (string.Compare(sourceEnum.Key, savedMappingValue.SourceValue, StringComparison.OrdinalIgnoreCase) != 0) continue;
                savedMappingValue.SourceValue = sourceEnum.EnumPid;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the destination enum exists in the <see cref="MappingValue.DestinationValue"/>.
        /// First checks if the id exist.
        /// Then checks if the key, so it can change it to the new id.
        /// </summary>
        /// <param name="destinationEnums">The destination enumeration collection to search for the key or id.</param>
        /// <param name="savedMappingValue">The value to search for as key or id.</param>
        /// <returns>
        ///   <c>true</c> if the destination value exists as id or key; otherwise, <c>false</c>.
        /// </returns>
        private bool ExistDestinationEnum(IEnumerable<EnumsRow> destinationEnums, MappingValue savedMappingValue)
        {
            // Check if already exist in set of destination enums
            if (DestinationValues.ContainsKey(savedMappingValue.DestinationValue)) return true;

            // Check if exist by key (and update value to new id)
            foreach (var destinationEnum in destinationEnums)
            {
                // Same key fallback as for sources: a match rewrites the saved destination to the
                // current EnumPid.
                if (string.Compare(destinationEnum.Key, savedMappingValue.DestinationValue, StringComparison.OrdinalIgnoreCase) != 0) continue;
                savedMappingValue.DestinationValue = destinationEnum.EnumPid;
                return true;
            }
            return false;
        }
    }
}
