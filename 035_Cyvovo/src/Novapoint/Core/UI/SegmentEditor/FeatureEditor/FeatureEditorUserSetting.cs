/*
 * Describes one feature editor setting: which attribute type groups and attribute types become
 * grid columns and in what order, which feature types are shown, and which feature types are
 * marked as external-property types. Save and Load map this to and from the children of a Setting
 * element. GetColumns resolves the stored ids against a model's project to build a
 * FeatureColumnCollection. The IsInclude overloads filter attribute types, features and feature
 * types against the same sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    /// <summary>
    /// Maps each included attribute type id to its order value; GroupId can be set only from within
    /// the assembly.
    /// </summary>
    public class AttributeGroupSettings
    {
        Dictionary<Int32, int> m_includeAttrType2Order = new Dictionary<int, int>();
        public Int32 GroupId { get; internal set; } = 0;
        public int Order = 0;
        public Dictionary<Int32, int>  IncludedAttrTypes
        {
            get { return m_includeAttrType2Order; }
        }

       

        public bool IsInclude(Int32 atId)
        {
            return m_includeAttrType2Order.ContainsKey(atId);
        }
    }
    public class FeatureEditorSettings
    {
        bool m_IsDefault = false;
        /// <summary>
        /// A shared instance with no groups and no feature types, so each IsInclude overload
        /// accepts anything that passes its other checks.
        /// </summary>
        public static readonly FeatureEditorSettings All = new FeatureEditorSettings();
        Dictionary<Int32,  AttributeGroupSettings> m_includedAttrGroups = new Dictionary<Int32, AttributeGroupSettings>();
        HashSet<int> m_extendedPropertyFTypes = new HashSet<int>();
        HashSet<int> m_includeFTypes = new HashSet<int>();

        public HashSet<int> ExtendedPropertyFTypes
        {
            get { return this.m_extendedPropertyFTypes; }
        }

        public HashSet<Int32> IncludeFeatureTypes
        {
            get { return this.m_includeFTypes; }
        }

        public Dictionary<Int32, AttributeGroupSettings> IncludedAttributeTypeGroups
        {
            get { return this.m_includedAttrGroups; }
        }

        /// <summary>
        /// Returns the existing entry, or registers a new one with Order 0.
        /// </summary>
        public AttributeGroupSettings GetOrCreateAttributeTypeGroup(Int32 atGroupId)
        {
            AttributeGroupSettings atGrp = null;
            if (m_includedAttrGroups.TryGetValue(atGroupId, out atGrp))
            {
                return atGrp;
            }

            atGrp = new AttributeGroupSettings();
            atGrp.GroupId = atGroupId;
            m_includedAttrGroups.Add(atGroupId, atGrp);

            return atGrp;
        }

        public static Boolean IsAtypeIncludedByValueType(QuadriAttributeType aType)
        {
            return EditorSettings.IsAtypeIncludedByValueType(aType);
        }
        public string ModelInfoStandard = string.Empty;
        public string TaskTagInfo = string.Empty;
        public String Name = String.Empty;


      
        #region load save
        /// <summary>
        /// Empty ModelInfoStandard and TaskTagInfo produce no elements. Orders are written as plain
        /// integers, so Int32.MaxValue survives a round trip.
        /// </summary>
        internal void Save(XmlElement container, XmlDocument doc)
        {
            container.SetAttribute("name", Name);

            if (!string.IsNullOrEmpty(ModelInfoStandard))
            {
                XmlElement modelInfo = doc.CreateElement("ModelInfo");
                container.AppendChild(modelInfo);

                XmlElement modelInfoStandardEle = doc.CreateElement("Standard");
                modelInfoStandardEle.InnerText = ModelInfoStandard;
                modelInfo.AppendChild(modelInfoStandardEle);
            }

            if (!string.IsNullOrEmpty(TaskTagInfo))
            {
                XmlElement tagInfo = doc.CreateElement("TaskTagInfo");
                tagInfo.InnerText = TaskTagInfo;
                container.AppendChild(tagInfo);
            }

            foreach (var pair in m_includedAttrGroups)
            {
                XmlElement ele = doc.CreateElement("AttributeGroupSetting");
                container.AppendChild(ele);
                ele.SetAttribute("typeId", pair.Key.ToString());
                ele.SetAttribute("order", pair.Value.Order.ToString());

                foreach (var pair01 in pair.Value.IncludedAttrTypes)
                {
                    XmlElement innerAttrEle = doc.CreateElement("AttributeSetting");
                    ele.AppendChild(innerAttrEle);
                    innerAttrEle.SetAttribute("typeId", pair01.Key.ToString());
                    innerAttrEle.SetAttribute("order", pair01.Value.ToString());
                }
            }

            foreach (var value in m_extendedPropertyFTypes)
            {
                XmlElement ele = doc.CreateElement("ExternalPropFTypeId");
                container.AppendChild(ele);
                ele.InnerText = value.ToString();
            }

            foreach (var value in m_includeFTypes)
            {
                XmlElement ele = doc.CreateElement("IncludedFTypeId");
                container.AppendChild(ele);
                ele.InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Clears the collections first, so loading replaces the data instead of merging it. A null
        /// container leaves the collections empty and keeps Name, ModelInfoStandard and TaskTagInfo
        /// as they were.
        /// </summary>
        public void Load(XmlElement container)
        {
            m_includedAttrGroups.Clear();
            m_includeFTypes.Clear();
            m_extendedPropertyFTypes.Clear();

            if (container == null)
                return;

            Name = container.GetAttribute("name");

            foreach (XmlNode node in container.ChildNodes)
            {
                XmlElement attributeSettingEle = node as XmlElement;
                if (attributeSettingEle == null)
                {
                    continue;
                }

                if (attributeSettingEle.LocalName == "ModelInfo")
                {
                    if (attributeSettingEle != null)
                    {
                        ModelInfoStandard = attributeSettingEle.SelectSingleNode("Standard").InnerText;
                    }
                }

                if (attributeSettingEle.LocalName == "TaskTagInfo")
                {
                    if (attributeSettingEle != null)
                    {
                        TaskTagInfo = attributeSettingEle.InnerText;
                    }
                }

                if (attributeSettingEle.LocalName == "AttributeGroupSetting")
                {
                    Int32 typeId = 0;
                    // Groups whose typeId is missing or not numeric are skipped. A repeated group
                    // id is ignored together with all its attribute children.
                    if (attributeSettingEle.HasAttribute("typeId") && Int32.TryParse(attributeSettingEle.GetAttribute("typeId"), out typeId))
                    {
                        if (!m_includedAttrGroups.ContainsKey(typeId))
                        {
                            AttributeGroupSettings setting = new AttributeGroupSettings();
                            setting.GroupId = typeId;
                            m_includedAttrGroups.Add(typeId, setting);

                            Int32 col = 0;
                            // A missing or non-numeric order becomes Int32.MaxValue, which sorts
                            // last; for example order="x" gives Int32.MaxValue.
                            if (!attributeSettingEle.HasAttribute("order") || !Int32.TryParse(attributeSettingEle.GetAttribute("order"), out col))
                                col = Int32.MaxValue;
                            setting.Order = col;

                            foreach (XmlNode innerNode in attributeSettingEle.ChildNodes)
                            {
                                XmlElement innerAttrEle = innerNode as XmlElement;
                                if (innerAttrEle == null || innerAttrEle.LocalName != "AttributeSetting")
                                {
                                    continue;
                                }

                                Int32 atTypeId = 0;
                                if (innerAttrEle.HasAttribute("typeId") && Int32.TryParse(innerAttrEle.GetAttribute("typeId"), out atTypeId))
                                {
                                    if (!setting.IncludedAttrTypes.ContainsKey(atTypeId))
                                    {
                                        // The same fallback applies to each attribute, and col is
                                        // reused. A repeated attribute id keeps its first order.
                                        if (!innerAttrEle.HasAttribute("order") || !Int32.TryParse(innerAttrEle.GetAttribute("order"), out col))
                                            col = Int32.MaxValue;

                                        setting.IncludedAttrTypes.Add(atTypeId, col);
                                    }
                                }
                            }
                        }
                    }
                    continue;
                }

                // Non-numeric text is skipped, and repeated ids collapse in the set.
                if (attributeSettingEle.LocalName == "ExternalPropFTypeId")
                {
                    Int32 fTypeId;
                    if (Int32.TryParse(attributeSettingEle.InnerText, out fTypeId))
                        m_extendedPropertyFTypes.Add(fTypeId);
                    continue;
                }

                if (attributeSettingEle.LocalName == "IncludedFTypeId")
                {
                    Int32 fTypeId;
                    if (Int32.TryParse(attributeSettingEle.InnerText, out fTypeId))
                        m_includeFTypes.Add(fTypeId);
                    continue;
                }
            }
        }

        #endregion 

        /// <summary>
        /// Looks only at attribute groups; the feature type sets do not affect it.
        /// </summary>
        public bool IsEmpty
        {
             get 
            { 
                return m_includedAttrGroups == null || m_includedAttrGroups.Count == 0; 
            }
        }
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }
      
        /// <summary>
        /// Groups are sorted by ascending Order and looked up in the project; ids the project lacks
        /// are skipped. A type is kept only if its group has it and the filter is null or contains
        /// its id. Types are then sorted by stored order, and groups left empty are skipped.
        /// Example: groups with orders 2 and 1 are added as the order-1 group first. Equal orders
        /// have no fixed sequence. AddAttributeGroup applies the 200-column cap.
        /// </summary>
        public FeatureColumnCollection GetColumns(QuadriModel model, HashSet<Int32> availableAttributeTypeId)
        {
            FeatureColumnCollection columns = new FeatureColumnCollection();

            if (m_includedAttrGroups.Count > 0)
            {
                List<AttributeGroupSettings> groups = new List<AttributeGroupSettings>(m_includedAttrGroups.Count);
                foreach (var pair in m_includedAttrGroups)
                    groups.Add(pair.Value);

                groups.Sort(delegate(AttributeGroupSettings l, AttributeGroupSettings r)
                {
                    return Comparer<Int32>.Default.Compare(l.Order, r.Order);
                });

                QuadriAttributeTypeGroupCollection atTypeGroups = model.Project.AttributeTypeGroups;
                foreach (AttributeGroupSettings agSetting in groups)
                {
                    QuadriAttributeTypeGroup atGrp = null;
                    if (atTypeGroups.TryGetGroup(agSetting.GroupId, out atGrp))
                    {
                        List<QuadriAttributeType> atTypes = new List<QuadriAttributeType>();

                        QuadriAttributeType aType;
                        foreach (KeyValuePair<Int32, Int32> pair in agSetting.IncludedAttrTypes)
                        {
                            if (atGrp.TryGetAttributeType(pair.Key, out aType) && (availableAttributeTypeId == null || availableAttributeTypeId.Contains(pair.Key)))
                                atTypes.Add(aType);
                        }

                        if (atTypes.Count > 0)
                        {
                            atTypes.Sort(delegate(QuadriAttributeType l, QuadriAttributeType r)
                            {
                                return Comparer<Int32>.Default.Compare(agSetting.IncludedAttrTypes[l.Id], agSetting.IncludedAttrTypes[r.Id]);
                            });
                            columns.AddAttributeGroup(atGrp, atTypes);
                        }
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// The value-type check runs first. With no groups configured, every type that passes it is
        /// accepted; otherwise its group must be listed and must contain its id.
        /// </summary>
        public bool IsInclude(QuadriAttributeType at)
        {
            if (!IsAtypeIncludedByValueType(at))
                return false;

            if (m_includedAttrGroups.Count > 0)
            {
                AttributeGroupSettings groupSetting;
                if (m_includedAttrGroups.TryGetValue(at.AttributeTypeGroup.ID, out groupSetting))
                    return groupSetting.IsInclude(at.Id);
                else return false;
            }
            else return true;
        }

        /// <summary>
        /// An external-property type is excluded even if it is also listed as included; an empty
        /// include set admits every other type.
        /// </summary>
        public bool IsInclude(QuadriFeatureItem feature)
        {
            if (m_extendedPropertyFTypes.Contains(feature.FeatureTypeId))
                return false;

            return m_includeFTypes.Count == 0 || m_includeFTypes.Contains(feature.FeatureTypeId);
        }

        /// <summary>
        /// Unlike the feature overload, this one does not consult the external-property types.
        /// </summary>
        public bool IsInclude(QuadriFeatureTypeItem fType)
        {
            return  m_includeFTypes.Count == 0 || m_includeFTypes.Contains(fType.FeatureTypeId);
        }
    }
}
