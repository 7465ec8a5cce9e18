/*
 * Matches feature items by name, either exactly while ignoring case, by a wildcard pattern or by a
 * regular expression. The pattern and search method are kept in step with a cached Regex through
 * UpdateRegex, which the two-argument constructor, both setters and ReadFromXML call after
 * changing a field. The setters also raise a RuleTuned change, but ReadFromXML does not. Both
 * settings round-trip as NamePattern and SearchMethod elements.
 */
using System;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
	public class QuadriFeatureNameCondition : QuadriBaseCondition
	{
		#region Defines

		const string TAG_NAME_PATTERN = "NamePattern";
		const string TAG_SEARCH_METHOD = "SearchMethod";

		public enum SearchMethods
		{
			Exact,
			Wildcard,
			RegExp
		}

		#endregion

		#region Variables

		string m_NamePattern;
		SearchMethods m_SearchMethod;
		Regex m_Regex;

		#endregion

		#region Constructors

		public QuadriFeatureNameCondition ( string namePattern, SearchMethods searchMethod )
		{
			m_NamePattern = namePattern;
			m_SearchMethod = searchMethod;

			UpdateRegex ();
		}


		/// <summary>
		/// Exact matching needs no Regex, so none is built here.
		/// </summary>
		public QuadriFeatureNameCondition ( string namePattern )
		{
			m_NamePattern = namePattern;
			m_SearchMethod = SearchMethods.Exact;

			m_Regex = null;
		}


		public QuadriFeatureNameCondition ()
		{
			m_NamePattern = null;
			m_SearchMethod = SearchMethods.Exact;

			m_Regex = null;
		}

		#endregion


		#region Properties

		public string NamePattern
		{
			get { return m_NamePattern; }
			set
			{
				// Setting the same string again, compared ordinally, changes nothing and raises no
				// event.
				if ( !string.Equals ( value, m_NamePattern ) )
				{
					m_NamePattern = value;

					UpdateRegex ();

					OnChanged ( RuleChangeFlags.RuleTuned );
				}
			}
		}


		public SearchMethods SearchMethod
		{
			get { return m_SearchMethod; }
			set
			{
				if ( value != m_SearchMethod )
				{
					m_SearchMethod = value;

					UpdateRegex ();

					OnChanged ( RuleChangeFlags.RuleTuned );
				}
			}
		}

		#endregion


		#region IMatchable Members

		/// <summary>
		/// Check if item matches given item.
		/// </summary>
		/// <param name="item">Must be a QuadriFeatureItem</param>
		public override bool Match ( object item )
		{
			// If name pattern is not set, the condition can not match
			if ( null == m_NamePattern )
				return false;

			bool match = false;

			// Items that are not feature items never match, and neither do features with a null
			// name.
			QuadriFeatureItem featureItem = item as QuadriFeatureItem;
			if ( null != featureItem )
			{
				string name = featureItem.Name;
				if ( null != name )
				{
					switch ( m_SearchMethod )
					{
						case SearchMethods.Exact:
							{
								// Case is ignored under the invariant culture: pattern "Road"
								// matches "ROAD" but not "Road 1".
								match = string.Equals ( m_NamePattern, name, StringComparison.InvariantCultureIgnoreCase );
							}
							break;
						case SearchMethods.Wildcard:
						case SearchMethods.RegExp:
							{
								// Uses the Regex from UpdateRegex. It is built without IgnoreCase,
								// so wildcard and regular-expression searches are case sensitive,
								// unlike Exact.
								match = m_Regex.IsMatch ( name );
							}
							break;
					}
				}
			}

			return match;
		}


		#endregion


		#region ICondition Members

		/// <summary>
		/// Get description for condition.
		/// </summary>
		public override string Description
		{
			// The localized template gets the localized method name as {0} and the raw pattern as
			// {1}.
			get { return string.Format ( ResourceManager.GetString ( "QuadriFeatureNameCondition" ), GetLocalizedSearchMethod ( m_SearchMethod ), m_NamePattern ); }
		}

		public override string ToString ()
		{
			return ResourceManager.GetString ( "QuadriFeatureNameConditionShort" );
		}

		/// <summary>
		/// Write contents of condition to xmlWriter.
		/// </summary>
		public override void WriteToXML ( XmlWriter xmlWriter )
		{
			xmlWriter.WriteStartElement ( TAG_NAME_PATTERN );
			xmlWriter.WriteString ( m_NamePattern );
			xmlWriter.WriteEndElement ();

			xmlWriter.WriteStartElement ( TAG_SEARCH_METHOD );
			xmlWriter.WriteString ( m_SearchMethod.ToString () );
			xmlWriter.WriteEndElement ();
		}

		/// <summary>
		/// Read contents from xmlNode.
		/// </summary>
		/// <param name="xmlNode">XML tag that contains the information about the condition</param>
		public override void ReadFromXML ( XmlNode xmlNode )
		{
			string namePattern = null;
			SearchMethods searchMethod = SearchMethods.Exact;
			// Missing elements leave the pattern null and the method Exact. When an element
			// repeats, the last one wins.
			foreach ( XmlNode currentNode in xmlNode.ChildNodes )
			{
				if ( XmlNodeType.Element == currentNode.NodeType )
				{
					if ( currentNode.LocalName == TAG_NAME_PATTERN )
					{
						namePattern = currentNode.InnerText;
					}
					else if ( currentNode.LocalName == TAG_SEARCH_METHOD )
					{
						try
						{
							// Case is ignored, so "wildcard" parses. Enum.Parse also accepts
							// numeric text, so "1" gives Wildcard. Bad text is logged and the
							// method stays as it was.
							searchMethod = (SearchMethods) Enum.Parse ( typeof ( SearchMethods ), currentNode.InnerText, true );
						}
						catch ( ArgumentException ae )
						{
							log4net.LogManager.GetLogger ( typeof ( QuadriFeatureNameCondition ) ).Error ( string.Format ( "Invalid attribute SearchMethod ({0}) in XML", currentNode.InnerText ), ae );
						}
					}
				}
			}
			m_NamePattern = namePattern;
			m_SearchMethod = searchMethod;

			UpdateRegex ();
		}

		#endregion


		#region Private functions

		void UpdateRegex ()
		{
			if ( null == m_NamePattern )
			{
				m_Regex = null;
				return;
			}

			switch ( m_SearchMethod )
			{
				case SearchMethods.Wildcard:
					{
						// Escapes the pattern first, then turns the escaped * and ? back into .*
						// and a single dot. For example, "Road*?" becomes ^Road.*.$, which matches
						// "Road1" and "Roads12" but not "Road".
						string regExp = "^" + Regex.Escape ( m_NamePattern ).Replace ( "\\*", ".*" ).Replace ( "\\?", "." ) + "$";
						m_Regex = new Regex ( regExp );
					}
					break;
				case SearchMethods.RegExp:
					{
						// An invalid expression makes the Regex constructor throw
						// ArgumentException out to the caller, after the new field value has
						// already been stored.
						m_Regex = new Regex ( m_NamePattern );
					}
					break;
				default:
					m_Regex = null;
					break;
			}
		}

		string GetLocalizedSearchMethod ( SearchMethods searchMethod )
		{
			switch ( searchMethod )
			{
				case SearchMethods.Exact:
					return ResourceManager.GetString ( "SearchMethods_Exact" );

				case SearchMethods.Wildcard:
					return ResourceManager.GetString ( "SearchMethods_Wildcard" );

				case SearchMethods.RegExp:
					return ResourceManager.GetString ( "SearchMethods_RegExp" );
			}

			// Reached only for values outside the three named methods, such as a cast number,
			// which then shows as its number.
			return searchMethod.ToString ();
		}

		#endregion
	}
}
