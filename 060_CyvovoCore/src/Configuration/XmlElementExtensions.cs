/*
 * Adds null-checked helpers for reading the direct child elements of an XmlElement. Some select
 * children by local name through LINQ over ChildNodes; others read a child's text through XPath
 * child-axis queries. The LINQ methods compare LocalName only, so prefixes and namespaces are
 * ignored, while the XPath methods match the name as written in the expression. A missing required
 * element surfaces as an XmlException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Extension methods on System.Xml.XmlElement.
    /// </summary>
    public static class XmlElementExtensions
    {
        #region Public Methods

        /// <summary>
        /// Only direct children are checked, and OfType skips text, comment and whitespace nodes.
        /// The argument checks run at call time, but the filter runs lazily each time the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<XmlElement> SelectChildElements( this XmlElement xmlElement, string localName )
        {
            if( xmlElement == null )
            {
                throw new ArgumentNullException( "xmlElement" );
            }

            if( localName == null )
            {
                throw new ArgumentNullException( "localName" );
            }

            return from childElement in xmlElement.ChildNodes.OfType<XmlElement>()
                   where childElement.LocalName == localName
                   select childElement;
        }

        public static IEnumerable<XmlElement> SelectChildElements( this XmlElement xmlElement, IEnumerable<string> elementNames )
        {
            if( xmlElement == null )
            {
                throw new ArgumentNullException( "xmlElement" );
            }

            if( elementNames == null )
            {
                throw new ArgumentNullException( "elementNames" );
            }

            // elementNames is searched once per child element, so a sequence that is costly to
            // enumerate is walked repeatedly; an empty sequence matches nothing.
            return from childElement in xmlElement.ChildNodes.OfType<XmlElement>()
                   where elementNames.Contains( childElement.LocalName )
                   select childElement;
        }

        public static XmlElement SelectSingleChildElement( this XmlElement xmlElement, string localName, bool allowNull = true )
        {
            if( xmlElement == null )
            {
                throw new ArgumentNullException( "xmlElement" );
            }

            if( localName == null )
            {
                throw new ArgumentNullException( "localName" );
            }

            XmlElement result = ( from childElement in xmlElement.ChildNodes.OfType<XmlElement>()
                                  where childElement.LocalName == localName
                                  select childElement ).FirstOrDefault();

            // With allowNull false, a missing child throws and is named as parent name, slash,
            // local name, for example 'Settings/Port'.
            if( result == null && !allowNull )
            {
                throw new XmlException( "Required element '" + xmlElement.Name + "/" + localName + "' is missing" );
            }

            return result;
        }

        public static string GetTextOfRequiredChildElement( this XmlElement xmlElement, string childName )
        {
            if( xmlElement == null )
            {
                throw new ArgumentNullException( "xmlElement" );
            }

            if( childName == null )
            {
                throw new ArgumentNullException( "childName" );
            }

            if( String.IsNullOrWhiteSpace( childName ) )
            {
                throw new ArgumentException("Can not be blank", "childName");
            }

            // childName is placed into an XPath child-axis step, so it matches the qualified name
            // and may carry XPath syntax. InnerText joins the text of all descendants, giving an
            // empty string for an empty element.
            var childNode = xmlElement.SelectSingleNode("child::" + childName);
            if (childNode != null)
            {
                return childNode.InnerText;
            }

            throw new XmlException( "Required element '" + childName + "' is missing in XML:" + Environment.NewLine + xmlElement.OuterXml + " " );
        }

        public static string GetTextOfChildElement(this XmlElement xmlElement, string childName)
        {
            if (xmlElement == null)
            {
                throw new ArgumentNullException("xmlElement");
            }

            if (childName == null)
            {
                throw new ArgumentNullException("childName");
            }

            if (String.IsNullOrWhiteSpace(childName))
            {
                throw new ArgumentException("Can not be blank", "childName");
            }

            var childNode = xmlElement.SelectSingleNode("child::" + childName);
            // Unlike the required variant, a missing element yields null, so callers can tell a
            // missing element from an empty one.
            if (childNode == null)
            {
                return null;
            }

            return childNode.InnerText;
        }

        public static XmlElement SelectFirstChildElement(this XmlElement xmlElement)
        {
            if (xmlElement == null)
            {
                throw new ArgumentNullException("xmlElement");
            }

            // Returns the first element child, skipping any leading text or comments, or null when
            // there is none.
            var childElement = (from childNode in xmlElement.ChildNodes.OfType<XmlElement>() select childNode).FirstOrDefault();

            return childElement;
        }
        #endregion
    }
}
