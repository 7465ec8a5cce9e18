/*
 * Checks whether an item has an end date, against a configured flag that defaults to true. Feature
 * items are judged by VersionEndDate, net nodes and reference link parts by EndDate, and a
 * reference link by its parts; any other item never matches. The flag raises a RuleTuned change
 * when it changes and round-trips as a single HasEndDate element.
 */
using System;
using System.Xml;

using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
  public class QuadriIsHistoricalCondition : QuadriBaseCondition
  {
    #region Defines

    const string TAG_HAS_END_DATE = "HasEndDate";

    #endregion

    #region Variables

    /// <summary>
    /// True by default, so a new condition picks out items that have an end date.
    /// </summary>
    bool m_HasEndDate = true;

    static log4net.ILog m_Log = log4net.LogManager.GetLogger ( typeof ( QuadriIsHistoricalCondition ) );

    #endregion


      #region Constructors

      public QuadriIsHistoricalCondition ()
      {
      }


      public QuadriIsHistoricalCondition ( bool hasEndDate )
      {
          m_HasEndDate = hasEndDate;
      }

      #endregion

      #region Properties

      public bool HasEndDate
      {
          get { return m_HasEndDate; }
          set
          {
              if ( m_HasEndDate != value )
              {
                  m_HasEndDate = value;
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
              // An item matches when the presence of the date equals the flag, so false selects
              // items with no end date.
              match = ( featureItem.VersionEndDate.HasValue == m_HasEndDate );
          }
          else
          {
              QuadriNetNode node = item as QuadriNetNode;
              if ( null != node )
              {
                  match = ( node.EndDate.HasValue == m_HasEndDate );
              }
              else
              {
                  QuadriRefLinkPart part = item as QuadriRefLinkPart;
                  if ( null != part )
                  {
                      match = ( part.EndDate.HasValue == m_HasEndDate );
                  }
                  else
                  {
                      // A link matches if any one of its parts agrees. Parts [ended, open] match
                      // both flag values, and a link with no parts matches neither.
                      QuadriRefLink refLink = item as QuadriRefLink;
                      if ( null != refLink )
                      {
                          QuadriRefLinkPartSet refLinkParts = refLink.GetRefLinkParts ();
                          for ( int i = 0; i < refLinkParts.Count; i++ )
                          {
                              if ( m_HasEndDate == ( refLinkParts.GetItem ( i ).EndDate.HasValue ) )
                              {
                                  match = true;
                                  break;
                              }
                          }
                          // Keeps the part set reachable until the loop has finished reading its
                          // items.
                          GC.KeepAlive ( refLinkParts );
                      }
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
          // The flag fills the localized template as True or False.
          get { return string.Format ( ResourceManager.GetString ( "QuadriHistoricalCondition" ), m_HasEndDate ); }
      }


      /// <summary>
      /// Write contents of condition to xmlWriter.
      /// </summary>
      public override void WriteToXML ( XmlWriter xmlWriter )
      {
          xmlWriter.WriteStartElement ( TAG_HAS_END_DATE );
          // Written as XML true or false, which bool.TryParse below accepts.
          xmlWriter.WriteValue ( m_HasEndDate );
          xmlWriter.WriteEndElement ();
      }

      public override void ReadFromXML ( XmlNode xmlNode )
      {
          if ( null == xmlNode )
              throw new ArgumentNullException ( "xmlNode" );

          string strIsHistorical;

          // Read HasEndDate element
          {
              // Only a direct child of that name is found. Without it, the flag keeps its current
              // value and a warning is logged.
              XmlNode hasEndDateNode = xmlNode.SelectSingleNode ( TAG_HAS_END_DATE );
              if ( null == hasEndDateNode )
              {
                  m_Log.WarnFormat ( "{0} element missing in condition XML", TAG_HAS_END_DATE );
              }
              else
              {
                  strIsHistorical = hasEndDateNode.InnerText;
                  if ( !bool.TryParse ( strIsHistorical, out m_HasEndDate ) )
                  {
                      m_Log.WarnFormat ( "Invalid bool in {0} element. '{1}' is not a bool.", TAG_HAS_END_DATE, strIsHistorical );

                      // Unreadable text is logged and read as false, without a change event.
                      m_HasEndDate = false;
                  }
              }
          }
      }

      #endregion
    }
}
