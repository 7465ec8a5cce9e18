/*
 * Wraps an element that holds a typeID and the ids of the attributes supplying a name and a value,
 * along with string forms of those and a value format. The three integer properties parse their
 * attribute on each read, while the string properties pass the text straight through.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for NameValuePair.
	/// </summary>
	public class NameValuePair: XmlEntry
	{
		
		public NameValuePair(XmlElement xmlEl): base(xmlEl)
		{
		}

		public int TypeID
		{
			get 
			{
				// GetAttribute returns an empty string for a missing attribute, which maps to 0.
				// Whitespace or non-numeric text reaches int.Parse and throws, and the two integer
				// getters below behave the same way.
				string tagValue = Xml.GetAttribute("typeID");
				if (tagValue == string.Empty)
				{
					return 0;
				}

				return int.Parse(tagValue);
			}
			set {Xml.SetAttribute("typeID", value.ToString());}
		}

		public int AttributeForName
		{
			get 
			{
				string tagValue = Xml.GetAttribute("attributeForName");
				if (tagValue == string.Empty)
				{
					return 0;
				}

				return int.Parse(tagValue);
			}
			set {Xml.SetAttribute("attributeForName", value.ToString());}
		}

		public int AttributeForValue
		{
			get 
			{
				string tagValue = Xml.GetAttribute("attributeForValue");
				if (tagValue == string.Empty)
				{
					return 0;
				}

				return int.Parse(tagValue);
			}
			set {Xml.SetAttribute("attributeForValue", value.ToString());}
		}

		public string AttributeForNameValue
		{
			get {return Xml.GetAttribute("attributeForNameValue");}
			set {Xml.SetAttribute("attributeForNameValue", value);}
		}
		
		public string AttributeForValueValue
		{
			get {return Xml.GetAttribute("attributeForValueValue");}
			set {Xml.SetAttribute("attributeForValueValue", value);}
		}

		public string AttributeForValueValueFormat
		{
			get {return Xml.GetAttribute("attributeForValueValueFormat");}
			set {Xml.SetAttribute("attributeForValueValueFormat", value);}
		}

	}
}
