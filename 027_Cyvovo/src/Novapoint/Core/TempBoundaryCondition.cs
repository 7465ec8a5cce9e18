/*
 * Rule condition that matches TempBoundaryObject items holding one specific key/value pair, and
 * stores that pair as Keyword and Value XML elements. The Keyword and Value setters raise a
 * Criteria change only when the new string differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Resources;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A rule setting that is used to test TempBoundaryObjects
	/// </summary>
	public class TempBoundaryCondition : QuadriBaseCondition
	{
		private string m_Description;


		/// <summary>
		/// TempBoundary condition, testing for a specific KeyValue pair.
		/// </summary>
		public TempBoundaryCondition(string keyword, string value)
		{
			m_Keyword = keyword;
			m_Value = value;
		}

		private string m_Keyword = "";
		private string m_Value = "";

		/// <summary>
		/// Empty constructor
		/// </summary>
		public TempBoundaryCondition()
		{ }

		#region Public methods

		public string Keyword
		{
						get
			{
				return m_Keyword;
			}
						set
			{
				if (value != m_Keyword)
				{
					m_Keyword = value;
					OnChanged(Cyvovo.Core.Model.RuleChangeFlags.Criteria);
				}
			}
		}

		public string Value
		{
						get
			{
				return m_Value;
			}
						set
			{
				if (value != m_Value)
				{
					m_Value = value;
					OnChanged(Cyvovo.Core.Model.RuleChangeFlags.Criteria);
				}
			}
		}

		public override bool Match(object item)
		{
			// Anything that is not a TempBoundaryObject, including null, fails. Comparison is
			// exact and case-sensitive: with keyword "Type" and value "Road", the pair Type=Road
			// matches but type=Road does not.
			if (item is TempBoundaryObject)
				foreach (KeyValuePair<string, string> pair in new Dictionary<string, string>(
					((TempBoundaryObject)item).KeyValueProperties))
					if (pair.Key == m_Keyword && pair.Value == m_Value) return true;
			return false;
		}

        /// <summary>
        /// Human readable description of condition
        /// </summary>
        public override string Description
		{
			// The resource format receives the keyword as {0} and the value as {1}.
			get { return String.Format(ResourceManager.GetString("TempBoundaryCondition"), m_Keyword, m_Value); }
		}

		/// <summary>
		/// Write XML configuration
		/// </summary>
		public override void WriteToXML(XmlWriter xmlWriter)
		{

			xmlWriter.WriteStartElement("Keyword");
			xmlWriter.WriteString(m_Keyword);
			xmlWriter.WriteEndElement();


			xmlWriter.WriteStartElement("Value");
			xmlWriter.WriteString(m_Value);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Read XML configuration
		/// </summary>
		public override void ReadFromXML(XmlNode xmlNode)
		{
			// Locals start empty, so an element missing from the XML clears that field; if an
			// element repeats, the last one wins.
			string Keyword = "", Value = "";
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName == "Keyword") Keyword = childNode.InnerText;
				else if (childNode.LocalName == "Value") Value = childNode.InnerText;
			}
			// Fields are set directly, bypassing the setters, so loading raises no change
			// notification.
			m_Keyword = Keyword;
			m_Value = Value;
		}
		#endregion
	}
}
