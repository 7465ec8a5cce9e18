using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Reads attribute values of the configuration and layout files and turns them into values.
    /// A missing or unreadable value gives the empty string, 0 or the given default, never an
    /// exception.
    /// </summary>
    public static class XmlInterpreterTools
    {
        /// <summary>
        /// The value of the attribute with the given name, or the empty string.
        /// </summary>
        public static string FindAttributeValue(string name, XmlAttributeCollection attributes)
        {
            XmlAttribute attribute = attributes?[name];
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// The value of the attribute as a whole number, or 0.
        /// </summary>
        public static int FindAttributeValueReturnInt(string name, XmlAttributeCollection attributes)
        {
            return ConvertToInt(FindAttributeValue(name, attributes));
        }

        public static int ConvertToInt(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// A merge priority; 0 (no priority) where none is given.
        /// </summary>
        public static int ConvertToPriority(string value)
        {
            return ConvertToInt(value);
        }

        public static UiItemImportance ConvertToImportance(string value, UiItemImportance defaultValue)
        {
            return ConvertToEnum(value, defaultValue);
        }

        public static UiDockStyle ConvertToDockStyle(string value)
        {
            return ConvertToEnum(value, UiDockStyle.None);
        }

        /// <summary>
        /// The orientation of a split: "Vertical" or else horizontal.
        /// </summary>
        public static Orientation ConvertToSplitStyle(string value)
        {
            return ConvertToEnum(value, Orientation.Horizontal);
        }

        /// <summary>
        /// A size written "width,height", or the default.
        /// </summary>
        public static Size ConvertToSize(string value, Size defaultValue)
        {
            string[] parts = (value ?? string.Empty).Split(new[] { ',', ';', 'x' }, StringSplitOptions.RemoveEmptyEntries);
            int width, height;
            if (parts.Length == 2 &&
                int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out width) &&
                int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out height))
            {
                return new Size(width, height);
            }
            return defaultValue;
        }

        /// <summary>
        /// Where a node stands, for messages: its file and its path of elements (with ids).
        /// </summary>
        public static string GetConfigContext(XmlNode node)
        {
            if (node == null)
            {
                return string.Empty;
            }
            var path = new StringBuilder();
            for (XmlNode n = node; n != null && n.NodeType == XmlNodeType.Element; n = n.ParentNode)
            {
                string id = FindAttributeValue("ID", n.Attributes);
                path.Insert(0, "/" + n.LocalName + (id.Length > 0 ? "[" + id + "]" : string.Empty));
            }
            string file = node.OwnerDocument?.BaseURI;
            return string.IsNullOrEmpty(file) ? path.ToString() : file + ": " + path;
        }

        private static T ConvertToEnum<T>(string value, T defaultValue) where T : struct
        {
            T result;
            return !string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
        }
    }
}
