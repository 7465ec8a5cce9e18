/*
 * Matches feature items whose incomplete flag equals the configured value, which defaults to true,
 * and any other item never matches. The value raises a RuleTuned change when it changes and
 * round-trips as a single IsIncomplete element.
 */
using System;
using System.Xml;

using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
	public class QuadriIsIncompleteCondition : QuadriBaseCondition
	{
		#region Defines

		const string TAG_IS_INCOMPLETE = "IsIncomplete";

		#endregion

		#region Variables

		bool m_IsIncomplete = true;

		static log4net.ILog m_Log = log4net.LogManager.GetLogger ( typeof ( QuadriIsIncompleteCondition ) );

		#endregion


		#region Constructors

		public QuadriIsIncompleteCondition ()
		{
		}


		public QuadriIsIncompleteCondition ( bool isIncomplete )
		{
			m_IsIncomplete = isIncomplete;
		}

		#endregion

		#region Properties

		public bool IsIncomplete
		{
			get { return m_IsIncomplete; }
			set
			{
				if ( m_IsIncomplete != value )
				{
					m_IsIncomplete = value;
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
			bool match = false;

			QuadriFeatureItem featureItem = item as QuadriFeatureItem;
			if ( null != featureItem )
			{
				// With the flag false, complete features match, while non-feature items still do
				// not.
				match = ( featureItem.IsIncomplete == m_IsIncomplete );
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
			// Fixed English text, not read from the ResourceManager.
			get { return ( m_IsIncomplete ? "Incomplete features" : "Complete features" ); }
		}


		/// <summary>
		/// Write contents of condition to xmlWriter.
		/// </summary>
		public override void WriteToXML ( XmlWriter xmlWriter )
		{
			xmlWriter.WriteStartElement ( TAG_IS_INCOMPLETE );
			// WriteValue writes XML true or false, which bool.TryParse in ReadFromXML accepts.
			xmlWriter.WriteValue ( m_IsIncomplete );
			xmlWriter.WriteEndElement ();
		}

		public override void ReadFromXML ( XmlNode xmlNode )
		{
			if ( null == xmlNode )
				throw new ArgumentNullException ( "xmlNode" );

			string strIsIncomplete;

			// Read IsIncomplete element
			{
				// Only a direct child of that name is found. Without it, the flag keeps its
				// current value and a warning is logged.
				XmlNode isIncompleteNode = xmlNode.SelectSingleNode ( TAG_IS_INCOMPLETE );
				if ( null == isIncompleteNode )
				{
					m_Log.WarnFormat ( "{0} element missing in condition XML", TAG_IS_INCOMPLETE );
				}
				else
				{
					strIsIncomplete = isIncompleteNode.InnerText;
					if ( !bool.TryParse ( strIsIncomplete, out m_IsIncomplete ) )
					{
						m_Log.WarnFormat ( "Invalid bool in {0} element. '{1}' is not a bool.", TAG_IS_INCOMPLETE, strIsIncomplete );

						// Text that is not a bool is logged and read as false, with no change
						// event.
						m_IsIncomplete = false;
					}
				}
			}
		}

		#endregion
	}
}
