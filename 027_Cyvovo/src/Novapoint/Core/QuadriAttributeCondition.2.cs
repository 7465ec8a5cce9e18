using System;
using System.Collections.Generic;
using System.Globalization;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeCondition: matching a feature or a reference link part on the engine's attribute
    /// values.
    /// </summary>
    public partial class QuadriAttributeCondition
    {
        /// <summary>
        /// True for a feature or reference link part whose attributes match the condition; other items never
        /// match.
        /// </summary>
        public override unsafe bool Match(object item)
        {
            Validate();

            QuadriRefLinkPart refLinkPart = item as QuadriRefLinkPart;
            if (null != refLinkPart)
            {
                return MatchRefLinkPart(refLinkPart);
            }

            QuadriFeatureItem feature = item as QuadriFeatureItem;
            if (null == feature)
            {
                return false;
            }
            using (QuadriFeatureSet featureSet = feature.Model.Project.GetEmptyFeatureSet())
            {
                return MatchAttribute(feature.Attributes.NativeAttributeSet, m_AttributeIds, featureSet.NativeFeatureSet,
                                      AttributeIterationMethod.StopOnFirstCorrectType);
            }
        }

        /// <summary>
        /// Walks <paramref name="attributeIds"/> over the attribute values of <paramref name="attributeSet"/>. A
        /// negative id is a child-to-parent association: the association attribute of that id (made positive) leads
        /// to the parent feature, which is added to <paramref name="featureSet"/> and matched on the ids after it.
        /// With a name to match, only attribute values beside a name attribute holding that name count; the elements
        /// of list and struct attributes are searched too.
        /// </summary>
        private unsafe bool MatchAttribute(AttributeSet* attributeSet, int[] attributeIds, FeatureSet* featureSet, AttributeIterationMethod iterationMethod)
        {
            AttributeSetData data = NativeStore.Get<AttributeSetData>(attributeSet);
            bool? result = MatchValues(data.Values, data.Types, attributeIds, 0, NativeStore.Get<FeatureSetData>(featureSet), iterationMethod);
            return result ?? false;
        }

        /// <summary>
        /// The result of the first attribute that decides (null when none of the ids fits).
        /// </summary>
        private bool? MatchValues(SortedDictionary<int, object> values, SortedDictionary<int, AttributeTypeData> types, int[] attributeIds, int first,
                                  FeatureSetData featureSet, AttributeIterationMethod iterationMethod)
        {
            if (!HasNameMatch() || string.Equals(m_NameValue, ValueText(values, m_NameAttributeId)))
            {
                for (int i = first; i < attributeIds.Length; i++)
                {
                    int attributeId = attributeIds[i];
                    if (attributeId < 0)
                    {
                        object parentId;
                        FeatureData parent;
                        if (values.TryGetValue(-attributeId, out parentId) && parentId is int
                            && featureSet.Project.Features.TryGetValue((int)parentId, out parent))
                        {
                            featureSet.Add(parent);
                            return MatchValues(parent.Attributes, featureSet.Project.TypeRegistry.FeatureTypes[parent.FeatureTypeId].AttributeTypes,
                                               attributeIds, i + 1, featureSet, iterationMethod);
                        }
                        continue;
                    }

                    object value;
                    AttributeTypeData type;
                    if (!values.TryGetValue(attributeId, out value) || null == value
                        || !types.TryGetValue(attributeId, out type) || !IsOfValueType(type))
                    {
                        continue;
                    }
                    bool match = MatchValue(value);
                    if (match || AttributeIterationMethod.StopOnFirstCorrectType == iterationMethod)
                    {
                        return match;
                    }
                }
            }

            // The elements of list and struct attributes.
            bool? decided = null;
            foreach (KeyValuePair<int, object> attribute in values)
            {
                SortedDictionary<int, object> subValues = attribute.Value as SortedDictionary<int, object>;
                AttributeTypeData type;
                if (null == subValues || !types.TryGetValue(attribute.Key, out type))
                {
                    continue;
                }
                IEnumerable<SortedDictionary<int, object>> elements = type.IsList ? ListElements(subValues) : new[] { subValues };
                SortedDictionary<int, AttributeTypeData> subTypes = type.IsList ? ElementTypes(type) : type.SubTypes;
                foreach (SortedDictionary<int, object> element in elements)
                {
                    bool? result = MatchValues(element, subTypes, attributeIds, first, featureSet, iterationMethod);
                    if (true == result)
                    {
                        return true;
                    }
                    decided = decided ?? result;
                }
            }
            return decided;
        }

        private static IEnumerable<SortedDictionary<int, object>> ListElements(SortedDictionary<int, object> list)
        {
            foreach (object element in list.Values)
            {
                SortedDictionary<int, object> values = element as SortedDictionary<int, object>;
                if (null != values)
                {
                    yield return values;
                }
            }
        }

        /// <summary>The sub-attribute types of the elements of a list attribute (a list of structs).</summary>
        private static SortedDictionary<int, AttributeTypeData> ElementTypes(AttributeTypeData listType)
        {
            foreach (AttributeTypeData elementType in listType.SubTypes.Values)
            {
                return elementType.SubTypes;
            }
            return listType.SubTypes;
        }

        private static string ValueText(SortedDictionary<int, object> values, int attributeId)
        {
            object value;
            return values.TryGetValue(attributeId, out value) && null != value ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>True when an attribute of <paramref name="type"/> holds values of the condition's data type.</summary>
        private bool IsOfValueType(AttributeTypeData type)
        {
            switch (m_AttributeValueType)
            {
                case AttribDataTypes.Int:
                    return nvdb.ValueType.VALUE_INT_T == type.ValueType;
                case AttribDataTypes.Double:
                    return nvdb.ValueType.VALUE_DOUBLE_T == type.ValueType;
                case AttribDataTypes.String:
                    return nvdb.ValueType.VALUE_STRING_T == type.ValueType || nvdb.ValueType.VALUE_WSTRING_T == type.ValueType;
                case AttribDataTypes.Char:
                    return nvdb.ValueType.VALUE_CHAR_T == type.ValueType;
                case AttribDataTypes.Bool:
                    return nvdb.ValueType.VALUE_BOOL_T == type.ValueType;
                case AttribDataTypes.Enum:
                    return nvdb.ValueType.VALUE_ENUM_T == type.ValueType;
                case AttribDataTypes.Date:
                    return nvdb.ValueType.VALUE_DATE_T == type.ValueType;
                case AttribDataTypes.ShortDate:
                    return nvdb.ValueType.VALUE_SHORTDATE_T == type.ValueType;
                case AttribDataTypes.Time:
                    return nvdb.ValueType.VALUE_TIME_T == type.ValueType;
                case AttribDataTypes.DateTime:
                    return nvdb.ValueType.VALUE_DATETIME_T == type.ValueType;
                case AttribDataTypes.Association:
                    return 0 != type.AssociatedFeatureTypeId;
                default:
                    return false;
            }
        }

        /// <summary>Compares one attribute value with the condition's value as its operator says.</summary>
        private bool MatchValue(object value)
        {
            switch (m_AttributeValueType)
            {
                case AttribDataTypes.Double:
                    return CompareDouble(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                case AttribDataTypes.String:
                    return CompareString(Convert.ToString(value, CultureInfo.InvariantCulture));
                case AttribDataTypes.Char:
                    return CompareChar(Convert.ToSByte(value, CultureInfo.InvariantCulture));
                case AttribDataTypes.Bool:
                    return CompareBoolean(Convert.ToBoolean(value, CultureInfo.InvariantCulture));
                case AttribDataTypes.ShortDate:
                    return CompareInt16(Convert.ToInt16(value, CultureInfo.InvariantCulture));
                default:
                    return CompareInt(Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
