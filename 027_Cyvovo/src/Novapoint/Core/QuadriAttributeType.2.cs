#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeType: the type as the engine's type registry gives it.
    /// </summary>
    public partial class QuadriAttributeType
    {
        internal QuadriAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeTypeData attributeType)
            : base(quadriModel, project)
        {
            m_AttributeType = attributeType;
            m_Id = attributeType.Id;
        }

        /// <summary>
        /// The feature type an association attribute of this type points at; null for other attribute types.
        /// </summary>
        public QuadriFeatureTypeItem AssociatedFeatureType
        {
            get
            {
                EnsureNotDisposed();
                return 0 == m_AttributeType.AssociatedFeatureTypeId ? null : Project.GetCompleteFeatureTypeSet().GetItemFromID(m_AttributeType.AssociatedFeatureTypeId);
            }
        }

        /// <summary>
        /// Name of the attribute type.
        /// </summary>
        public string Name
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeType.Name;
            }
        }

        /// <summary>
        /// What the feature catalogue tells of the attribute type (empty when it tells nothing).
        /// </summary>
        public string Description
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeType.Description;
            }
        }

        /// <summary>
        /// The type of the attribute's value.
        /// </summary>
        public QuadriAttributeValueType ValueType
        {
            get
            {
                EnsureNotDisposed();
                if (m_AttributeType.IsList)
                {
                    return QuadriAttributeValueType.qLIST;
                }
                switch (m_AttributeType.ValueType)
                {
                    case nvdb.ValueType.VALUE_INT_T:
                        return QuadriAttributeValueType.INTEGER;
                    case nvdb.ValueType.VALUE_DOUBLE_T:
                        return QuadriAttributeValueType.DOUBLE;
                    case nvdb.ValueType.VALUE_BOOL_T:
                        return QuadriAttributeValueType.BOOLEAN;
                    case nvdb.ValueType.VALUE_CHAR_T:
                        return QuadriAttributeValueType.CHAR;
                    case nvdb.ValueType.VALUE_STRING_T:
                        return QuadriAttributeValueType.STRING;
                    case nvdb.ValueType.VALUE_WSTRING_T:
                        return QuadriAttributeValueType.WIDE_STRING;
                    case nvdb.ValueType.VALUE_ENUM_T:
                        return QuadriAttributeValueType.ENUM;
                    case nvdb.ValueType.VALUE_DATE_T:
                        return QuadriAttributeValueType.DATE;
                    case nvdb.ValueType.VALUE_SHORTDATE_T:
                        return QuadriAttributeValueType.SHORTDATE;
                    case nvdb.ValueType.VALUE_TIME_T:
                        return QuadriAttributeValueType.TIME;
                    case nvdb.ValueType.VALUE_DATETIME_T:
                        return QuadriAttributeValueType.DATETIME;
                    case nvdb.ValueType.VALUE_BLOB_T:
                        return QuadriAttributeValueType.Blob;
                    default:
                        return m_AttributeType.SubTypes.Count > 0 ? QuadriAttributeValueType.qSTRUCT : QuadriAttributeValueType.UNKNOWN_T;
                }
            }
        }

        /// <summary>
        /// The sub-attribute types of a struct attribute type (empty for other types).
        /// </summary>
        public QuadriAttributeTypeSet SubAttributeTypes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_SubAttributeTypes)
                {
                    m_SubAttributeTypes = QuadriAttributeTypeSet.Create(Model, Project, m_AttributeType.SubTypes);
                }
                return m_SubAttributeTypes;
            }
        }

        /// <summary>
        /// Number of decimals a value is shown with.
        /// </summary>
        public int Decimals
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeType.Decimals;
            }
        }

        /// <summary>
        /// Short name of the unit of the value.
        /// </summary>
        public string UnitShortName
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeType.Unit ?? string.Empty;
            }
        }

        /// <summary>
        /// The format of a time value ("hhmm" or "hhmmss").
        /// </summary>
        public string GetTimeFormatString()
        {
            EnsureNotDisposed();
            return string.IsNullOrEmpty(m_AttributeType.Format) ? "hhmmss" : m_AttributeType.Format;
        }

        /// <summary>
        /// The largest value allowed, if the type limits it.
        /// </summary>
        public int? GetTimeMaxValue()
        {
            EnsureNotDisposed();
            return m_AttributeType.MaxValue;
        }

        /// <summary>
        /// How a feature relates to the feature an association attribute of <paramref name="attributeType"/> points at.
        /// </summary>
        internal static QuadriAffiliationType AffiliationOf(nvdb.AttributeTypeData attributeType)
        {
            return string.IsNullOrEmpty(attributeType.Affiliation)
                ? QuadriAffiliationType.Reference
                : (QuadriAffiliationType)Enum.Parse(typeof(QuadriAffiliationType), attributeType.Affiliation);
        }

        /// <summary>
        /// How a feature relates to the feature an association attribute of this type points at.
        /// </summary>
        internal QuadriAffiliationType AffiliationType
        {
            get
            {
                return AffiliationOf(m_AttributeType);
            }
        }

        /// <summary>
        /// The smallest value an integer attribute of this type may have, or null when the type sets none.
        /// </summary>
        public int? GetIntMinValue()
        {
            EnsureNotDisposed();
            return m_AttributeType.MinLimit.HasValue ? (int?)m_AttributeType.MinLimit.Value : null;
        }

        /// <summary>
        /// The largest value an integer attribute of this type may have, or null when the type sets none.
        /// </summary>
        public int? GetIntMaxValue()
        {
            EnsureNotDisposed();
            return m_AttributeType.MaxLimit.HasValue ? (int?)m_AttributeType.MaxLimit.Value : null;
        }

        /// <summary>
        /// The smallest value a real attribute of this type may have, or null when the type sets none.
        /// </summary>
        public double? GetDoubleMinValue()
        {
            EnsureNotDisposed();
            return m_AttributeType.MinLimit;
        }

        /// <summary>
        /// The largest value a real attribute of this type may have, or null when the type sets none.
        /// </summary>
        public double? GetDoubleMaxValue()
        {
            EnsureNotDisposed();
            return m_AttributeType.MaxLimit;
        }

        /// <summary>
        /// True for an enum attribute type (its values are one of its legal values).
        /// </summary>
        public bool IsEnumAttribute
        {
            get
            {
                return QuadriAttributeValueType.ENUM == ValueType;
            }
        }

        /// <summary>
        /// The attribute type group of the project's feature catalogue that holds this type; null when none does.
        /// </summary>
        public QuadriAttributeTypeGroup AttributeTypeGroup
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_AttributeTypeGroup)
                {
                    foreach (QuadriAttributeTypeGroup group in Project.AttributeTypeGroups)
                    {
                        if (group.AttributeTypes.Contains(m_Id))
                        {
                            m_AttributeTypeGroup = group;
                            break;
                        }
                    }
                }
                return m_AttributeTypeGroup;
            }
        }

        /// <summary>
        /// Fills the legal values of an enum attribute type once.
        /// </summary>
        private void EnsureLegalValues()
        {
            if (null == m_LegalValues)
            {
                List<QuadriEnumValue> legalValues = new List<QuadriEnumValue>(m_AttributeType.LegalValues.Count);
                foreach (KeyValuePair<int, string> legalValue in m_AttributeType.LegalValues)
                {
                    legalValues.Add(new QuadriEnumStringValue(legalValue.Key, legalValue.Value));
                }
                m_LegalValues = legalValues;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_SubAttributeTypes)
            {
                m_SubAttributeTypes.Dispose();
                m_SubAttributeTypes = null;
            }
            base.Dispose(disposing);
        }

        private readonly nvdb.AttributeTypeData m_AttributeType;
    }
}
