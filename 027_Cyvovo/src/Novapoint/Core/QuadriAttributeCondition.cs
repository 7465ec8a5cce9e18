/*
 * Describes one attribute test on Quadri items: a list of attribute IDs, a data type, a comparison
 * operator, and a value that is either a single boxed value or, for In and Between, a typed list.
 * The property setters raise OnChanged(RuleChangeFlags.AttributeValue) only when the new value
 * differs. ReadFromXML rebuilds the fields from XML child elements and then calls Validate, which
 * rejects a condition that has no IDs. The Compare methods, one per data type, share one pattern:
 * Exists always matches, a null value never does, single-value operators go through CompareTo and
 * MatchCompareValue, and In or Between read the value as an IList of the same element type.
 * MatchRefLinkPart passes the attribute IDs of a reference link part to MatchAttribute and asks it
 * to stop at the first attribute of the right type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using log4net;
using nvdb;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A QuadriAttributeCondition matches a list of attribute IDs, an attribute type, an operator, and an attribute value.
    /// 
    /// Matching against an attribute value is done with the specified operator.
    /// The specified attributes are searched in order, until the first type match is found, or all attributes have been searched.
    /// The value type should match the specified attribute type. <seealso cref="AttribDataTypes"/>
    /// The value can either be single valued or multi valued, depending on the operator used.
    ///      All operators except operator In and Between are single-valued.
    ///      For operator In the value is expected to be a list of values, for operator Between a list of two values (lower and upper bound).
    /// 
    /// <para />
    /// <b>Examples:</b>
    /// new QuadriAttributeCondition(new int[] {2015}, AttribDataTypes.Int, ComparisonOperators.Between, new List&lt;int&gt; {3, 7});
    ///     could be used to match any Road Link Part with 3 &lt;= AADT &lt;= 7.
    ///     
    /// new QuadriAttributeCondition(new int[] {6179}, AttribDataTypes.String, ComparisonOperators.Equal, "ST42");
    ///     could be used to match any Road Link Part with Number = ST42.
    ///     
    /// new QuadriAttributeCondition(new int[] {6179}, AttribDataTypes.String, ComparisonOperators.In, new List&lt;String&gt; {"SV42", "SV43"});
    ///     could be used to match road segments explicitly identified as SV42 or SV43.
    /// </summary>
    public partial class QuadriAttributeCondition : QuadriBaseCondition
    {
        /// <summary>
        /// Selects the stopping rule that is handed to MatchAttribute; MatchRefLinkPart passes
        /// StopOnFirstCorrectType.
        /// </summary>
        enum AttributeIterationMethod
        {
            /// Evaluation should stop at the first attribute having correct data type
            /// (even if the value is not matched)
            StopOnFirstCorrectType,

            /// Evaluation should stop at the first attribute having correct data type and correct value
            /// If no attribute that matches the data type can match the value, evaluation continues with the next attribute
            StopOnFirstMathingValue
        }

        static ILog m_Log = LogManager.GetLogger(typeof(QuadriAttributeCondition));

        /// <summary>
        /// IDs are tried in array order, and a negative ID makes ContainsChildToParentAssociation
        /// return true. The field may be null or empty until ReadFromXML calls Validate, which then
        /// throws.
        /// </summary>
        private int[] m_AttributeIds;
        private AttribDataTypes m_AttributeValueType;
        private ComparisonOperators m_Operator;
        /// <summary>
        /// For single-value operators this is a boxed scalar whose runtime type must be exactly the
        /// item's type, because each CompareTo(object) throws ArgumentException otherwise. For In
        /// and Between it is a list read through as IList&lt;T&gt;, so a list of another element
        /// type, for example a List&lt;long&gt; checked by CompareInt, never matches.
        /// </summary>
        private Object m_Value;

        /// <summary>
        /// Optional name filter. It stays 0 and null under the four-argument and default
        /// constructors, and it is written to XML only when m_NameValue is non-empty and m_Value is
        /// not null.
        /// </summary>
        int m_NameAttributeId;
        string m_NameValue;
      
        /// <summary>
        /// Stores the caller's array itself, not a copy, so later edits to that array change this
        /// condition without raising OnChanged.
        /// </summary>
        public QuadriAttributeCondition(int[] attributeIds, AttribDataTypes attributeValueType, ComparisonOperators comparisonOperator, Object value, string nameValue, int nameAttributeId)
        {
            m_AttributeIds = attributeIds;
            m_AttributeValueType = attributeValueType;
            m_Operator = comparisonOperator;
            m_Value = value;
            m_NameAttributeId = nameAttributeId;
            m_NameValue = nameValue;
        }

        public QuadriAttributeCondition(int[] attributeIds, AttribDataTypes attributeValueType, ComparisonOperators comparisonOperator, Object value)
        {
            m_AttributeIds = attributeIds;
            m_AttributeValueType = attributeValueType;
            m_Operator = comparisonOperator;
            m_Value = value;
        }

        /// <summary>
        /// The single ID is wrapped in a one-element array so the rest of the class sees the same
        /// form as with the array constructors; the earlier null assignment is overwritten.
        /// </summary>
        public QuadriAttributeCondition(int attributeId, AttribDataTypes attributeValueType, ComparisonOperators comparisonOperator, Object value, string nameValue, int nameAttributeId)
        {
            m_AttributeIds = null;
            m_AttributeValueType = attributeValueType;
            m_Operator = comparisonOperator;
            m_Value = value;
            m_NameAttributeId = nameAttributeId;
            m_NameValue = nameValue;

            m_AttributeIds = new int[] {attributeId};
        }

        public QuadriAttributeCondition(int attributeId, AttribDataTypes attributeValueType, ComparisonOperators comparisonOperator, Object value)
        {
            m_AttributeIds = null;
            m_AttributeValueType = attributeValueType;
            m_Operator = comparisonOperator;
            m_Value = value;

            m_AttributeIds = new int[] { attributeId };
        }

        /// <summary>
        /// Leaves m_AttributeIds null, so GetAttributeIdsString returns an empty string and
        /// ContainsChildToParentAssociation returns false until AttributeIds is set or ReadFromXML
        /// runs.
        /// </summary>
        public QuadriAttributeCondition()
        {
            m_AttributeIds = null; 
            m_AttributeValueType = AttribDataTypes.Int;
            m_Operator = ComparisonOperators.Equal;
            m_Value = null;
            m_NameValue = null;
        }

        public int[] AttributeIds
        {
            get
            {
                return m_AttributeIds;
            }
            set
            {
                // Arrays compare by reference here. Assigning a new array with identical IDs still
                // raises OnChanged, while changing an element of the current array in place raises
                // nothing.
                if (value != m_AttributeIds)
                {
                    m_AttributeIds = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }
        public int NameAttributeId
        {
            get
            {
                return m_NameAttributeId;
            }
            set
            {
                if (value != m_NameAttributeId)
                {
                    m_NameAttributeId = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }
        public string NameValue
        {
            get
            {
                return m_NameValue;
            }
            set
            {
                // String != compares contents, so setting an equal string raises no change event.
                if (value != m_NameValue)
                {
                    m_NameValue = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }

        public AttribDataTypes AttributeValueType
        {
            get
            {
                return m_AttributeValueType;
            }
            set
            {
                if (value != m_AttributeValueType)
                {
                    m_AttributeValueType = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }
        public ComparisonOperators Operator
        {
            get
            {
                return m_Operator;
            }
            set
            {
                if (value != m_Operator)
                {
                    m_Operator = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }
        public Object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // For object this is a reference comparison: a freshly boxed 5 replacing a boxed 5
                // counts as a change and raises OnChanged.
                if (value != m_Value)
                {
                    m_Value = value;
                    OnChanged(RuleChangeFlags.AttributeValue);
                }
            }
        }

        /// <summary>
        /// Fills the localized template with the IDs joined by '/', the localized operator and the
        /// value text. For IDs {2015} with Between and List&lt;int&gt; {3, 7}, the arguments are
        /// "2015", "Between" (no resource exists for it) and "3, 7".
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(ResourceManager.GetString("QuadriAttributeCondition"),
                                     GetAttributeIdsString(),
                                     GetLocalizedComparisonOperator(m_Operator),
                                     GetValueString());
            }
        }

        public override string ToString()
        {
            return ResourceManager.GetString("QuadriAttributeConditionShort");
        }

        /// <summary>
        /// Writes the AttributeId, AttributeValueType, ComparisonOperator and Value elements that
        /// ReadFromXML looks for. Enum values are written by name, which ReadFromXML parses
        /// case-insensitively.
        /// </summary>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            if ((null != m_AttributeIds) && (m_AttributeIds.Length > 0))
            {
                xmlWriter.WriteStartElement("AttributeId");
                // All IDs go into one element as comma-separated text; for example {2015, 6179}
                // becomes "2015,6179", which ReadFromXML splits on commas.
                for(int i=0; i<m_AttributeIds.Length; i++)
                {
                    xmlWriter.WriteValue(m_AttributeIds[i]);
                    if (i < m_AttributeIds.Length - 1)
                    {
                        xmlWriter.WriteValue(",");
                    }
                }
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("AttributeValueType");
            xmlWriter.WriteString(m_AttributeValueType.ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ComparisonOperator");
            xmlWriter.WriteString(m_Operator.ToString());
            xmlWriter.WriteEndElement();

            if (null != m_Value)
            {
                // A list value becomes one Value element per item, and ReadFromXML collects all of
                // them. A string is not an IList, so it takes the single-value branch.
                IList items = m_Value as IList;
                if (null != items)
                {
                    foreach (object item in items)
                    {
                        xmlWriter.WriteStartElement("Value");
                        if (m_AttributeValueType != AttribDataTypes.Double)
                        {
                            xmlWriter.WriteString(item.ToString());
                        }
                        else
                        {
                            // The "N" format with invariant culture writes group separators and
                            // two decimals, so 1234.567 is written as "1,234.57". ReadFromXML
                            // parses it back with the invariant culture, which accepts the
                            // thousands separator.
                            Double value = System.Convert.ToDouble(item);
                            xmlWriter.WriteString(value.ToString("N", CultureInfo.InvariantCulture.NumberFormat));
                        }
                        xmlWriter.WriteEndElement();
                    }
                }
                else
                {
                    xmlWriter.WriteStartElement("Value");
                    if (m_AttributeValueType != AttribDataTypes.Double)
                    {
                        xmlWriter.WriteString(m_Value.ToString());
                    }
                    else
                    {
                        Double value = System.Convert.ToDouble(m_Value);
                        xmlWriter.WriteString(value.ToString("N", CultureInfo.InvariantCulture.NumberFormat));
                    }
                    xmlWriter.WriteEndElement();
                }

                // The name elements sit inside the null check on m_Value, so a condition without a
                // value never stores its name filter.
                if (HasNameMatch())
                {
                    xmlWriter.WriteStartElement("NameAttributeId");
                    xmlWriter.WriteValue(m_NameAttributeId);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("NameValue");
                    xmlWriter.WriteString(m_NameValue);
                    xmlWriter.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Parses into locals that start as Equal and Int, ignores unknown elements, assigns the
        /// fields only after all children are read, and finally calls Validate.
        /// </summary>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            ComparisonOperators oper = ComparisonOperators.Equal;
            AttribDataTypes attributeValueType = AttribDataTypes.Int;
            int[] attributeIds = null;

            List<string> valueList = new List<string>();
            foreach (XmlNode xmlChildNode in xmlNode.ChildNodes)
            {
                if (xmlChildNode.NodeType == XmlNodeType.Element)
                {
                    if (xmlChildNode.LocalName == "AttributeId")
                    {
                        // Empty pieces are dropped, so "2015,,6179" gives two IDs. A non-numeric
                        // piece throws FormatException from Convert.ToInt32, and that exception is
                        // not caught here.
                        string[] attrIdStrings = xmlChildNode.InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        attributeIds = new int[attrIdStrings.Length];
                        for (int i = 0; i < attrIdStrings.Length; i++)
                        {
                            string attrIdString = attrIdStrings[i];
                            attributeIds[i] = Convert.ToInt32(attrIdString.Trim());
                        }

                        continue;
                    }
                    if (xmlChildNode.LocalName == "AttributeValueType")
                    {
                        try
                        {
                            // Parsing ignores case. Unknown text is logged and the default Int is
                            // kept instead of failing the whole read.
                            attributeValueType = (AttribDataTypes)Enum.Parse(typeof(AttribDataTypes), xmlChildNode.InnerText, true);
                        }
                        catch (ArgumentException ae)
                        {
                            LogManager.GetLogger(ToString()).Error(string.Format("Invalid attribute value type ({0}) in XML", xmlChildNode.InnerText), ae);
                        }
                        continue;
                    }
                    if (xmlChildNode.LocalName == "ComparisonOperator")
                    {
                        try
                        {
                            // Unknown operator text is logged and the default Equal is kept.
                            oper = (ComparisonOperators)Enum.Parse(typeof(ComparisonOperators), xmlChildNode.InnerText, true);
                        }
                        catch (ArgumentException ae)
                        {
                            LogManager.GetLogger(ToString()).Error(string.Format("Invalid operator ({0}) in XML", xmlChildNode.InnerText), ae);
                        }
                        continue;
                    }
                    if (xmlChildNode.LocalName == "Value")
                    {
                        valueList.Add(xmlChildNode.InnerText);
                    }
                    else if (xmlChildNode.LocalName == "NameAttributeId")
                    {
                        // These two are set through the properties, so they raise OnChanged,
                        // unlike the fields assigned directly further down.
                        NameAttributeId = Convert.ToInt32(xmlChildNode.InnerText.Trim());
                    }
                    else if (xmlChildNode.LocalName == "NameValue")
                    {
                        NameValue = xmlChildNode.InnerText;
                    }
                }
            }
            // The operator decides the value's shape. Exists and the other single-value operators
            // use only the first Value element, while In and Between convert every element into a
            // list of the matching CLR type.
            if (valueList.Count > 0)
            {
                if ((oper != ComparisonOperators.In) && (oper != ComparisonOperators.Between))
                {
                    string value = valueList[0];
                    // A data type not listed in this switch leaves m_Value as it was before the
                    // read.
                    switch (attributeValueType)
                    {
                        case AttribDataTypes.Int:
                        case AttribDataTypes.Date:
                        case AttribDataTypes.Time:
                        case AttribDataTypes.Association:
                        case AttribDataTypes.Enum:
                        case AttribDataTypes.DateTime:
                            // Date, time, association, enum and date-time values are all stored as
                            // Int32; for example "42" becomes a boxed 42.
                            m_Value = Convert.ToInt32(value);
                            break;

                        case AttribDataTypes.Double:
                            m_Value = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
                            break;

                        case AttribDataTypes.Bool:
                            m_Value = Convert.ToBoolean(value);
                            break;

                        case AttribDataTypes.Char:
                            m_Value = Convert.ToChar(value);
                            break;

                        case AttribDataTypes.String:
                            m_Value = value;
                            break;
                        case AttribDataTypes.ShortDate:
                            // Stored as Int16; text outside -32768..32767 throws
                            // OverflowException.
                            m_Value = Convert.ToInt16(value);
                            break;
                    }
                }
                else
                {
                    switch (attributeValueType)
                    {
                        case AttribDataTypes.Int:
                        case AttribDataTypes.Date:
                        case AttribDataTypes.Time:
                        case AttribDataTypes.Association:
                        case AttribDataTypes.Enum:
                        case AttribDataTypes.DateTime:
                            List<int> listOfInt = new List<int>();
                            foreach (string strValue in valueList)
                            {
                                listOfInt.Add(Convert.ToInt32(strValue));
                            }
                            m_Value = listOfInt;
                            break;

                        case AttribDataTypes.Double:
                            List<Double> listOfDouble = new List<double>();
                            foreach (string strValue in valueList)
                            {
                                listOfDouble.Add(Convert.ToDouble(strValue, CultureInfo.InvariantCulture.NumberFormat));
                            }
                            m_Value = listOfDouble;
                            break;

                        case AttribDataTypes.Bool:
                            List<bool> listOfBool = new List<bool>();
                            foreach (string strValue in valueList)
                            {
                                listOfBool.Add(Convert.ToBoolean(strValue));
                            }
                            m_Value = listOfBool;
                            break;

                        case AttribDataTypes.Char:
                            List<char> listOfChar = new List<char>();
                            foreach (string strValue in valueList)
                            {
                                listOfChar.Add(Convert.ToChar(strValue));
                            }
                            m_Value = listOfChar;
                            break;

                        case AttribDataTypes.String:
                            // The collected List<string> is used as is, which fits the
                            // IList<string> cast in CompareString.
                            m_Value = valueList;
                            break;
                        case AttribDataTypes.ShortDate:
                            List<Int16> listOfShort = new List<Int16>();
                            foreach (string strValue in valueList)
                            {
                                listOfShort.Add(Convert.ToInt16(strValue));
                            }
                            m_Value = listOfShort;
                            break;
                    }
                }
            }
            else
            {
                // With no Value elements, any previous value is cleared.
                m_Value = null;
            }

            // These fields are assigned without OnChanged. If Validate then throws, the fields
            // already hold the new, incomplete state.
            m_AttributeIds = attributeIds;
            m_AttributeValueType = attributeValueType;
            m_Operator = oper;

            // Validate integrity
            Validate();
        }

        /// <summary>
        /// Exists counts as multi-valued here, which sends GetValueString to its list branch; the
        /// Compare methods handle Exists before they check this.
        /// </summary>
        private bool IsSingleValueOperator
        {
            get 
            {
                return !(m_Operator == ComparisonOperators.In) && 
                       !(m_Operator == ComparisonOperators.Between) &&
                       !(m_Operator == ComparisonOperators.Exists);
            }
        }

        /// <summary>
        /// Turns the sign of a CompareTo result into a match. Item 5 against value 7 gives a
        /// negative result, so LessThan, LessThanOrEqual and NotEqual match and Equal does not. In,
        /// Between, Exists and any other operator yield false.
        /// </summary>
        private bool MatchCompareValue(int compareValue)
        {
            bool match = false;
            switch (m_Operator)
            {
                case ComparisonOperators.LessThan:
                    match = (compareValue < 0);
                    break;
                case ComparisonOperators.LessThanOrEqual:
                    match = (compareValue <= 0);
                    break;
                case ComparisonOperators.GreaterThan:
                    match = (compareValue > 0);
                    break;
                case ComparisonOperators.GreaterThanOrEqual:
                    match = (compareValue >= 0);
                    break;
                case ComparisonOperators.Equal:
                    match = (compareValue == 0);
                    break;
                case ComparisonOperators.NotEqual:
                    match = (compareValue != 0);
                    break;
            }
            return match;
        }

        /// <summary>
        /// Int32.CompareTo(object) throws ArgumentException unless m_Value is a boxed Int32, so a
        /// boxed long or a string is logged and treated as no match. Between is inclusive and reads
        /// only the first two list items: with {3, 7}, both 3 and 7 match and 8 does not, and a
        /// list with fewer than two items never matches.
        /// </summary>
        private bool CompareInt(int itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }
            bool match = false;
            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        match = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ae)
                    {
                        LogManager.GetLogger(ToString()).Error(string.Format("Invalid value type ({0} not Int32)", m_Value.ToString()), ae);
                    }
                }
                else
                {
                    IList<Int32> itemList = m_Value as IList<Int32>;
                    if (null != itemList)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                match = itemList.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if(itemList.Count >= 2)
                                {
                                    match =  itemValue >= itemList[0] && itemValue <= itemList[1] ? true : false;
                                }
                                break;
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Equal and the other single-value operators use culture-sensitive String.CompareTo, while
        /// In uses List.Contains string equality. Between compares lexically, so "SV420" lies
        /// between "SV42" and "SV43". A null itemValue throws NullReferenceException for the
        /// single-value operators and for Between.
        /// </summary>
        private bool CompareString(string itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }
            bool match = false;
            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        match = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ae)
                    {
                        LogManager.GetLogger(ToString()).Error(string.Format("Invalid value type ({0} not String)", m_Value.ToString()), ae);
                    }
                }
                else
                {
                    IList<string> itemList = m_Value as IList<string>;
                    if (null != itemList)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                match = itemList.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (itemList.Count >= 2)
                                {
                                    match = (itemValue.CompareTo(itemList[0]) >= 0 && itemValue.CompareTo(itemList[1]) <= 0) ? true : false;
                                }
                                break;
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Double.CompareTo(object) requires a boxed Double, so a value stored as a boxed Int32 is
        /// logged and fails. In uses exact equality, so 0.1 + 0.2 is not found in a list that holds
        /// 0.3.
        /// </summary>
        private bool CompareDouble(Double itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }
            bool match = false;
            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        match = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ae)
                    {
                        LogManager.GetLogger(ToString()).Error(string.Format("Invalid value type ({0} not double)", m_Value.ToString()), ae);
                    }
                }
                else
                {
                    IList<Double> itemList = m_Value as IList<Double>;
                    if (null != itemList)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                match = itemList.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (itemList.Count >= 2)
                                {
                                    match = itemValue >= itemList[0] && itemValue <= itemList[1] ? true : false;
                                }
                                break;
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// false sorts before true in CompareTo, so GreaterThan with the value false matches only
        /// true. Between maps false to 0 and true to 1, so bounds {false, true} accept both values
        /// and {true, false} accept neither.
        /// </summary>
        private bool CompareBoolean(bool itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }
            bool match = false;
            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        match = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ae)
                    {
                        LogManager.GetLogger(ToString()).Error(string.Format("Invalid value type ({0} not boolean)", m_Value.ToString()), ae);
                    }
                }
                else
                {
                    IList<bool> itemList = m_Value as IList<bool>;
                    if (null != itemList)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                match = itemList.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (itemList.Count >= 2)
                                {
                                    match = (Convert.ToUInt32(itemValue) >= Convert.ToUInt32(itemList[0]) && 
                                        Convert.ToUInt32(itemValue) <= Convert.ToUInt32(itemList[1])) ? true : false;
                                }
                                break;
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Takes an sbyte and requires m_Value to be a boxed SByte or an IList&lt;sbyte&gt;. Any
        /// other runtime type is logged (single value) or ignored (list), and the result is false.
        /// </summary>
        private bool CompareChar(sbyte itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }
            bool match = false;
            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        match = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ae)
                    {
                        LogManager.GetLogger(ToString()).Error(string.Format("Invalid value type ({0} not char)", m_Value.ToString()), ae);
                    }
                }
                else
                {
                    IList<sbyte> itemList = m_Value as IList<sbyte>;
                    if (null != itemList)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                match = itemList.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (itemList.Count >= 2)
                                {
                                    match = itemValue >= itemList[0] && itemValue <= itemList[1] ? true : false;
                                }
                                break;
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Requires a boxed Int16 or an IList&lt;Int16&gt;, the shapes ReadFromXML produces for
        /// ShortDate. For example, with Between {1, 12}, an item of 12 matches.
        /// </summary>
        private bool CompareInt16(Int16 itemValue)
        {
            if (ComparisonOperators.Exists == m_Operator)
            {
                return true;
            }
            bool match = false;
            if (null != m_Value)
            {
                if (IsSingleValueOperator)
                {
                    try
                    {
                        match = MatchCompareValue(itemValue.CompareTo(m_Value));
                    }
                    catch (ArgumentException ae)
                    {
                        LogManager.GetLogger(ToString()).Error(string.Format("Invalid value type ({0} not boolean)", m_Value.ToString()), ae);
                    }
                }
                else
                {
                    IList<Int16> itemList = m_Value as IList<Int16>;
                    if (null != itemList)
                    {
                        switch (m_Operator)
                        {
                            case ComparisonOperators.In:
                                match = itemList.Contains(itemValue);
                                break;
                            case ComparisonOperators.Between:
                                if (itemList.Count >= 2)
                                {
                                    match = itemValue >= itemList[0] && itemValue <= itemList[1] ? true : false;
                                }
                                break;
                        }
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Between has no case here, so it falls to the default and shows the plain enum name
        /// "Between".
        /// </summary>
        private string GetLocalizedComparisonOperator(ComparisonOperators oper)
        {
            switch(oper)
            {
                case ComparisonOperators.LessThan:
                    return ResourceManager.GetString("ComparisonOperator_LessThan");
                case ComparisonOperators.LessThanOrEqual:
                    return ResourceManager.GetString("ComparisonOperator_LessThanOrEqual");
                case ComparisonOperators.GreaterThan:
                    return ResourceManager.GetString("ComparisonOperator_GreaterThan");
                case ComparisonOperators.GreaterThanOrEqual:
                    return ResourceManager.GetString("ComparisonOperator_GreaterThanOrEqual");
                case ComparisonOperators.Equal:
                    return ResourceManager.GetString("ComparisonOperator_Equal");
                case ComparisonOperators.NotEqual:
                    return ResourceManager.GetString("ComparisonOperator_NotEqual");
                case ComparisonOperators.In:
                    return ResourceManager.GetString("ComparisonOperator_In");
                case ComparisonOperators.Exists:
                    return ResourceManager.GetString("ComparisonOperator_Exists");
                default: return oper.ToString();
            }
        }

        /// <summary>
        /// Joins the IDs with '/'; for example {2015, 6179} gives "2015/6179", and a null or empty
        /// array gives an empty string.
        /// </summary>
        private string GetAttributeIdsString()
        {
            string strAttributeIds = "";

            if (null != m_AttributeIds)
            {
                for (int i=0; i<m_AttributeIds.Length; i++)
                {
                    if (i == 0)
                    {
                        strAttributeIds = m_AttributeIds[0].ToString();
                    }
                    else
                    {
                        strAttributeIds += "/" + m_AttributeIds[i].ToString();
                    }
                }
            }
            return strAttributeIds;
        }

        /// <summary>
        /// Single-value operators print m_Value.ToString(), or an empty string when it is null.
        /// Otherwise only an IList&lt;Int32&gt; is rendered, as for example "3, 7"; lists of
        /// double, string or other types, and Exists without a list, give an empty string.
        /// </summary>
        private string GetValueString()
        {
            string strValue;

            if (IsSingleValueOperator)
            {
                if (null != m_Value)
                {
                    return m_Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }

            strValue = "";
            IList<Int32> itemList = m_Value as IList<Int32>;
            if (null != itemList)
            {
                int i = 0;
                foreach (Int32 itemValue in itemList)
                {
                    if (i == 0)
                    {
                        strValue = itemList[0].ToString();
                    }
                    else
                    {
                        strValue += ", " + itemValue.ToString();
                    }

                    i++;
                }
            }
            return strValue;
        }

        /// <summary>
        /// Called at the end of ReadFromXML. The message embeds Description, which is built from
        /// the fields that have already been overwritten.
        /// </summary>
        private void Validate()
        {
            if ((null == m_AttributeIds) || (m_AttributeIds.Length == 0))
            {
                throw new ArgumentException(string.Format("No attribute ID specified. ({0})", Description), "attributeIds");
            }
        }

        /// <summary>
        /// A null or empty name value means there is no name filter, and WriteToXML then leaves out
        /// both name elements.
        /// </summary>
        private bool HasNameMatch()
        {
            return !string.IsNullOrEmpty(m_NameValue);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null part. The attribute set and the project's empty
        /// feature set are disposed by the using blocks as soon as MatchAttribute returns, so the
        /// native sets passed to it are valid only during that call.
        /// </summary>
        private unsafe bool MatchRefLinkPart(QuadriRefLinkPart refLinkPart)
        {
            bool result;

            if (null == refLinkPart)
            {
                throw new ArgumentNullException("refLinkPart");
            }

            using (QuadriAttributeSet attributes = refLinkPart.Attributes)
            using (QuadriFeatureSet featureSet = refLinkPart.Model.Project.GetEmptyFeatureSet())
            {
                result = MatchAttribute(attributes.NativeAttributeSet, m_AttributeIds, featureSet.NativeFeatureSet,
                                        AttributeIterationMethod.StopOnFirstCorrectType);
            }

            return result;
        }

        /// <summary>
        /// Copies the field to a local before the loop and returns true as soon as any ID is
        /// negative; for example {2015, -6179} gives true, while null gives false.
        /// </summary>
        private bool ContainsChildToParentAssociation()
        {
            int[] attributeIds = m_AttributeIds;
            if (null != attributeIds)
            {
                foreach (int attributeId in attributeIds)
                {
                    if (attributeId < 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
