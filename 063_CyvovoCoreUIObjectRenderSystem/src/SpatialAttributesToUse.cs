/*
 * Records which spatial attribute type ids are used, as a map from a type id to null (a plain id)
 * or to a list of member ids (a composite type). ReadFromXML and SetSpatialAttributeIds add
 * entries, WriteToXML writes them out, and both UseSpatialAttribute overloads query them. An empty
 * map accepts every id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
[TypeConverter(typeof(SubItemConverter))]
public class SpatialAttributesToUse
{
    private const string TAG_SPATIALATTRIBUTESTOUSE = "SpatialAttributesToUse";
    private const string TAG_INSTANCESOFCOMPOSITETYPE = "InstancesOfCompositeType";
    private const string TAG_INSTANCEOFTYPEID = "InstanceOfTypeId";
    private const string TAG_ATTRIBUTE_ID = "Id";

    public void WriteToXML( XmlWriter xmlWriter )
    {
        // For example, {3: null, 7: [1, 2]} writes InstanceOfTypeId 3, then an
        // InstancesOfCompositeType with Id 7 that holds InstanceOfTypeId 1 and 2. No enclosing
        // element is written here.
        foreach (KeyValuePair<int, List<int>> typeIds in m_typeIds)
        {
            if (typeIds.Value == null)
                WriteInstanceOfTypeIdToXML(xmlWriter, typeIds.Key);
            else
            {
                xmlWriter.WriteStartElement(TAG_INSTANCESOFCOMPOSITETYPE);
                xmlWriter.WriteAttributeString(TAG_ATTRIBUTE_ID, typeIds.Key.ToString(System.Globalization.CultureInfo.InvariantCulture));

                foreach (int id in typeIds.Value)
                    WriteInstanceOfTypeIdToXML(xmlWriter, id);

                xmlWriter.WriteEndElement();
            }
        }
    }

    public void ReadFromXML( XmlNode xmlNode )
    {
        foreach (XmlNode xmlChildNode in xmlNode.ChildNodes)
        {
            string xmlNodeName = xmlChildNode.Name;
            // Children with other names are skipped. Convert.ToInt32 throws on non-numeric text,
            // and Dictionary.Add throws on an id that was already added.
            if (xmlNodeName.Equals(TAG_INSTANCEOFTYPEID))
            {
                int id = Convert.ToInt32(xmlChildNode.InnerText);
                m_typeIds.Add(id, null);
            }
            else
            if (xmlNodeName.Equals(TAG_INSTANCESOFCOMPOSITETYPE))
            {
                ReadInstancesOfCompositeTypeXML(xmlChildNode);
            }
        }
    }

    public bool UseSpatialAttribute( int id )
    {
        // An empty map applies no filter, so every id passes.
        if (m_typeIds.Count == 0)
            return true;

        return m_typeIds.ContainsKey(id);
    }

    public List<int> GetSpatialAttributeIds()
    {
        return m_typeIds.Keys.ToList();
    }

    public bool UseSpatialAttribute( int compositeId, int id )
    {
        if (m_typeIds.Count == 0)
            return true;

        //Check if the composite type
        if (!m_typeIds.TryGetValue(compositeId, out List<int> ids))
            return false;

        // An empty member list accepts any member. For example, after SetSpatialAttributeIds([5]),
        // UseSpatialAttribute(5, 9) returns true.
        return ids.Count == 0 || ids.Contains(id);
    }

    /// <summary>
    /// A null array adds nothing. Each id gets an empty list, so composite queries for it accept
    /// any member, and a repeated id throws from Dictionary.Add.
    /// </summary>
    public void SetSpatialAttributeIds( int[] Ids )
    {
        if (Ids != null)
            foreach (var id in Ids)
                m_typeIds.Add(id, new List<int>());
    }

    private readonly Dictionary<int, List<int>> m_typeIds = new Dictionary<int, List<int>>();

    private void WriteInstanceOfTypeIdToXML(XmlWriter xmlWriter, int id)
    {
        xmlWriter.WriteStartElement(TAG_INSTANCEOFTYPEID);
        xmlWriter.WriteString(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
        xmlWriter.WriteEndElement();
    }

    private void ReadInstancesOfCompositeTypeXML(XmlNode xmlNode)
    {
        // If there is no Id attribute, FirstOrDefault yields 0 as the key.
        var compositeTypeId = xmlNode.Attributes.Cast<XmlAttribute>().Where(att => att.Name.Equals(TAG_ATTRIBUTE_ID)).Select(att => Convert.ToInt32(att.Value)).FirstOrDefault();
        var ids = xmlNode.ChildNodes.Cast<XmlNode>().Where(child => child.Name.Equals(TAG_INSTANCEOFTYPEID)).Select(child => Convert.ToInt32(child.InnerText)).ToList();
        m_typeIds.Add(compositeTypeId, ids);
    }
}

}
