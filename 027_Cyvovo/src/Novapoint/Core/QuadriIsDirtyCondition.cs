/*
 * Matches feature items whose dirty flag equals the configured value, which defaults to true, and
 * any other item never matches. Setting the value to something new raises a RuleTuned change. The
 * value round-trips as a single IsDirty element.
 */
using System;
using System.Xml;

using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
	public class QuadriIsDirtyCondition : QuadriBaseCondition
	{
		#region Defines

		const string TAG_IS_DIRTY = "IsDirty";

		#endregion

		#region Variables

		bool m_IsDirty = true;

		static log4net.ILog m_Log = log4net.LogManager.GetLogger ( typeof ( QuadriIsDirtyCondition ) );

		#endregion


		#region Constructors

		public QuadriIsDirtyCondition ()
		{
		}


		public QuadriIsDirtyCondition ( bool isDirty )
		{
			m_IsDirty = isDirty;
		}

		#endregion

		#region Properties

		public bool IsDirty
		{
			get { return m_IsDirty; }
			set
			{
				if ( m_IsDirty != value )
				{
					m_IsDirty = value;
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
				match = ( featureItem.IsDirty == m_IsDirty );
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
			// The bool fills the localized template as True or False.
			get { return string.Format ( ResourceManager.GetString ( "QuadriIsDirtyCondition" ), m_IsDirty ); }
		}


		/// <summary>
		/// Write contents of condition to xmlWriter.
		/// </summary>
		public override void WriteToXML ( XmlWriter xmlWriter )
		{
			xmlWriter.WriteStartElement ( TAG_IS_DIRTY );
			// WriteValue writes the XML form true or false, which bool.TryParse in ReadFromXML
			// accepts.
			xmlWriter.WriteValue ( m_IsDirty );
			xmlWriter.WriteEndElement ();
		}

		public override void ReadFromXML ( XmlNode xmlNode )
		{
			if ( null == xmlNode )
				throw new ArgumentNullException ( "xmlNode" );

			string strIsDirty;

			// Read IsDirty element
			{
				// Finds only a direct child element of that name. When it is absent, the current
				// value is kept and a warning is logged.
				XmlNode isDirtyNode = xmlNode.SelectSingleNode ( TAG_IS_DIRTY );
				if ( null == isDirtyNode )
				{
					m_Log.WarnFormat ( "{0} element missing in condition XML", TAG_IS_DIRTY );
				}
				else
				{
					strIsDirty = isDirtyNode.InnerText;
					if ( !bool.TryParse ( strIsDirty, out m_IsDirty ) )
					{
						m_Log.WarnFormat ( "Invalid bool in {0} element. '{1}' is not a bool.", TAG_IS_DIRTY, strIsDirty );

						// Text that is not a bool is logged and read as false, and no change event
						// is raised.
						m_IsDirty = false;
					}
				}
			}
		}

		#endregion
	}
}
