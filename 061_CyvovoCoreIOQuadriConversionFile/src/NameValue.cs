/*
 * Exposes an element's attributeName and value attributes as strings. The getters return an empty
 * string when an attribute is missing, as XmlElement.GetAttribute does.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for NameValue.
	/// </summary>
	public class NameValue: XmlEntry
	{
		
		public NameValue(XmlElement xmlEl): base(xmlEl)
		{
		}

		public string Name
		{
			get {return Xml.GetAttribute("attributeName");}
			set {Xml.SetAttribute("attributeName",value);}
		}

		public string Value
		{
			get {return Xml.GetAttribute("value");}
			set {Xml.SetAttribute("value", value);}
		}	
	}
}
