/*
 * Describes one property that a task may carry, and writes that description to XML and reads it
 * back. Several constructors check the name, description and datatype and fill the same fields;
 * only the enum constructor fills the table of legal values. The Is…Query methods sort the
 * datatype into overlapping groups. WriteToXml writes the fields as sibling child elements in a
 * fixed order, and CreateFromXml reads those elements back through the same constructors, so their
 * checks run again on load. Equality and hashing compare the fields one by one, and the legal
 * values are compared by their integer key.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Core
{

    /// <summary>
    /// Prototype for a property that a Task may have.
    /// </summary>
    public sealed class TaskPropertyDefinition : IEquatable<TaskPropertyDefinition>
    {
        #region Member Data

        /// <summary>
        /// Required key of the definition; every constructor rejects null or "" but accepts a name
        /// made only of whitespace.
        /// </summary>
        private string m_Name;

        /// <summary>
        /// Display text; when the constructor gets a null or whitespace caption it falls back to
        /// the name, so it is never null after construction.
        /// </summary>
        private string m_Caption;

        /// <summary>
        /// Never null after construction, but it may be an empty string.
        /// </summary>
        private string m_Description;

        /// <summary>
        /// True unless a constructor that takes a browsable flag is given false.
        /// </summary>
        private bool m_Browsable;

        /// <summary>
        /// Only the six-argument constructor and the measurement constructor can set this to false;
        /// the others fix it to true.
        /// </summary>
        private bool m_SaveToTemplate;

        /// <summary>
        /// Drives the Is…Query classification, the LegalValues guard and the XML Enum branch.
        /// </summary>
        private TaskPropertyType m_Datatype;

        /// <summary>
        /// Set only by the measurement constructor; other constructors leave the enum's default
        /// value.
        /// </summary>
        private MeasurementType m_MeasurementType;

        /// <summary>
        /// Only set when Datatype == TaskPropertyType.Enum
        /// </summary>
        private Dictionary<int, TaskPropertyEnumValue> m_LegalValues;

        /// <summary>
        /// Read-only wrapper over m_LegalValues, created on the first read of LegalValues and then
        /// reused.
        /// </summary>
        private ReadOnlyDictionary<int, TaskPropertyEnumValue> m_ReadOnlyLegalValues;
        #endregion

        #region XML Constants

        /// <summary>
        /// XML_TAG_NAME
        /// </summary>
        private const string XML_TAG_NAME = "Name";

        /// <summary>
        /// XML_TAG_CAPTION
        /// </summary>
        private const string XML_TAG_CAPTION = "Caption";

        /// <summary>
        /// XML_TAG_DESCRIPTION
        /// </summary>
        private const string XML_TAG_DESCRIPTION = "Description";

        /// <summary>
        /// XML_TAG_DATATYPE
        /// </summary>
        private const string XML_TAG_DATATYPE = "Datatype";

        /// <summary>
        /// XML_TAG_BROWSABLE
        /// </summary>
        private const string XML_TAG_BROWSABLE = "Browsable";

        /// <summary>
        /// XML_TAG_SAVE_TO_TEMPLATE
        /// </summary>
        private const string XML_TAG_SAVE_TO_TEMPLATE = "SaveToTemplate";

        /// <summary>
        /// XML_TAG_LEGAL_VALUES
        /// </summary>
        private const string XML_TAG_LEGAL_VALUES = "LegalValues";

        /// <summary>
        /// XML_TAG_ENUM
        /// </summary>
        private const string XML_TAG_ENUM = "Enum";

        /// <summary>
        /// XML_TAG_VALUE
        /// </summary>
        private const string XML_TAG_VALUE = "Value";
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyDefinition"/> class.
        /// </summary>
        public TaskPropertyDefinition(string name, string description, TaskPropertyType datatype)
        {
            // The fields are assigned before the checks below; a failed check throws, so the
            // half-filled object is never returned to a caller.
            m_Name = name;
            m_Caption = name;
            m_Description = description;
            m_Browsable = true;
            m_SaveToTemplate = true;
            m_Datatype = datatype;
            m_LegalValues = null;

            // Null is checked first so that a null name gives ArgumentNullException rather than
            // the ArgumentException for an empty name.
            if (null == name)
            {
                throw new ArgumentNullException("name");
            }

            // After the null check this only catches "", so a name such as " " is accepted.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name parameter is empty");
            }

            // Only null is rejected; an empty description is valid.
            if (null == description)
            {
                throw new ArgumentNullException("description");
            }

            // Rejects numbers cast to TaskPropertyType that match no declared member, e.g.
            // (TaskPropertyType)999.
            if (!Enum.IsDefined(typeof(TaskPropertyType), datatype))
            {
                throw new ArgumentException("Invalid datatype");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyDefinition"/> class.
        /// </summary>
        public TaskPropertyDefinition(string name, string caption, string description, TaskPropertyType datatype)
        {
            // Same checks as the name/description constructor, plus a separate caption with a
            // fallback.
            m_Name = name;
            m_Caption = caption;
            m_Description = description;
            m_Browsable = true;
            m_SaveToTemplate = true;
            m_Datatype = datatype;
            m_LegalValues = null;

            if (null == name)
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name parameter is empty");
            }

            if (null == description)
            {
                throw new ArgumentNullException("description");
            }

            if (!Enum.IsDefined(typeof(TaskPropertyType), datatype))
            {
                throw new ArgumentException("Invalid datatype");
            }

            // Runs after validation, so a null caption never reaches m_Caption; caption "  " with
            // name "Width" gives caption "Width".
            if (string.IsNullOrWhiteSpace(caption))
            {
                m_Caption = name;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyDefinition"/> class.
        /// </summary>
        public TaskPropertyDefinition(string name, string caption, string description, TaskPropertyType datatype,
            bool browsable, bool saveToTemplate)
        {
            // Gives full control of both flags; the measurement constructor and CreateFromXml's
            // non-enum branch go through this one.
            m_Name = name;
            m_Caption = caption;
            m_Description = description;
            m_Browsable = browsable;
            m_SaveToTemplate = saveToTemplate;
            m_Datatype = datatype;
            m_LegalValues = null;

            if (null == name)
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name parameter is empty");
            }

            if (null == description)
            {
                throw new ArgumentNullException("description");
            }

            if (!Enum.IsDefined(typeof(TaskPropertyType), datatype))
            {
                throw new ArgumentException("Invalid datatype");
            }

            if (string.IsNullOrWhiteSpace(caption))
            {
                m_Caption = name;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyDefinition"/> class.
        /// </summary>
        public TaskPropertyDefinition(string name, string caption, string description, TaskPropertyType datatype,
            bool browsable)
        {
            // Same as the six-argument form with SaveToTemplate fixed to true.
            m_Name = name;
            m_Caption = caption;
            m_Description = description;
            m_Browsable = browsable;
            m_SaveToTemplate = true;
            m_Datatype = datatype;
            m_LegalValues = null;

            if (null == name)
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name parameter is empty");
            }

            if (null == description)
            {
                throw new ArgumentNullException("description");
            }

            if (!Enum.IsDefined(typeof(TaskPropertyType), datatype))
            {
                throw new ArgumentException("Invalid datatype");
            }

            if (string.IsNullOrWhiteSpace(caption))
            {
                m_Caption = name;
            }
        }

        /// <summary>
        /// A number property measured as <paramref name="measurementType"/> (a length, height, angle, ...), which
        /// is shown and typed in the unit of that measurement.
        /// </summary>
        public TaskPropertyDefinition(string name, string caption, string description, MeasurementType measurementType,
            bool browsable = true, bool saveToTemplate = true)
            : this(name, caption, description, TaskPropertyType.Double, browsable, saveToTemplate)
        {
            // Runs after the chained constructor has checked the arguments, so the datatype is
            // always Double when a measurement is set.
            m_MeasurementType = measurementType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyDefinition"/> class.
        /// </summary>
        public TaskPropertyDefinition(string name, string caption, string description, IEnumerable<TaskPropertyEnumValue> enumValues, bool browsable)
        {
            // The datatype is forced to Enum, so no Enum.IsDefined check is needed, and
            // SaveToTemplate is fixed to true here.
            m_Name = name;
            m_Caption = caption;
            m_Description = description;
            m_Browsable = browsable;
            m_SaveToTemplate = true;
            m_Datatype = TaskPropertyType.Enum;

            // Created before the checks so that the loop below always has a dictionary to fill.
            m_LegalValues = new Dictionary<int, TaskPropertyEnumValue>();

            if (null == name)
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name parameter is empty");
            }

            if (null == description)
            {
                throw new ArgumentNullException("description");
            }

            // Null is rejected, but an empty sequence is allowed and gives an enum with no legal
            // values.
            if (null == enumValues)
            {
                throw new ArgumentNullException("enumValues");
            }

            if (string.IsNullOrWhiteSpace(caption))
            {
                m_Caption = name;
            }

            // Keys by TaskPropertyEnumValue.Value; two entries with the same integer, even with
            // different captions, throw instead of one replacing the other.
            foreach (TaskPropertyEnumValue enumValue in enumValues)
            {
                if (m_LegalValues.ContainsKey(enumValue.Value))
                {
                    throw new ArgumentException("Duplicate values in enumValues collection", "enumValues");
                }
                m_LegalValues.Add(enumValue.Value, enumValue);
            }
        }

        /// <summary>
        /// Determines whether this instance is input query.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is input query; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInputQuery()
        {
            // Widest group: any query or relation type, including LineString2D and
            // TaskRelationStrongSingle, which none of the narrower feature or result checks
            // include.
            switch (m_Datatype)
            {
                case TaskPropertyType.NormalInputQuery:
                case TaskPropertyType.PredecessorAwareInputQuery:
                case TaskPropertyType.ProcessBasedInputQuery:
                case TaskPropertyType.TaskRelationStrong:
                case TaskPropertyType.TaskRelationStrongSingle:
                case TaskPropertyType.TaskRelationWeak:
                case TaskPropertyType.LineString2D:
                case TaskPropertyType.CombinedNormalInputAndResultQuery:
                case TaskPropertyType.CombinedPredecessorAwareInputAndResultQuery:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether this instance is input feature query.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is input feature query; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInputFeatureQuery()
        {
            // Subset of IsInputQuery without the task relation and LineString2D types; e.g.
            // TaskRelationWeak is an input query but not an input feature query.
            switch (m_Datatype)
            {
                case TaskPropertyType.NormalInputQuery:
                case TaskPropertyType.PredecessorAwareInputQuery:
                case TaskPropertyType.ProcessBasedInputQuery:
                case TaskPropertyType.CombinedNormalInputAndResultQuery:
                case TaskPropertyType.CombinedPredecessorAwareInputAndResultQuery:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether this instance is result query.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is result query; otherwise, <c>false</c>.
        /// </returns>
        public bool IsResultQuery()
        {
            // Only the two combined types; each of them is also an input query and an input
            // feature query.
            switch (m_Datatype)
            {
                case TaskPropertyType.CombinedNormalInputAndResultQuery:
                case TaskPropertyType.CombinedPredecessorAwareInputAndResultQuery:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether this instance is task relations query.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is task relations query; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTaskRelationsQuery()
        {
            // Strong and weak relations only; TaskRelationStrongSingle returns false here even
            // though IsPredecessorProducingQuery returns true for it.
            switch (m_Datatype)
            {
                case TaskPropertyType.TaskRelationStrong:
                case TaskPropertyType.TaskRelationWeak:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether this instance is a query that may create predecessors
        /// </summary>
        /// <returns>
        /// <c>true</c> if is a query that may create predecessors; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPredecessorProducingQuery()
        {
            // Mixes relation types and predecessor-aware input types;
            // CombinedNormalInputAndResultQuery is an input query but returns false here.
            switch (m_Datatype)
            {
                case TaskPropertyType.TaskRelationStrong:
                case TaskPropertyType.TaskRelationStrongSingle:
                case TaskPropertyType.PredecessorAwareInputQuery:
                case TaskPropertyType.ProcessBasedInputQuery:
                case TaskPropertyType.CombinedPredecessorAwareInputAndResultQuery:
                    return true;

                default:
                    return false;
            }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string Caption
        {
            get { return m_Caption; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        public TaskPropertyType Datatype
        {
            get { return m_Datatype; }
        }

        /// <summary>
        /// The measurement a number property is shown and typed in (Undefined when it has none).
        /// </summary>
        public MeasurementType MeasurementType
        {
            // Stays at the enum's default value unless the measurement constructor was used.
            get { return m_MeasurementType; }
        }

        public bool Browsable
        {
            get { return m_Browsable; }
        }

        public bool SaveToTemplate
        {
            get { return m_SaveToTemplate; }
        }

        /// <summary>
        /// Only valid for Enum definitions; other datatypes throw instead of returning an empty
        /// table.
        /// </summary>
        public ReadOnlyDictionary<int, TaskPropertyEnumValue> LegalValues
        {
            get
            {
                if (TaskPropertyType.Enum != m_Datatype)
                {
                    throw new InvalidOperationException("No Legal Values defined. Property not of type Enum");
                }

                // The wrapper is built once, so later reads return the same instance.
                if (null == m_ReadOnlyLegalValues)
                {
                    // Ensures the wrapper always has a dictionary to wrap, giving an empty table
                    // rather than null.
                    if (null == m_LegalValues)
                    {
                        m_LegalValues = new Dictionary<int, TaskPropertyEnumValue>();
                    }
                    m_ReadOnlyLegalValues = new ReadOnlyDictionary<int, TaskPropertyEnumValue>(m_LegalValues);
                }

                return m_ReadOnlyLegalValues;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current
        /// <see cref="System.Object"/>.</param>
        /// <returns>true, if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.</returns>
        public sealed override bool Equals(object obj)
        {
            if (null == this)
            {
                return null == obj;
            }

            // The as cast turns an object of another type into null, which the typed Equals treats
            // as not equal.
            return Equals(obj as TaskPropertyDefinition);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> to compare with the current
        /// <see cref="System.Object"/>.</param>
        /// <returns>true, if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.</returns>
        public bool Equals(TaskPropertyDefinition other)
        {
            if (null == other)
            {
                return false;
            }

            // The cheap value checks come first so that most unequal pairs return before any
            // string or dictionary comparison.
            if (Datatype != other.Datatype)
            {
                return false;
            }

            if (Browsable != other.Browsable)
            {
                return false;
            }

            if (SaveToTemplate != other.SaveToTemplate)
            {
                return false;
            }

            // Ordinal comparison is case-sensitive, so "Width" and "width" make different
            // definitions.
            if (!string.Equals(Name, other.Name, StringComparison.Ordinal))
            {
                return false;
            }

            if (!string.Equals(Caption, other.Caption, StringComparison.Ordinal))
            {
                return false;
            }

            if (!string.Equals(Description, other.Description, StringComparison.Ordinal))
            {
                return false;
            }

            bool same = true;
            if (Datatype == TaskPropertyType.Enum)
            {
                // Safe to read here, because Datatype already matched, so other is also Enum and
                // its getter does not throw.
                ReadOnlyDictionary<int, TaskPropertyEnumValue> otherValues = other.LegalValues;

                if (null != m_LegalValues && m_LegalValues.Count > 0)
                {
                    // With equal counts and unique keys, finding every key of this table in
                    // other's table proves both tables hold the same keys.
                    if (m_LegalValues.Count != otherValues.Count)
                    {
                        return false;
                    }

                    TaskPropertyEnumValue otherLegalValue = null;

                    foreach (TaskPropertyEnumValue legalValue in m_LegalValues.Values)
                    {
                        otherLegalValue = null;
                        // Looked up by integer key; e.g. this {1:"A"} against other {2:"A"} fails
                        // here even though the captions match.
                        if (!otherValues.TryGetValue(legalValue.Value, out otherLegalValue))
                        {
                            return false;
                        }

                        // Each matched pair must also agree on caption and description, compared
                        // case-sensitively by TaskPropertyEnumValue.Equals.
                        if (!legalValue.Equals(otherLegalValue))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // 'm_LegalValues' is either null or empty. 'other' is only equal when it is also empty.
                    return otherValues.Count == 0;
                }
            }

            // Reached by non-enum definitions whose compared fields all matched, and by enum
            // definitions whose legal values all matched.
            return same;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="System.Object"/>.</returns>
        public sealed override int GetHashCode()
        {
            // Mixes each field into a running value: seed 391, then multiply by 23 and add the
            // next field's hash, so the order of the fields affects the result.
            int hash = m_Name.GetHashCode() + 391;
            hash = m_Caption.GetHashCode() + hash * 23;
            hash = m_Description.GetHashCode() + hash * 23;
            hash = m_Browsable.GetHashCode() + hash * 23;
            hash = m_SaveToTemplate.GetHashCode() + hash * 23;

            // The legal values are combined with XOR, starting from 7, so the result does not
            // depend on the order in which the dictionary returns them.
            if (null != m_LegalValues)
            {
                int combinedHash = 7;
                foreach (TaskPropertyEnumValue legalValue in m_LegalValues.Values)
                {
                    combinedHash = combinedHash ^ legalValue.GetHashCode();
                }
                hash = (hash * 23) + combinedHash;
            }

            return hash;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current
        /// <see cref="System.Object"/>.</returns>
        public sealed override string ToString()
        {
            // Returns the caption, which after construction is never null because it falls back to
            // the name.
            return m_Caption;
        }

        /// <summary>
        /// Writes to XML.
        /// </summary>
        /// <param name='xmlWriter'>
        /// XML writer.
        /// </param>
        public void WriteToXml(XmlWriter xmlWriter)
        {
            // Writes only child elements, with no wrapping element; the caller must open the
            // parent element before this call and close it after.
            if (null == xmlWriter)
            {
                throw new ArgumentNullException("xmlWriter");
            }

            xmlWriter.WriteStartElement(XML_TAG_NAME);
            xmlWriter.WriteString(m_Name);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_TAG_CAPTION);
            xmlWriter.WriteString(m_Caption);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_TAG_DESCRIPTION);
            xmlWriter.WriteString(m_Description);
            xmlWriter.WriteEndElement();

            // Writes the enum member's name, which CreateFromXml reads back with Enum.Parse.
            xmlWriter.WriteStartElement(XML_TAG_DATATYPE);
            xmlWriter.WriteString(((TaskPropertyType)m_Datatype).ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_TAG_BROWSABLE);
            // WriteValue writes a bool as "true" or "false", which bool.Parse in CreateFromXml
            // accepts.
            xmlWriter.WriteValue(m_Browsable);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_TAG_SAVE_TO_TEMPLATE);
            xmlWriter.WriteValue(m_SaveToTemplate);
            xmlWriter.WriteEndElement();

            // The LegalValues block is written only for an Enum definition whose table exists; an
            // empty table still writes an empty LegalValues element.
            if (null != m_LegalValues && m_Datatype == TaskPropertyType.Enum)
            {
                xmlWriter.WriteStartElement(XML_TAG_LEGAL_VALUES);

                foreach (TaskPropertyEnumValue legalValue in m_LegalValues.Values)
                {
                    xmlWriter.WriteStartElement(XML_TAG_ENUM);

                    xmlWriter.WriteStartElement(XML_TAG_VALUE);
                    // The integer key is written with WriteValue, which CreateFromXml reads back
                    // with int.Parse.
                    xmlWriter.WriteValue(legalValue.Value);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(XML_TAG_CAPTION);
                    xmlWriter.WriteString(legalValue.Caption);
                    xmlWriter.WriteEndElement();

                    // The description element is left out when it is null or whitespace, so a
                    // description of "  " is not written.
                    if (!string.IsNullOrWhiteSpace(legalValue.Description))
                    {
                        xmlWriter.WriteStartElement(XML_TAG_DESCRIPTION);
                        xmlWriter.WriteString(legalValue.Description);
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Creates from XML.
        /// </summary>
        /// <returns>The created TaskPropertyDefinition</returns>
        /// <param name='xmlElement'>
        /// XML element.
        /// </param>
        public static TaskPropertyDefinition CreateFromXml(XmlElement xmlElement)
        {
            if (null == xmlElement)
            {
                throw new ArgumentNullException("xmlElement");
            }

            // Reads the fields in the order WriteToXml wrote them, though each lookup is by
            // element name.
            string name = xmlElement.GetTextOfRequiredChildElement(XML_TAG_NAME);
            string caption = xmlElement.GetTextOfRequiredChildElement(XML_TAG_CAPTION);
            string description = xmlElement.GetTextOfRequiredChildElement(XML_TAG_DESCRIPTION);
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // for any other text, such as "1".
            bool browsable = bool.Parse(xmlElement.GetTextOfRequiredChildElement(XML_TAG_BROWSABLE));
            bool saveToTemplate = bool.Parse(xmlElement.GetTextOfRequiredChildElement(XML_TAG_SAVE_TO_TEMPLATE));

            // Enum.Parse also accepts numeric text; "999" parses here but is then rejected by
            // Enum.IsDefined in the constructor.
            TaskPropertyType datatype = (TaskPropertyType)Enum.Parse(typeof(TaskPropertyType),
                xmlElement.GetTextOfRequiredChildElement(XML_TAG_DATATYPE));

            if (TaskPropertyType.Enum == datatype)
            {
                List<TaskPropertyEnumValue> values = new List<TaskPropertyEnumValue>();

                // When no LegalValues element is found, values stays empty and the result is an
                // Enum definition with no legal values.
                XmlElement legalValuesElem = xmlElement.SelectSingleChildElement(XML_TAG_LEGAL_VALUES, true);

                if (null != legalValuesElem)
                {
                    foreach (XmlElement enumElem in legalValuesElem.SelectChildElements(XML_TAG_ENUM))
                    {
                        // Value and Caption are read as required elements and Description through
                        // the optional reader, matching how WriteToXml may omit the description.
                        TaskPropertyEnumValue legalValue = new TaskPropertyEnumValue(
                            int.Parse(enumElem.GetTextOfRequiredChildElement(XML_TAG_VALUE)),
                            enumElem.GetTextOfRequiredChildElement(XML_TAG_CAPTION),
                            enumElem.GetTextOfChildElement(XML_TAG_DESCRIPTION));

                        values.Add(legalValue);
                    }
                }

                // Legal values read from XML go through the constructor's duplicate check, so two
                // Enum elements with the same Value throw ArgumentException.
                return new TaskPropertyDefinition(name, caption, description, values, browsable);
            }
            else
            {
                // The six-argument constructor checks the name, description and parsed datatype
                // again.
                return new TaskPropertyDefinition(name, caption, description, datatype, browsable, saveToTemplate);
            }
        }
    }
}
