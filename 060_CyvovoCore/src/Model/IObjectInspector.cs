using System;
using System.Linq;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Base of conditions and value providers. WriteToXML and ReadFromXML must stay symmetric, and
	/// Changed reports edits to the rule tree.
	/// </summary>
	public interface IObjectInspector
	{
		/// <summary>
		/// Fetch a textual representation of the inspector, mostly used for presentation.
		/// </summary>
		string Description { get; }
		/// <summary>
		/// Write member object data to a XML.
		/// </summary>
		/// <param name="xmlWriter">The XmlWriter to be used to write the XML.</param>
		void WriteToXML (System.Xml.XmlWriter xmlWriter);
		/// <summary>
		/// Read member object data from an XmlElement.
		/// </summary>
		/// <param name="xmlNode">The XmlElement object containing the member object data.</param>
		void ReadFromXML (System.Xml.XmlNode xmlNode);
		/// <summary>
		/// Event to be fired when an inspector has changed.
		/// </summary>
		event EventHandler<RuleTreeChangedEventArgs> Changed;
	}
}
