using System.Globalization;
using System.Xml;

namespace Cyvovo.Novapoint.Core.Network
{
	/// <summary>
	/// Reads the values of a configuration element's child elements.
	/// </summary>
	internal static class ConfigurationHelper
	{
		/// <summary>
		/// The whole number in the child element <paramref name="tag"/> of <paramref name="node"/>, or
		/// <paramref name="defaultValue"/> when the element is missing or holds no whole number.
		/// </summary>
		public static int GetValue(XmlNode node, string tag, int defaultValue)
		{
			XmlNode valueNode = node.SelectSingleNode("./" + tag);
			int value;
			if (null != valueNode && int.TryParse(valueNode.InnerText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return defaultValue;
		}
	}
}
