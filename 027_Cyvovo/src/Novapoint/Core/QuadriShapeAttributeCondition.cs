/*
 * Tests one shape attribute of a feature against a stored value with a comparison operator, and
 * writes and reads that test as XML. Match finds the project's attribute type for the configured
 * kind, reads the feature's value, and sends it to one Compare method chosen by the value type.
 * Each Compare method returns true for Exists, uses CompareTo and MatchCompareValue for
 * single-value operators, and searches a list for In and Between. ReadFromXML builds m_Value as
 * one value or as such a list to fit the operator and value type. WriteToXML writes it back as
 * Value elements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using log4net;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriShapeAttributeCondition : QuadriBaseCondition
    {
        /// <summary>
        /// Selects which shape attribute of a feature is tested; Match turns it into an attribute
        /// type id through the feature's project.
        /// </summary>
        private QuadriShapeAttributeType m_shapeAttributeType;
        /// <summary>
        /// Chooses the Compare method in Match and the parse target in ReadFromXML. It has to agree
        /// with the boxed type held in m_Value, because CompareTo rejects other types.
        /// </summary>
        private QuadriAttributeValueType m_shapeAttributeValueType;
        private ComparisonOperators m_Operator;
        /// <summary>
        /// Holds one boxed value for single-value operators, or an IList of the matching element
        /// type for In and Between. A null value makes every operator except Exists fail.
        /// </summary>
        private object m_Value;

        /// <summary>
        /// The value is stored as given. The Compare methods read it as a single value or as a list
        /// according to comparisonOperator.
        /// </summary>
        public QuadriShapeAttributeCondition(QuadriShapeAttributeType shapeAttributeType, 
                                             ComparisonOperators comparisonOperator,
                                             object value)
        {
            m_shapeAttributeType = shapeAttributeType;
            m_Operator = comparisonOperator;
            m_Value = value;
        }

        /// <summary>
        /// Starts as an Equal test on the Medium shape attribute with enum values and no value.
        /// Because a null value fails Equal, this matches nothing until Value is set.
        /// </summary>
        public QuadriShapeAttributeCondition()
        {
            m_shapeAttributeType = QuadriShapeAttributeType.Medium;
            m_shapeAttributeValueType = QuadriAttributeValueType.ENUM_T;
            m_Operator = ComparisonOperators.Equal;
            m_Value = null;
        }

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriShapeAttributeCondition));

        #region PROPERTIES

        public QuadriShapeAttributeType ShapeAttributeType
        {
            get { return m_shapeAttributeType; }
            set 
            {
                if (value != m_shapeAttributeType)
                {
                    m_shapeAttributeType = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }

        public QuadriAttributeValueType ShapeAttributeValueType
        {
            get { return m_shapeAttributeValueType; }
            set 
            {
                if (value != m_shapeAttributeValueType)
                {
                    m_shapeAttributeValueType = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }

        public ComparisonOperators Operator
        {
            get { return m_Operator; }
            set 
            {
                if (value != m_Operator)
                {
                    m_Operator = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }

        /// <summary>
        /// The != here compares object references. Assigning a newly boxed value that equals the
        /// current one therefore still raises ChangeData.
        /// </summary>
        public object Value
        {
            get { return m_Value; }
            set 
            {
                if (value != m_Value)
                {
                    m_Value = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }

        public override String Description
        {
            get
            {
                // A null value is shown as empty text. The resource string gets the attribute kind
                // name as {0}, the operator as {1} and the value text as {2}.
                String valueString = "";

                object valueObject = m_Value;
                if (null != valueObject)
                {
                    valueString = valueObject.ToString();
                }

                return string.Format(QuadriShapeAttributeCondition.ResourceManager.GetString("QuadriShapeAttributeCondition"),
                    ((QuadriShapeAttributeType)m_shapeAttributeType).ToString(), m_Operator, valueString);
            }
        }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// True for a feature whose shape attribute of the condition's kind compares with the value as the
        /// operator says. A feature without that shape attribute does not match.
        /// </summary>
        public override bool Match(object item)
        {
            QuadriFeatureItem feature = item as QuadriFeatureItem;
            if (null == feature)
            {
                return false;
            }
            // A project without a shape attribute type of this kind, or a feature lacking that
            // attribute, does not match.
            QuadriAttributeType type = feature.Project.GetShapeAttributeTypes().Find(m_shapeAttributeType);
            QuadriBaseAttribute attribute;
            if (null == type || !feature.Attributes.TryGetAttribute(type.Id, out attribute))
            {
                return false;
            }
            object itemValue = attribute.GetValue();
            // The null check comes before the operator is looked at, so even Exists fails for a
            // null value.
            if (null == itemValue)
            {
                return false;
            }
            // The value type picks the conversion and the Compare method; for example, a DOUBLE_T
            // attribute holding 2.5 goes to CompareDouble(2.5). Types not listed, such as ENUM_T
            // or INT32_T, fall to the Int32 comparison.
            switch (m_shapeAttributeValueType)
            {
                case QuadriAttributeValueType.vFloat:
                case QuadriAttributeValueType.DOUBLE:
                case QuadriAttributeValueType.DOUBLE_T:
                case QuadriAttributeValueType.FLOAT_T:
                    return CompareDouble(Convert.ToDouble(itemValue));
                case QuadriAttributeValueType.vBool:
                case QuadriAttributeValueType.BOOLEAN:
                case QuadriAttributeValueType.BOOLEAN_T:
                    return CompareBoolean(Convert.ToBoolean(itemValue));
                case QuadriAttributeValueType.vChar:
                case QuadriAttributeValueType.CHAR:
                case QuadriAttributeValueType.CHAR_T:
                    // Char-typed values are converted to signed bytes and compared as numbers.
                    return CompareChar(Convert.ToSByte(itemValue));
                case QuadriAttributeValueType.INT16_T:
                    return CompareInt16(Convert.ToInt16(itemValue));
                case QuadriAttributeValueType.vString:
                case QuadriAttributeValueType.vWString:
                case QuadriAttributeValueType.STRING:
                case QuadriAttributeValueType.WIDE_STRING:
                case QuadriAttributeValueType.STRING_T:
                    return CompareString(Convert.ToString(itemValue));
                default:
                    return CompareInt(Convert.ToInt32(itemValue));
            }
        }
        /// <summary>
        /// Writes the kind, value type and operator as enum names. It then writes the value as one
        /// or more Value elements in the shape ReadFromXML expects.
        /// </summary>
        public override void WriteToXML(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("ShapeAttributeType");
            xmlWriter.WriteString(((QuadriShapeAttributeType)m_shapeAttributeType).ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ShapeAttributeValueType");
            xmlWriter.WriteString(((QuadriAttributeValueType)m_shapeAttributeValueType).ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ComparisonOperator");
            xmlWriter.WriteString(((ComparisonOperators)m_Operator).ToString());
            xmlWriter.WriteEndElement();

            object value = m_Value;
            // A null value writes no Value element, and ReadFromXML then restores m_Value as null.
            if (null != value)
            {
                switch (m_Operator)
                {
                    case ComparisonOperators.In:
                    case ComparisonOperators.Between:
                        // For In and Between, a list is written as one Value element per item in
                        // list order, which keeps Between's lower bound first. A value that is not
                        // enumerable is written as a single element.
                        System.Collections.IEnumerable array = value as System.Collections.IEnumerable;
                        if (null != array)
                        {
                            foreach (Object object_value in array)
                            {
                                xmlWriter.WriteStartElement("Value");
                                xmlWriter.WriteString(object_value.ToString());
                                xmlWriter.WriteEndElement();
                            }
                        }
                        else
                        {
                            xmlWriter.WriteStartElement("Value");
                            xmlWriter.WriteString(m_Value.ToString());
                            xmlWriter.WriteEndElement();
                        }
                        break;
                    default:
                        xmlWriter.WriteStartElement("Value");
                        xmlWriter.WriteString(m_Value.ToString());
                        xmlWriter.WriteEndElement();
                        break;
                }
            }
        }

        public override void ReadFromXML(System.Xml.XmlNode xmlNode)
        {
            // These defaults stay in effect for any element that is missing or whose text does not
            // name an enum member; such text is logged.
            QuadriShapeAttributeType shapeAttributeType = QuadriShapeAttributeType.DigitizationScale;
            QuadriAttributeValueType shapeAttributeValueType = QuadriAttributeValueType.UNKNOWN_T;
            ComparisonOperators comparisonOperator = ComparisonOperators.Equal;
            List<String> valueList = new List<string>();

            // Values are only collected here and parsed after the loop. Their type depends on the
            // operator and value type, which may come later among the children. Element names are
            // case-sensitive; enum names are not.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (node.LocalName == "ShapeAttributeType")
                    {
                        try
                        {
                            shapeAttributeType = (QuadriShapeAttributeType)Enum.Parse(typeof(QuadriShapeAttributeType), node.InnerText, true);
                        }
                        catch (ArgumentException ex)
                        {
                            LogManager.GetLogger(ToString()).Error(string.Format("Invalid attribute value type ({0}) in XML", node.InnerText), ex);
                        }
                    }
                    else if (node.LocalName == "ShapeAttributeValueType")
                    {
                        try
                        {
                            shapeAttributeValueType = (QuadriAttributeValueType)Enum.Parse(typeof(QuadriAttributeValueType), node.InnerText, true);
                        }
                        catch (ArgumentException ex)
                        {
                            LogManager.GetLogger(ToString()).Error(string.Format("Invalid attribute value type ({0}) in XML", node.InnerText), ex);
                        }
                    }
                    else if (node.LocalName == "ComparisonOperator")
                    {
                        try
                        {
                            comparisonOperator = (ComparisonOperators)Enum.Parse(typeof(ComparisonOperators), node.InnerText, true);
                        }
                        catch (ArgumentException ex)
                        {
                            LogManager.GetLogger(ToString()).Error(string.Format("Invalid operator ({0}) in XML", node.InnerText), ex);
                        }
                    }
                    else if (node.LocalName == "Value")
                    {
                        valueList.Add(node.InnerText);
                    }
                }
            }

            // Cleared first, so XML without Value elements, or with a value type not handled
            // below, leaves no value.
            m_Value = null;
            if (valueList.Count > 0)
            {
                // Single-value operators use only the first Value element and ignore any others. A
                // parse failure throws out of this method before the fields below are assigned.
                if (ComparisonOperators.In != comparisonOperator && ComparisonOperators.Between != comparisonOperator)
                {
                    string valueString = valueList[0];
                    switch ((QuadriAttributeValueType) shapeAttributeValueType)
                    {
                        case QuadriAttributeValueType.UNSIGNED_T:
                        case QuadriAttributeValueType.SIGNED_T:
                        case QuadriAttributeValueType.CODE_T:
                        case QuadriAttributeValueType.OPERATOR_T:
                        case QuadriAttributeValueType.ENUM_T:
                        case QuadriAttributeValueType.INT32_T:
                            m_Value = Int32.Parse(valueString);
                            break;
                        case QuadriAttributeValueType.DOUBLE_T:
                            m_Value = Double.Parse(valueString);
                            break;
                        case QuadriAttributeValueType.FLOAT_T:
                            break;
                        case QuadriAttributeValueType.BOOLEAN_T:
                            m_Value = Boolean.Parse(valueString);
                            break;
                        case QuadriAttributeValueType.CHAR_T:
                            m_Value = Char.Parse(valueString);
                            break;
                        case QuadriAttributeValueType.STRING_T:
                            m_Value = valueString;
                            break;
                        case QuadriAttributeValueType.COLOUR_T:
                            break;
                        case QuadriAttributeValueType.COORD3_T:
                            break;
                        case QuadriAttributeValueType.POINT_ARRAY_T:
                            break;
                        case QuadriAttributeValueType.BOUND_BOX_T:
                            break;
                        case QuadriAttributeValueType.INT16_T:
                            m_Value = Int16.Parse(valueString);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // In and Between build a list of the parsed type; for STRING_T, the collected
                    // List<string> itself is kept. For INT32_T, three Value elements 5, 9 and 12
                    // give List<int> {5, 9, 12}, of which CompareInt uses only the first two for
                    // Between.
                    switch ((QuadriAttributeValueType)shapeAttributeValueType)
                    {
                        case QuadriAttributeValueType.UNSIGNED_T:
                        case QuadriAttributeValueType.SIGNED_T:
                        case QuadriAttributeValueType.CODE_T:
                        case QuadriAttributeValueType.OPERATOR_T:
                        case QuadriAttributeValueType.ENUM_T:
                        case QuadriAttributeValueType.INT32_T:
                            {
                                List<int> items = new List<int>();
                                foreach (string itemString in valueList)
                                {
                                    items.Add(Int32.Parse(itemString));
                                }
                                m_Value = items;
                            }
                            break;
                        case QuadriAttributeValueType.DOUBLE_T:
                            {
                                List<double> items = new List<double>();
                                foreach (string itemString in valueList)
                                {
                                    items.Add(Double.Parse(itemString));
                                }
                                m_Value = items;
                            }
                            break;
                        case QuadriAttributeValueType.FLOAT_T:
                            break;
                        case QuadriAttributeValueType.BOOLEAN_T:
                            {
                                List<bool> items = new List<bool>();
                                foreach (string itemString in valueList)
                                {
                                    items.Add(Boolean.Parse(itemString));
                                }
                                m_Value = items;
                            }
                            break;
                        case QuadriAttributeValueType.CHAR_T:
                            {
                                List<char> items = new List<char>();
                                foreach (string itemString in valueList)
                                {
                                    items.Add(char.Parse(itemString));
                                }
                                m_Value = items;
                            }
                            break;
                        case QuadriAttributeValueType.STRING_T:
                            m_Value = valueList;
                            break;
                        case QuadriAttributeValueType.COLOUR_T:
                            break;
                        case QuadriAttributeValueType.COORD3_T:
                            break;
                        case QuadriAttributeValueType.POINT_ARRAY_T:
                            break;
                        case QuadriAttributeValueType.BOUND_BOX_T:
                            break;
                        case QuadriAttributeValueType.INT16_T:
                            {
                                List<short> items = new List<short>();
                                foreach (string itemString in valueList)
                                {
                                    items.Add(Int16.Parse(itemString));
                                }
                                m_Value = items;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // The fields are set directly, so reading raises no ChangeData notification.
            m_shapeAttributeType = shapeAttributeType;
            m_shapeAttributeValueType = shapeAttributeValueType;
            m_Operator = comparisonOperator;
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// True for the operators the Compare methods evaluate through CompareTo. Exists is also
        /// excluded here, but each Compare method returns before testing this property.
        /// </summary>
        private bool IsSingleValueOperator
        {
            get { return (m_Operator != ComparisonOperators.In &&
                          m_Operator != ComparisonOperators.Between && 
                          m_Operator != ComparisonOperators.Exists); }
        }

        /// <summary>
        /// Maps the sign of a CompareTo result to the operator. Comparing an item 7 with 5 gives a
        /// positive result, which satisfies GreaterThan, GreaterThanOrEqual and NotEqual. In,
        /// Between and Exists leave the result false.
        /// </summary>
        private bool MatchCompareValue(Int32 compareValue)
        {
            bool result = false;

            switch(m_Operator)
            {
                case ComparisonOperators.LessThan:
                    result = compareValue < 0;
                    break;
                case ComparisonOperators.LessThanOrEqual:
                    result = compareValue <= 0;
                    break;
                case ComparisonOperators.GreaterThan:
                    result = compareValue > 0;
                    break;
                case ComparisonOperators.GreaterThanOrEqual:
                    result = compareValue >= 0;
                    break;
                case ComparisonOperators.Equal:
                    result = compareValue == 0;
                    break;
                case ComparisonOperators.NotEqual:
                    result = compareValue != 0;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Exists is true for every feature that reaches this point, which means one with a
        /// non-null value. A null m_Value makes every other operator false. The other Compare
        /// methods follow the same steps.
        /// </summary>
        private bool CompareInt(Int32 itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }

            bool result = false;

            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        // Int32.CompareTo(object) throws ArgumentException when m_Value is not a
                        // boxed Int32, for example a boxed Int16. The exception is logged and the
                        // result stays false.
                        result = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.GetLogger(ToString()).Error(
                            string.Format("Invalid value type ({0} not Int32)", m_Value.ToString()), ex);
                    }
                }
                else
                {
                    // In and Between need an IList<Int32>, such as the List<int> that ReadFromXML
                    // builds. Any other value leaves the result false.
                    IList<Int32> values = m_Value as IList<Int32>;
                    if (null != values)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                result = values.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                // Bounds are inclusive and taken in list order. With {10, 20}, the
                                // item 15 matches and 25 does not, while {20, 10} matches nothing.
                                // Fewer than two entries give false, and entries past the second
                                // are ignored.
                                if (values.Count >= 2)
                                {
                                    result = (itemValue >= values[0] && itemValue <= values[1]);
                                }
                                break;
                        }
                    }
                }
            }

            return result;
        }

        private bool CompareString(String itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }

            bool result = false;

            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        // String.CompareTo orders by the current culture, while In below tests
                        // ordinal, case-sensitive equality through the list's default comparer.
                        result = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.GetLogger(ToString()).Error(
                            string.Format("Invalid value type ({0} not String)", m_Value.ToString()), ex);
                    }
                }
                else
                {
                    IList<String> values = m_Value as IList<String>;
                    if (null != values)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                result = values.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (values.Count >= 2)
                                {
                                    // Between applies the same culture-sensitive ordering to both
                                    // inclusive bounds.
                                    result = (itemValue.CompareTo(values[0]) >= 0) &&
                                             (itemValue.CompareTo(values[1]) <= 0);
                                }
                                break;
                        }
                    }
                }
            }

            return result;
        }

        private bool CompareDouble(double itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }

            bool result = false;

            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        // Double.CompareTo(object) needs a boxed double. An Int32 value such as 5
                        // instead of 5.0 throws, is logged, and gives false.
                        result = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.GetLogger(ToString()).Error(
                            string.Format("Invalid value type ({0} not double)", m_Value.ToString()), ex);
                    }
                }
                else
                {
                    IList<double> values = m_Value as IList<double>;
                    if (null != values)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                // Contains uses exact double equality, so a stored 0.3 does not
                                // match an item computed as 0.1 + 0.2.
                                result = values.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (values.Count >= 2)
                                {
                                    result = (itemValue >= values[0]) &&
                                             (itemValue <= values[1]);
                                }
                                break;
                        }
                    }
                }
            }

            return result;
        }

        private bool CompareBoolean(bool itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }

            bool result = false;

            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        result = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.GetLogger(ToString()).Error(
                            string.Format("Invalid value type ({0} not boolean)", m_Value.ToString()), ex);
                    }
                }
                else
                {
                    IList<bool> values = m_Value as IList<bool>;
                    if (null != values)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                result = values.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (values.Count >= 2)
                                {
                                    // Booleans are ordered as false = 0 and true = 1. Bounds
                                    // {false, true} therefore accept both values, and {true, true}
                                    // accept only true.
                                    result = (itemValue ? 1 : 0) >= (values[0] ? 1 : 0) &&
                                             (itemValue ? 1 : 0) <= (values[1] ? 1 : 0);
                                }
                                break;
                        }
                    }
                }
            }

            return result;
        }

        private bool CompareChar(sbyte itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }

            bool result = false;

            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        // SByte.CompareTo(object) accepts only a boxed sbyte. Any other type
                        // throws, is logged, and gives false.
                        result = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.GetLogger(ToString()).Error(
                            string.Format("Invalid value type ({0} not char)", m_Value.ToString()), ex);
                    }
                }
                else
                {
                    // In and Between read an IList<sbyte>; other list types leave the result
                    // false.
                    IList<sbyte> values = m_Value as IList<sbyte>;
                    if (null != values)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                result = values.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (values.Count >= 2)
                                {
                                    result = (itemValue >= values[0]) &&
                                             (itemValue <= values[1]);
                                }
                                break;
                        }
                    }
                }
            }

            return result;
        }

        private bool CompareInt16(Int16 itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }

            bool result = false;

            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        // Int16.CompareTo(object) accepts only a boxed Int16, which ReadFromXML
                        // produces for INT16_T. A boxed Int32 throws here and is logged.
                        result = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.GetLogger(ToString()).Error(
                            string.Format("Invalid value type ({0} not boolean)", m_Value.ToString()), ex);
                    }
                }
                else
                {
                    IList<Int16> values = m_Value as IList<Int16>;
                    if (null != values)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                result = values.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (values.Count >= 2)
                                {
                                    // Bounds are inclusive and taken in list order, as in the
                                    // Int32 version.
                                    result = (itemValue) >= (values[0]) &&
                                             (itemValue) <= (values[1]);
                                }
                                break;
                        }
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
