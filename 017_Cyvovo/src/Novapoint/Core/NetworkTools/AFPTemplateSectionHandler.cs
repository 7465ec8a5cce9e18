using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Holds all data related to the AFP selected feature. Sections reader/writer of AutomaticFeatureProducerTemplate data (.qst)
    /// </summary>
    public class AFPTemplateSectionHandler : SectionHandlerBase
    {
        #region Constants
        /// <summary>
        /// Tag for AFP tag
        /// </summary>
        public const string TAG_AFPTEMPLATE_FEATURETEMPLATE = "FeatureTemplate";

        /// <summary>
        /// Tag for AFP feature type tag
        /// </summary>
        public const string TAG_AFPTEMPLATE_FEATURETYPEID = "FeatureTypeId";

        /// <summary>
        /// Tag for attribute id
        /// </summary>
        public const string TAG_ATTRIBUTE_ID = "typeId";

        /// <summary>
        /// Tag xml attribute value
        /// </summary>
        public const string TAG_ATTRIBUTE_VALUE = "value";
        #endregion

        #region SectionHandlerBase Methods
        /// <summary>
        /// Reads the AFP section from the template
        /// </summary>
        /// <param name="xNode">The xml node</param>
        /// <param name="args">The section args</param>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            XmlElement element = xNode as XmlElement;

            // Check if we have the correct tag
            if (element == null || element.Name != TAG_AFPTEMPLATE_FEATURETEMPLATE)
            {
                return null;
            }

            // The template is built through the default constructor, so no wizard page is added
            // even when the feature type is the road reference type.
            AFPTemplateData template = new AFPTemplateData();
            try
            {
                // Check for feature type id
                string featureTypeIdString = element.GetAttribute(TAG_AFPTEMPLATE_FEATURETYPEID);
                // A missing FeatureTypeId attribute gives an empty string from GetAttribute, so
                // the section is rejected rather than read as id 0.
                if (string.IsNullOrEmpty(featureTypeIdString)) return null;

                int featureTypeId = Convert.ToInt32(featureTypeIdString);
                template.FeatureTypeId = featureTypeId;

                // Every child element is taken as an attribute entry whatever its tag name. Text,
                // comment and whitespace nodes are skipped by the cast below.
                foreach (var node in element.ChildNodes)
                {
                    XmlElement childElement = node as XmlElement;

                    if (childElement != null)
                    {
                        // Get the attribute id
                        string idStr = childElement.GetAttribute(TAG_ATTRIBUTE_ID);
                        string valueStr = childElement.GetAttribute(TAG_ATTRIBUTE_VALUE);
                        // A child without a typeId yields an empty string, and Convert.ToInt32
                        // throws FormatException on it, so the whole section reads as null. A
                        // value too large for int throws OverflowException, which is also not
                        // caught.
                        int id = Convert.ToInt32(idStr);
                        // A repeated typeId makes Add throw ArgumentException, which the
                        // FormatException handler below does not catch, so it reaches the caller.
                        template.FeatureAttributes.Add(id, new AutomaticFeatureProducer.AttributeValue(valueStr));
                    }
                }
            }
            catch (System.FormatException)
            {
                // Any malformed number discards the whole section, including the attributes
                // already parsed, instead of returning a partial template.
                return null;
            }

            return template; 
        }

        /// <summary>
        /// Reads the AFP section from the template
        /// </summary>
        /// <param name="xNode">The xml node</param>
        public override object Read(XmlNode xNode)
        {
            // A null args reaches the two-argument Read, which never reads args.
            return Read(xNode, null);
        }

        /// <summary>
        /// Specify the types of objects that are written and read.
        /// </summary>
        protected override void RegisterSupportedObjectTypes()
        {
        }

        /// <summary>
        /// Specify the tags used when reading/writing a section.
        /// </summary>
        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_AFPTEMPLATE_FEATURETEMPLATE);
            m_SupportedTags.Add(TAG_AFPTEMPLATE_FEATURETYPEID);
            m_SupportedTags.Add(TAG_ATTRIBUTE_ID);
            m_SupportedTags.Add(TAG_ATTRIBUTE_VALUE);
        }

        /// <summary>
        /// Writes the content of the AFP section to the writer
        /// </summary>
        /// <param name="obj">The object to write</param>
        /// <param name="writer">The writer</param>
        /// <param name="args">The section args</param>
        public override void Write(object obj, System.Xml.XmlWriter writer, SectionWriteArgs args)
        {
            // This handler reads sections only, and every write attempt throws.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Writes the content of the AFP section to the writer
        /// </summary>
        /// <param name="obj">The object to write</param>
        /// <param name="writer">The writer</param>
        public override void Write(object obj, System.Xml.XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }

    /// <summary>
    /// This is an identifier that may chain to nested member ids, and it prints as a
    /// slash-separated path.
    /// </summary>
    public class AttributeId
    {
        /// <summary>
        /// The id of this attribute to add.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// If this is a primarykey attribute then set it's member id.
        /// </summary>
        public AttributeId Member { get; set; }

        /// <summary>
        /// Returns a string representation of the attribue
        /// </summary>
        /// <returns>"AttributeID.Id" or "AttributeID.Member"</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Id);
            if (Member != null)
            {
                // Build a composite path of all the nested members
                Stack<AttributeId> path = new Stack<AttributeId>();
                path.Push(Member);
                // The stack never holds more than one item, so this walks the Member chain in
                // order, outer to inner. For example, Id 5 with Member 7, which has Member 9,
                // gives "5/7/9".
                while (path.Count > 0)
                {
                    AttributeId member = path.Pop();
                    sb.Append('/');
                    sb.Append(member.Id);
                    if (member.Member != null)
                    {
                        // A chain that loops back to an earlier member never ends, and the builder
                        // keeps growing.
                        path.Push(member.Member);
                    }
                }
            }
            return sb.ToString();
        }
    }
}
