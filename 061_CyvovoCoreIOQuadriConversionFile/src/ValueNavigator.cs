/*
 * Abstract element wrapper whose subclasses must provide a readable and writable
 * DestinationValueType through ValueType.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for ValueNavigator.
	/// </summary>
	public abstract class ValueNavigator: XmlEntry
	{
		public ValueNavigator(XmlElement el): base(el){}

		abstract public DestinationValueType ValueType{set;get;}
	}

	
}
