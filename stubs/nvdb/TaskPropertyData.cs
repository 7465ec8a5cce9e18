// Stand-in for the native model engine (nvdb): the properties of a task definition or of one of its executions.

namespace nvdb
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// One property value: its kind (String, Integer, Char, Boolean, Double, Time, Date, ShortDate, Attachment,
    /// AttachmentList, BlobAttachment, BlobAttachmentList, Selection, ...), its value and, for an attachment, the kind of file.
    /// </summary>
    public sealed class TaskPropertyValue
    {
        public string Kind;
        public object Value;
        public AttachmentType? AttachmentType;
    }

    /// <summary>
    /// The named property values of a task definition or execution. Values of the plain kinds (text, numbers, dates,
    /// lists of text) are written to the task file; objects of the model (selections, queries) live in memory.
    /// </summary>
    public sealed class TaskPropertyData
    {
        public readonly Dictionary<string, TaskPropertyValue> Values = new Dictionary<string, TaskPropertyValue>();

        /// <summary>Whether a value was set since the values were last read or saved.</summary>
        public bool IsChanged;

        /// <summary>The value of <paramref name="name"/> when it is of <paramref name="kind"/>, else null.</summary>
        public TaskPropertyValue Find(string name, string kind)
        {
            TaskPropertyValue value;
            if (null != name && Values.TryGetValue(name, out value) && (null == kind || value.Kind == kind))
                return value;
            return null;
        }

        /// <summary>Sets <paramref name="name"/> to <paramref name="value"/> of <paramref name="kind"/>.</summary>
        public TaskPropertyValue Set(string name, string kind, object value)
        {
            if (null == name)
                throw new ArgumentNullException("name");
            TaskPropertyValue property = new TaskPropertyValue();
            property.Kind = kind;
            property.Value = value;
            Values[name] = property;
            IsChanged = true;
            return property;
        }

        /// <summary>Writes the plain values as Property elements.</summary>
        public void Write(XmlWriter writer)
        {
            foreach (KeyValuePair<string, TaskPropertyValue> pair in Values)
            {
                object value = pair.Value.Value;
                string[] list = value as string[];
                if (null != value && null == list && !(value is string) && !(value is IConvertible))
                    continue;
                writer.WriteStartElement("Property");
                writer.WriteAttributeString("name", pair.Key);
                writer.WriteAttributeString("kind", pair.Value.Kind);
                if (pair.Value.AttachmentType.HasValue)
                    writer.WriteAttributeString("attachmentType", pair.Value.AttachmentType.Value.ToString());
                if (null != list)
                {
                    writer.WriteAttributeString("list", "true");
                    foreach (string item in list)
                        writer.WriteElementString("Item", item ?? string.Empty);
                }
                else if (null != value)
                {
                    writer.WriteAttributeString("code", Type.GetTypeCode(value.GetType()).ToString());
                    writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>Reads the Property elements under <paramref name="element"/>.</summary>
        public void Read(XmlElement element)
        {
            foreach (XmlElement propertyElement in element.SelectNodes("Property"))
            {
                object value = null;
                string code = propertyElement.GetAttribute("code");
                if (propertyElement.GetAttribute("list") == "true")
                {
                    List<string> items = new List<string>();
                    foreach (XmlElement itemElement in propertyElement.SelectNodes("Item"))
                        items.Add(itemElement.InnerText);
                    value = items.ToArray();
                }
                else if (code.Length > 0)
                {
                    value = Convert.ChangeType(propertyElement.InnerText, (TypeCode)Enum.Parse(typeof(TypeCode), code), CultureInfo.InvariantCulture);
                }
                TaskPropertyValue property = Set(propertyElement.GetAttribute("name"), propertyElement.GetAttribute("kind"), value);
                string attachmentType = propertyElement.GetAttribute("attachmentType");
                if (attachmentType.Length > 0)
                    property.AttachmentType = (AttachmentType)Enum.Parse(typeof(AttachmentType), attachmentType);
            }
        }
    }
}
