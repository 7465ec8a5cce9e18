/*
 * Parses a World template element into a CrsData: CRS ids and the library come from attributes,
 * and named projected and vertical CRS lists come from child elements. The single-argument Read
 * forwards to the two-argument one with null args. Any failure while parsing is rethrown as one
 * exception carrying the element text, a sample of valid XML and the original message. Both Write
 * overloads throw.
 */
namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using Cyvovo.Novapoint.Core;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Xml;
    using Cyvovo.Core.Configuration;

    /// <summary>
    /// Handles a World (coordinate reference system) template XML section
    /// </summary>
    public class CrsSectionHandler : 
        SectionHandlerBase
    {
        /// <summary>
        /// Tag name the handler supports
        /// </summary>
        public const string TAG_WORLD = "World";

        public const string ATTR_COORDSYS = "coordSys";
        public const string ATTR_COMPOUND_CRS = "compoundCRS";
        public const string ATTR_VERTICAL_CRS = "verticalCRS";
        public const string ATTR_LIBRARY = "library";
        public const string ATTR_PROJECTED_LISTOFVALUES = "projectedListOfValues";
        public const string ATTR_VERTICAL_LISTOFVALUES  = "verticalListOfValues";
        /// <summary>
        /// Compared case-sensitively, so the child attribute is matched only when spelled with a
        /// capital N.
        /// </summary>
        public const string ATTR_NAME = "Name";   


        /// <summary>
        /// The args parameter is never read, so both Read overloads behave the same.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            try
            {
                CrsData data = new CrsData();

                
                // XmlNode.Attributes is null for nodes other than elements, so a text node, for
                // example, is rejected here; the catch below wraps this like any other error.
                if (xNode.Attributes == null) throw new ArgumentNullException(@"Attributes", @"Node attributes cannot be null.");

                foreach (XmlAttribute att in xNode.Attributes)
                {
                    // Matching is exact and case-sensitive; unknown attributes are skipped and
                    // absent ones leave CrsData's defaults. Well-formed XML cannot repeat an
                    // attribute, so each field is set at most once.
                    switch (att.Name)
                    {
                        // Convert.ToInt32 throws FormatException on empty or non-numeric text such
                        // as coordSys="abc", and that is wrapped by the catch.
                        case CrsSectionHandler.ATTR_COMPOUND_CRS: data.CompoundCrsId = Convert.ToInt32(att.Value);
                            break;

                        case CrsSectionHandler.ATTR_COORDSYS: data.ProjectedCrsId = Convert.ToInt32(att.Value);
                            break;

                        case CrsSectionHandler.ATTR_VERTICAL_CRS: data.VerticalCrsId = Convert.ToInt32(att.Value);
                            break;

                        case CrsSectionHandler.ATTR_LIBRARY: data.Library = att.Value;
                            break;
                    }
                }

                // Read after the attributes whatever they held; an element with no Projected or
                // Vertical children yields empty dictionaries rather than null.
                data.ProjectedListOfValues = this.ReadChildElements(xNode, @"Projected");
                data.VerticalListOfValues = this.ReadChildElements(xNode, @"Vertical");

                return data;
            }
            catch (Exception ex)
            {
                // InnerText is empty for the self-closing form shown in the sample; the original
                // error text is appended below, and the exception is kept as InnerException.
                string errorMessage = string.Format(@"XML error in template: {0}" + "\n\n"
                                                  + "Example of valid XML: {1}",
                                                    xNode.InnerText,
                                                    @"<World coordSys=""25832"" compoundCRS=""0"" verticalCRS=""5776"" library=""EPSG"" />");
                errorMessage = errorMessage + "\n\n" + ex.Message;
                throw new Exception(errorMessage, ex);
            }
        }

        /// <summary>
        /// Method to read child elements with a specified element name. This method will also extract the Attribute "Name" and add that as a value of the Dictionary
        /// 
        /// Example of XML implementation:
        /// <example>
        /// <![CDATA[<World coordSys="32632" compoundCRS="5777" verticalCRS="5777" library="EPSG">
        ///     <Projected  Name="WGS 84 / UTM zone 32N">32632</Projected>
        ///     <Projected  Name="WGS 84">4979</Projected>
        ///     <Vertical Name="NN2000 height">5777</Vertical>
        /// </World>]]>
        /// </example>
        /// </summary>
        /// <param name="xNode"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        private Dictionary<int, string> ReadChildElements(XmlNode xNode, string elementName)
        {
            Dictionary<int, string> returnDictionary = new Dictionary<int, string>();

            // Cast requires every child node to be an element, so a comment or text child throws
            // InvalidCastException, which Read then wraps.
            foreach (XmlElement childElement in xNode.ChildNodes.Cast<XmlElement>().Where(childNode => childNode.Name == elementName))
            {
                // Only the Name attribute is used; a child without one adds nothing, even if its
                // text is a valid id.
                foreach (var attribute in childElement.Attributes.Cast<XmlAttribute>().Where(attribute => attribute.Name == ATTR_NAME))
                {
                    // Text becomes the key and Name the value: a Projected element with text 4979
                    // and Name WGS 84 adds key 4979 mapped to WGS 84. A repeated id throws
                    // ArgumentException from Dictionary.Add, and non-numeric text throws
                    // FormatException.
                    returnDictionary.Add(System.Convert.ToInt32(childElement.InnerText), attribute.Value);
                }
            }

            return returnDictionary;
        }

        private List<int> ParseListOfValues(String attName, String attValue)
        {
            if (!attValue.Contains(@","))
                throw new SyntaxErrorException(string.Format(@"Syntax error in list of values [AttName:{0}, Value:{1}]", attName, attValue));

            return attValue.Split(',').ToList<String>().Select(item => Convert.ToUInt32(item)).Select(dummy => (Int32)dummy).ToList();   
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {

        }

        /// <summary>
        /// Adds tags that the section handler supports to the m_SupportedTags list property
        /// </summary>
        protected override void RegisterSupportedTags()
        {
            // Adds World to m_SupportedTags as the one tag this handler registers.
            m_SupportedTags.Add(TAG_WORLD);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(object obj, XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
