using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Reads and writes the attributes and children of the conversion file's elements. An absent
    /// or empty attribute reads as the given default.
    /// </summary>
    public static class XmlUtilities
    {
        /// <summary>
        /// The first child element under any of the tags (older files spell some tags otherwise),
        /// or null.
        /// </summary>
        public static XmlElement getChildWithoutCreated(XmlNode parent, params string[] tagNames)
        {
            return tagNames.Select(tagName => parent.SelectSingleNode(tagName) as XmlElement).FirstOrDefault(child => child != null);
        }

        /// <summary>
        /// Like getChildWithoutCreated, but an element under the first tag is appended when none is found.
        /// </summary>
        public static XmlElement getChild(XmlNode parent, params string[] tagNames)
        {
            XmlElement child = getChildWithoutCreated(parent, tagNames);
            if (child == null)
            {
                child = parent.OwnerDocument.CreateElement(tagNames[0]);
                parent.AppendChild(child);
            }
            return child;
        }

        public static bool hasChild(XmlNode parent, params string[] tagNames)
        {
            return getChildWithoutCreated(parent, tagNames) != null;
        }

        public static int countChild(XmlNode parent, string tagName)
        {
            return parent.SelectNodes(tagName).Count;
        }

        public static string getAttribute(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attribute = node.Attributes?[name];
            return attribute != null ? attribute.Value : defaultValue;
        }

        public static int getAttribute(XmlNode node, string name, int defaultValue)
        {
            string val = getAttribute(node, name, string.Empty);
            return val == string.Empty ? defaultValue : int.Parse(val, CultureInfo.InvariantCulture);
        }

        public static bool getAttribute(XmlNode node, string name, bool defaultValue)
        {
            string val = getAttribute(node, name, string.Empty);
            return val == string.Empty ? defaultValue : bool.Parse(val);
        }

        /// <summary>
        /// The attribute holds the name of a member of <paramref name="enumType"/>.
        /// </summary>
        public static object getAttribute(XmlNode node, string name, Type enumType, object defaultValue)
        {
            string val = getAttribute(node, name, string.Empty);
            return val == string.Empty ? defaultValue : Enum.Parse(enumType, val);
        }

        /// <summary>
        /// Like the enum getAttribute, but a member name followed by a number (e.g. "fieldCode3")
        /// reads as that member plus the number, and an unknown name reads as the default.
        /// </summary>
        public static object getAttributeAsEnumWithRange(XmlNode node, string name, Type enumType, object defaultValue)
        {
            string val = getAttribute(node, name, string.Empty);
            if (val == string.Empty)
                return defaultValue;
            if (Enum.GetNames(enumType).Contains(val))
                return Enum.Parse(enumType, val);
            string digits = new string(val.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
            string member = val.Substring(0, val.Length - digits.Length);
            if (digits.Length > 0 && Enum.GetNames(enumType).Contains(member))
                return Enum.ToObject(enumType, Convert.ToInt32(Enum.Parse(enumType, member)) + int.Parse(digits, CultureInfo.InvariantCulture));
            return defaultValue;
        }

        /// <summary>
        /// A path of attribute type ids, written comma separated; null when the attribute is absent.
        /// </summary>
        public static int[] GetAttributePath(XmlNode node, string name)
        {
            string val = getAttribute(node, name, string.Empty);
            if (val == string.Empty)
                return null;
            return val.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => int.Parse(id, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// Writes the path comma separated; null or an empty path removes the attribute.
        /// </summary>
        public static void SetAttributePath(XmlElement xml, string name, int[] path)
        {
            if (path == null || path.Length == 0)
                xml.RemoveAttribute(name);
            else
                xml.SetAttribute(name, string.Join(",", path.Select(id => id.ToString(CultureInfo.InvariantCulture))));
        }
    }
}
