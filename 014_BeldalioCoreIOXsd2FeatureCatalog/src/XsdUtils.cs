/*
 * Static helpers that turn the XmlSchema object model into simpler answers: a type's base type
 * name, its element and attribute members, and whether a simple type is an enumeration, union or
 * list, along with its values, members or item type. Member extraction works in layers.
 * ExtractSchemaTypeMembersWithInherited collects a complex type's particle elements and
 * attributes, flattening choice groups through addAllItems. ExtractSchemaTypeMembers then
 * subtracts the base type's members, and ExplodeGroup opens a remaining group while swapping in
 * that group's Cardinality.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog
{
    public class XsdUtils
    {
        /// <summary>
        /// Reads optionality and repetition from one schema element, attribute, group or type;
        /// IsOptional and IsList support different kinds of source.
        /// </summary>
        public class Cardinality
        {
            private readonly XmlSchemaAnnotated m_Src;
            public Cardinality(XmlSchemaAnnotated src)
            {
                m_Src = src;
            }

            /// <summary>
            /// A particle is optional when MinOccurs is 0 or when it is a nillable element. An
            /// attribute is optional only when Use is Optional. Schema types and any other kind
            /// throw NotImplementedException.
            /// </summary>
            public bool IsOptional
            {
                get
                {
                    if (m_Src is XmlSchemaType)
                    {
                        throw new NotImplementedException("This case is not yet supported");
                    }
                    else if (m_Src is XmlSchemaParticle)
                    {
                        XmlSchemaParticle src = m_Src as XmlSchemaParticle;

                        if (src.MinOccurs == 0)
                        {
                            return true;
                        }
                        else if ((src is XmlSchemaElement) && (src as XmlSchemaElement).IsNillable)
                        {
                            return true;
                        }
                    }
                    else if (m_Src is XmlSchemaAttribute)
                    {
                        return ((m_Src as XmlSchemaAttribute).Use == XmlSchemaUse.Optional);
                    }
                    else
                    {
                        throw new NotImplementedException("This case is not yet supported");
                    }
                    return false;
                }
            }

            /// <summary>
            /// For a complex type this reads its declared Particle, where maxOccurs above 1 or
            /// unbounded counts as a list; simple types and particle-less complex types are not
            /// lists. For a particle only an unbounded maxOccurs counts, so maxOccurs="5" gives
            /// false on an element but true on a type's particle. Attributes are never lists, and
            /// other kinds throw NotImplementedException.
            /// </summary>
            public bool IsList
            {
                get
                {
                    if (m_Src is XmlSchemaType)
                    {
                        XmlSchemaComplexType src = m_Src as XmlSchemaComplexType;
                        if (src == null)
                        {
                            return false;
                        }
                        else if (src.Particle == null)
                        {
                            return false;
                        }

                        return (src.Particle.MaxOccurs > 1) || (src.Particle.MaxOccursString == "unbounded");
                    }
                    else if (m_Src is XmlSchemaParticle)
                    {
                        XmlSchemaParticle src = m_Src as XmlSchemaParticle;
                        return (src.MaxOccursString != null) && (src.MaxOccursString == "unbounded");
                    }
                    else if (m_Src is XmlSchemaAttribute)
                    {
                        return false;
                    }
                    else
                    {
                        throw new NotImplementedException("This case is not yet supported");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the named base of a derivation. For complex types this is the base of a complex
        /// or simple content extension or restriction; for simple types it is the base of a
        /// restriction. Lists, unions, complex types without a content model and null input give
        /// null.
        /// </summary>
        public static XmlQualifiedName ExtractSchemaSuperTypeName(XmlSchemaType xsdType)
        {
            XmlSchemaComplexType xmlSchemaComplexType = xsdType as XmlSchemaComplexType;
            if (xmlSchemaComplexType != null)
            {
                XmlSchemaContentModel contentModel = xmlSchemaComplexType.ContentModel;
                if (contentModel != null)
                {
                    XmlSchemaComplexContentExtension sceExt = (contentModel.Content as XmlSchemaComplexContentExtension);
                    XmlSchemaComplexContentRestriction sceRes = (contentModel.Content as XmlSchemaComplexContentRestriction);
                    XmlSchemaSimpleContentExtension cceExt = (contentModel.Content as XmlSchemaSimpleContentExtension);
                    XmlSchemaSimpleContentRestriction cceRes = (contentModel.Content as XmlSchemaSimpleContentRestriction);
                    if (sceExt != null)
                    {
                        return sceExt.BaseTypeName;
                    }
                    else if (sceRes != null)
                    {
                        return sceRes.BaseTypeName;
                    }
                    else if (cceExt != null)
                    {
                        return cceExt.BaseTypeName;
                    }
                    else if (cceRes != null)
                    {
                        return cceRes.BaseTypeName;
                    }
                }
            }
            XmlSchemaSimpleType xmlSchemaSimpleType = (xsdType as XmlSchemaSimpleType);
            if (xmlSchemaSimpleType != null)
            {
                XmlSchemaSimpleTypeContent content = xmlSchemaSimpleType.Content;
                XmlSchemaSimpleTypeRestriction xmlSchemaSimpleTypeRestriction = content as XmlSchemaSimpleTypeRestriction;
                XmlSchemaSimpleTypeRestriction xmlSchemaSimpleTypeRestriction2 = content as XmlSchemaSimpleTypeRestriction;
                if (xmlSchemaSimpleTypeRestriction != null)
                {
                    return xmlSchemaSimpleTypeRestriction.BaseTypeName;
                }
                else if (xmlSchemaSimpleTypeRestriction2 != null)
                {
                    return xmlSchemaSimpleTypeRestriction2.BaseTypeName;
                }
            }
            return null;
        }

        /// <summary>
        /// Own members of a type: everything ExtractSchemaTypeMembersWithInherited finds for it,
        /// minus each member found for its BaseXmlSchemaType. List.Remove drops one matching entry
        /// per base member. Null input gives an empty list, and a null base subtracts nothing,
        /// which also holds for uncompiled schemas, where BaseXmlSchemaType is not filled in.
        /// </summary>
        public static List<XmlSchemaAnnotated> ExtractSchemaTypeMembers(XmlSchemaType xsdType)
        {
            if (xsdType == null)
            {
                return new List<XmlSchemaAnnotated>();
            }

            List<XmlSchemaAnnotated> items = ExtractSchemaTypeMembersWithInherited(xsdType);

            foreach (XmlSchemaAnnotated item in ExtractSchemaTypeMembersWithInherited(xsdType.BaseXmlSchemaType))
            {
                items.Remove(item);
            }
            return items;
        }

        /// <summary>
        /// If m is a sequence, choice or all group, this replaces the caller's cardinality with one
        /// for the group itself and returns only the group's direct element children. Nested
        /// groups, group references and wildcards inside it are dropped. Any other m is returned
        /// alone and cardinality is left as passed. Example: an unbounded sequence holding elements
        /// a and b returns [a, b] with a cardinality whose IsList is true.
        /// </summary>
        public static List<XmlSchemaAnnotated> ExplodeGroup(ref Cardinality cardinality, XmlSchemaAnnotated m)
        {
            List<XmlSchemaAnnotated> members = new List<XmlSchemaAnnotated>();
            if (m is XmlSchemaGroupBase)
            {
                XmlSchemaGroupBase xmlSchemaGroupBase = m as XmlSchemaGroupBase;
                cardinality = new Cardinality(xmlSchemaGroupBase);
                foreach (XmlSchemaObject obj in xmlSchemaGroupBase.Items)
                {
                    if (obj is XmlSchemaElement)
                    {
                        members.Add(obj as XmlSchemaElement);
                    }
                }
            }
            else
            {
                members.Add(m);
            }
            return members;
        }

        /// <summary>
        /// Collects a complex type's attributes and top-level element particles; simple types, null
        /// and any subclass of XmlSchemaComplexType give an empty list. The particle starts as
        /// ContentTypeParticle, the effective content computed by schema compilation.
        /// </summary>
        public static List<XmlSchemaAnnotated> ExtractSchemaTypeMembersWithInherited(XmlSchemaType xsdType)
        {
            List<XmlSchemaAnnotated> members = new List<XmlSchemaAnnotated>();
            if (xsdType != null && xsdType.GetType() == typeof(XmlSchemaComplexType))
            {
                XmlSchemaComplexType xmlSchemaComplexType = (XmlSchemaComplexType)xsdType;
                XmlSchemaContentModel contentModel = xmlSchemaComplexType.ContentModel;
                XmlSchemaParticle particle = xmlSchemaComplexType.ContentTypeParticle;
                XmlSchemaObjectCollection items = null;
                XmlSchemaSequence seq = (particle as XmlSchemaSequence);
                XmlSchemaChoice choice = (particle as XmlSchemaChoice);
                XmlSchemaAll all = (particle as XmlSchemaAll);
                // A complex-content extension or restriction replaces the particle with its own
                // declared one and contributes its declared attributes; simple-content derivations
                // add nothing here.
                if (contentModel != null)
                {
                    XmlSchemaComplexContentExtension sceExt = (contentModel.Content as XmlSchemaComplexContentExtension);
                    XmlSchemaComplexContentRestriction sceRes = (contentModel.Content as XmlSchemaComplexContentRestriction);
                    if (sceExt != null)
                    {
                        particle = sceExt.Particle;
                        foreach (XmlSchemaObject attr in sceExt.Attributes)
                        {
                            if (attr is XmlSchemaAttribute)
                            {
                                members.Add(attr as XmlSchemaAttribute);
                            }
                        }
                    }
                    else if (sceRes != null)
                    {
                        particle = sceRes.Particle;
                        foreach (XmlSchemaObject attr in sceRes.Attributes)
                        {
                            if (attr is XmlSchemaAttribute)
                            {
                                members.Add(attr as XmlSchemaAttribute);
                            }
                        }
                    }
                }
                // Re-casts only when the derivation supplied a particle. If it had none, seq,
                // choice and all still hold the casts from ContentTypeParticle, so the compiled
                // content is used.
                if (particle != null)
                {
                    seq = (particle as XmlSchemaSequence);
                    choice = (particle as XmlSchemaChoice);
                    all = (particle as XmlSchemaAll);
                }
                // Last resort when no sequence, choice or all was found: try the type's own
                // declared Particle. A group reference or wildcard particle yields no items.
                if ((seq == null) && (choice == null) && (all == null))
                {
                    particle = xmlSchemaComplexType.Particle;
                    if (particle != null)
                    {
                        seq = (particle as XmlSchemaSequence);
                        choice = (particle as XmlSchemaChoice);
                        all = (particle as XmlSchemaAll);
                    }
                }
                if (seq != null)
                {
                    items = seq.Items;
                }
                else if (choice != null)
                {
                    items = choice.Items;
                }
                else if (all != null)
                {
                    items = all.Items;
                }
                // Resulting order is derivation attributes, then elements, then the type's direct
                // attributes.
                addAllItems(members, items);
                foreach (XmlSchemaObject obj in xmlSchemaComplexType.Attributes)
                {
                    if (obj is XmlSchemaAttribute)
                    {
                        members.Add(obj as XmlSchemaAttribute);
                    }
                }
            }
            return members;
        }

        /// <summary>
        /// Appends elements directly and recurses into choice groups, so choice alternatives become
        /// siblings of the surrounding elements. Nested sequence and all groups are added whole, as
        /// one member each, which ExplodeGroup can open. Particles that are neither an element nor
        /// a group, such as group references or wildcards, are skipped. Example: sequence(a,
        /// choice(b, c), sequence(d)) yields a, b, c and the inner sequence.
        /// </summary>
        private static void addAllItems(List<XmlSchemaAnnotated> members, XmlSchemaObjectCollection items)
        {
            if (items != null)
            {
                foreach (XmlSchemaObject item in items)
                {
                    XmlSchemaParticle particle = (XmlSchemaParticle)item;
                    if (particle is XmlSchemaElement)
                    {
                        members.Add(particle as XmlSchemaElement);
                    }
                    else if (particle is XmlSchemaGroupBase)
                    {
                        if (particle is XmlSchemaChoice)
                        {
                            XmlSchemaChoice xmlSchemaChoice = particle as XmlSchemaChoice;
                            addAllItems(members, xmlSchemaChoice.Items);
                        }
                        else
                        {
                            members.Add(particle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the simple type is a restriction with at least one facet and
        /// every facet is an enumeration. Example: facets {enumeration A, enumeration B} give true,
        /// {enumeration A, maxLength 5} give false at the second facet, and a restriction with no
        /// facets gives false.
        /// </summary>
        public static bool IsEnumeration(XmlSchemaType xsdType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = (xsdType as XmlSchemaSimpleType);
            if (xmlSchemaSimpleType == null)
            {
                return false;
            }
            XmlSchemaSimpleTypeRestriction xssRest = (xmlSchemaSimpleType.Content as XmlSchemaSimpleTypeRestriction);
            if (xssRest == null)
            {
                return false;
            }
            bool flag = false;
            foreach (XmlSchemaObject facet in xssRest.Facets)
            {
                XmlSchemaEnumerationFacet xmlSchemaEnumerationFacet = (facet as XmlSchemaEnumerationFacet);
                if (xmlSchemaEnumerationFacet == null)
                {
                    return false;
                }
                flag = true;
            }
            return flag;
        }

        public static bool IsUnion(XmlSchemaType xsdType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = (xsdType as XmlSchemaSimpleType);
            return xmlSchemaSimpleType != null && xmlSchemaSimpleType.Content is XmlSchemaSimpleTypeUnion;
        }

        /// <summary>
        /// Returns only the names listed in the memberTypes attribute, in order; inline anonymous
        /// member types are not included, so a union of only inline types gives an empty list.
        /// Non-simple and non-union types give null, which differs from empty.
        /// </summary>
        public static List<XmlQualifiedName> ExtractUnionMembers(XmlSchemaType xsdType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = xsdType as XmlSchemaSimpleType;

            if (xmlSchemaSimpleType == null)
            {
                return null;
            }
            XmlSchemaSimpleTypeUnion xssUnion = xmlSchemaSimpleType.Content as XmlSchemaSimpleTypeUnion;
            if (xssUnion == null)
            {
                return null;
            }

            List<XmlQualifiedName> members = new List<XmlQualifiedName>();
            if (xssUnion.MemberTypes != null)
            {
                foreach (XmlQualifiedName union in xssUnion.MemberTypes)
                {
                    members.Add(union);
                }
            }
            return members;
        }

        /// <summary>
        /// Applies IsEnumeration's rule but returns the values in facet order. The result is null
        /// when the type is not a simple restriction or when any facet is not an enumeration. A
        /// restriction with no facets gives an empty list, although IsEnumeration gives false for
        /// it.
        /// </summary>
        public static List<String> ExtractEnumValues(XmlSchemaType xsdType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = (xsdType as XmlSchemaSimpleType);

            if (xmlSchemaSimpleType == null)
            {
                return null;
            }
            XmlSchemaSimpleTypeRestriction xssRest = (xmlSchemaSimpleType.Content as XmlSchemaSimpleTypeRestriction);
            if (xssRest == null)
            {
                return null;
            }

            List<String> enumValues = new List<String>();
            foreach (XmlSchemaObject facet in xssRest.Facets)
            {
                XmlSchemaEnumerationFacet xmlSchemaEnumerationFacet = (facet as XmlSchemaEnumerationFacet);
                if (xmlSchemaEnumerationFacet == null)
                {
                    return null;
                }
                enumValues.Add(xmlSchemaEnumerationFacet.Value);
            }
            return enumValues;
        }

        /// <summary>
        /// Returns the restriction's base type name without checking its facets, so it answers for
        /// any simple restriction, enumeration or not; other input gives null.
        /// </summary>
        public static XmlQualifiedName ExtractEnumTypeName(XmlSchemaType xsdType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = (xsdType as XmlSchemaSimpleType);
            if (xmlSchemaSimpleType == null)
            {
                return null;
            }
            XmlSchemaSimpleTypeRestriction xssRest = (xmlSchemaSimpleType.Content as XmlSchemaSimpleTypeRestriction);
            if (xssRest == null)
            {
                return null;
            }
            return xssRest.BaseTypeName;
        }

        public static bool IsList(XmlSchemaType xsdType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = (xsdType as XmlSchemaSimpleType);
            return xmlSchemaSimpleType != null && xmlSchemaSimpleType.Content is XmlSchemaSimpleTypeList;
        }

        /// <summary>
        /// Precondition: the simple type's content must be a list, as IsList checks. For other
        /// content xssList is null and reading ItemTypeName throws NullReferenceException.
        /// Non-simple types give null.
        /// </summary>
        public static XmlQualifiedName ExtractListItemTypeName(XmlSchemaType xsdType)
        {

            XmlSchemaSimpleType xmlSchemaSimpleType = xsdType as XmlSchemaSimpleType;
            if (xmlSchemaSimpleType == null)
            {
                return null;
            }
            XmlSchemaSimpleTypeList xssList = (xmlSchemaSimpleType.Content as XmlSchemaSimpleTypeList) as XmlSchemaSimpleTypeList;
            return xssList.ItemTypeName;
        }

        /// <summary>
        /// Returns the same fixed text for every input, null included; the type is never read.
        /// </summary>
        public static string ExtractTypeDescription(XmlSchemaType xsdType)
        {
            return "Not yet implemented";
        }
    }
}
