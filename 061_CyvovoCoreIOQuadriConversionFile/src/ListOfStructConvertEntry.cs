/*
 * Wraps a ListOfStruct XML element: the destination attribute type id lives in its "typeID"
 * attribute, and the member mapping lives in StructMember child elements. Every read parses the
 * element again and every write changes it directly, so the XML is the only state this class
 * holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// ListOfStructConvertEntry class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class ListOfStructConvertEntry : XmlEntry
    {
        /// <summary>
        /// The tag
        /// </summary>
        public const string Tag = "ListOfStruct";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml"> The xml element. </param>
        public ListOfStructConvertEntry(XmlElement xml) : base(xml)
        {
        }

        /// <summary>
        /// Get/Set the destination attribute ID
        /// </summary>
        public int DesAttributeTypeID
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "typeID", 0);
            }
            set
            {
                Xml.SetAttribute("typeID", value.ToString());
            }
        }

        /// <summary>
        /// Get/Set Struct member mapping.
        /// </summary>
        public StructMember[] MemberMapping
        {
            get
            {
                // The child node count is only a capacity hint, because non-StructMember children
                // are counted too.
                List<StructMember> members = new List<StructMember>(Xml.ChildNodes.Count);
                // OfType skips text and comment nodes, so the foreach cast to XmlElement cannot
                // fail.
                foreach (XmlElement element in Xml.ChildNodes.OfType<XmlElement>())
                {
                    // Any child element with another name is ignored.
                    switch (element.LocalName)
                    {
                        case "StructMember":
                            StructMember member = new StructMember
                            {
                                SrcTypeId = XmlUtilities.getAttribute(element, "srcTypeId", 0),
                                DesTypeId = XmlUtilities.getAttribute(element, "desTypeId", 0),
                                Format = XmlUtilities.getAttribute(element, "format", string.Empty)
                            };

                            members.Add(member);
                            break;
                    }
                }

                // An element with no StructMember children gives null, not an empty array, so
                // callers must check for null.
                if (members.Count == 0)
                    return null;

                return members.ToArray();
            }
            set
            {
                // Existing members are removed first, so assigning null or an empty array clears
                // the mapping. Assigning two members leaves exactly two StructMember children, and
                // other child elements are kept.
                removeChildren("StructMember");
                if (value != null)
                {
                    XmlDocument ownerDoc = Xml.OwnerDocument;
                    foreach (var member in value)
                    {
                        XmlElement el = ownerDoc.CreateElement("StructMember");
                        el.SetAttribute("srcTypeId", member.SrcTypeId.ToString());
                        el.SetAttribute("desTypeId", member.DesTypeId.ToString());
                        el.SetAttribute("format", member.Format);

                        Xml.AppendChild(el);
                    }
                }
            }
        }

        /// <summary>
        /// The getter builds a new array of struct copies each time, so changing an element does
        /// not touch the XML until the array is assigned back.
        /// </summary>
        public struct StructMember
        {
            public int SrcTypeId;
            public int DesTypeId;
            public string Format;
        }
    }
}
