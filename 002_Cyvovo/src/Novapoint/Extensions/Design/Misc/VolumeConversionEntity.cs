/*
 * Groups the features of a QuadriFeatureSet into conversion entities and saves or loads those
 * groups as XML. VolumeConversionEntityCreator builds one entity keyed "Attribute" for all
 * features, plus one entity per feature type id. Each entity holds a default VolumeOutput and, in
 * CommonAttributes, per-attribute tallies of how many features share each value text.
 * CreateConversionEntity fills the feature-id, name, phase and simple-attribute tallies in that
 * order, each as one keyed dictionary. VolumeConversionEntityFileWriter writes the entities under
 * a VolumeConversions root carrying a DisplayBy attribute, and VolumeConversionEntityFileReader
 * rebuilds them from that layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Misc
{
    /// <summary>
    /// One group of features: Key is "Attribute" for the whole set or the type id as text, and
    /// FeatureAmount is the number of features in the group.
    /// </summary>
    public class VolumeConversionEntity
    {
        public VolumeConversionEntity()
        {
            
        }
        public string Key { get; set; }
        public int FeatureAmount { get; set; }
        public VolumeOutput Output { get; set; }
        public SourceSurfaceSide SurfaceSide { get; set; }
        
        public bool IsSelected { get; set; }

        /// <summary>
        /// Outer key is an attribute key (a resource string or an attribute type id as text); inner
        /// key is a value text. For example, names "A", "A" and "B" give
        /// CommonAttributes[S_FeatureName] = {"A": count 2, "B": count 1}.
        /// </summary>
        public Dictionary<string, Dictionary<string, AttributeConversionItem>> CommonAttributes;
    }

    /// <summary>
    /// Fixed lookup tables in both directions: id to VolumeDetail and label to id. For example,
    /// MaterialNatures[121042].MaterialName is "Rock" and StringKeyMaterialNatures["Rock"] is
    /// 121042.
    /// </summary>
    public class VolumeMaterialDetail
    {
        public Dictionary<int, VolumeDetail> MaterialNatures;
        public Dictionary<int, VolumeDetail> FillPurpose;
        public Dictionary<int, VolumeDetail> LayerDesignation;
        /// <summary>
        /// Labels here become keys of the StringKey dictionaries, so every label within one list
        /// must be unique or the constructor throws.
        /// </summary>
        private Dictionary<int, string> MaterialNaturesList = new Dictionary<int, string>
        {
            {121040, "Ordinary soil"},
            {121044, "Unsuitablet soil"},
            {121046, "Topsoil"},
            {121048, "Vegetationsoil"},
            {121042, "Rock"},
        };
        private Dictionary<int, string> FillPurposeList = new Dictionary<int, string>
        {
            {121014, "Embankment"},
            {121018, "Arbitrary"},
            {121017, "Berm"},
            {121007, "Counterberm"},
            {121006, "Backfill"},
            {121016, "User defined"},
            {121015, "Not spesified"},
        };
        private Dictionary<int, string> LayerDesignationList = new Dictionary<int, string>
        {
            {121003, "Wearing course (NO:Slitelag)"},
            {121031, "Laying course"},
            {121004, "Binder course (NO:Bindlag)"},
            {121027, "Jordforbedring"},
            {121025, "Weed suppression (NO:Ugressbekjempelse)"},
            {121047, "Base course"},
            {121041, "Frost protection layer (NO:Frostsikringslag)"},
            {121039, "Separation layer (NO: Filter/Separasjonslag)"},
            {121037, "Drainage layer (NO: Drenslag)"},
            {121045, "Sub-Base course"},
            {121029, "Erosjonssikringslag"},
            {121035, "(NO: Tetningslag)"},
            {121033, "Leveling course (NO:Avretingslag)"},
            {121021, "User defined" },
            {121019, "Not spesified" },
        };
        public Dictionary<string, int> StringKeyMaterialNatures;
        public Dictionary<string, int> StringKeyFillPurpose;
        public Dictionary<string, int> StringKeyLayerDesignation;
        /// <summary>
        /// Field initializers run before this body, so the three source lists are already filled
        /// when the Set methods read them.
        /// </summary>
        public VolumeMaterialDetail()
        {
            SetMaterialNatures();
            SetFillPurpose();
            SetLayerDesignation();
        }

        /// <summary>
        /// Builds both dictionaries in one pass over the same list, so they always hold the same
        /// ids and labels.
        /// </summary>
        private void SetLayerDesignation()
        {
            LayerDesignation = new Dictionary<int, VolumeDetail>();
            StringKeyLayerDesignation = new Dictionary<string, int>();
            foreach (KeyValuePair<int, string> valuePair in LayerDesignationList)
            {
                LayerDesignation.Add(valuePair.Key, new VolumeDetail(valuePair.Key, valuePair.Value));
                StringKeyLayerDesignation.Add(valuePair.Value, valuePair.Key);
            }
        }

        private void SetFillPurpose()
        {
            FillPurpose = new Dictionary<int, VolumeDetail>();
            StringKeyFillPurpose = new Dictionary<string, int>();
            foreach (KeyValuePair<int, string> valuePair in FillPurposeList)
            {
                FillPurpose.Add(valuePair.Key, new VolumeDetail(valuePair.Key, valuePair.Value));
                StringKeyFillPurpose.Add(valuePair.Value, valuePair.Key);
            }
        }

        private void SetMaterialNatures()
        {
            MaterialNatures = new Dictionary<int, VolumeDetail>();
            StringKeyMaterialNatures = new Dictionary<string, int>();
            foreach (KeyValuePair<int, string> valuePair in MaterialNaturesList)
            {
                MaterialNatures.Add(valuePair.Key, new VolumeDetail(valuePair.Key, valuePair.Value));
                StringKeyMaterialNatures.Add(valuePair.Value, valuePair.Key);
            }
        }
    }
    
    /// <summary>
    /// One distinct value within an attribute tally. The count starts at 0 and can only grow
    /// through AddOneCountAttribute, since AttributeCount has no setter.
    /// </summary>
    public class AttributeConversionItem
    {
        private int m_AttributeCount;

        public AttributeConversionItem()
        {
            m_AttributeCount = 0;
        }
        public string AttributeValue { get; set; }

        public int AttributeCount
        {
            get
            {
                return m_AttributeCount;
            }
        }

        public void AddOneCountAttribute()
        {
            m_AttributeCount++;
        }
        
        public bool IsSelected { get; set; }
        
        public VolumeOutput Output { get; set; }
    }

    public class VolumeDetail
    {
        public VolumeDetail(int id, string name)
        {
            MaterialId = id;
            MaterialName = name;
        }

        public string MaterialName { get; set; }

        public int MaterialId { get; set; }
    }
    /// <summary>
    /// The target volume chosen for an entity or a value: its type, detail attribute type and
    /// value, and designed or existing.
    /// </summary>
    public class VolumeOutput
    {
        public VolumeOutput()
        {
            
        }
        public OutputVolumeType OutputType { get; set; }
        public int DetailAttributeType { get; set; }
        public int DetailAttributeValue { get; set; }
        public DesignedOrExisting DesignedOrExistingVolume { get; set; }
    }
    public class VolumeConversionEntityCreator
    {
        public VolumeConversionEntityCreator()
        {
            
        }

        /// <summary>
        /// Entities are built only when the set holds more than one item; otherwise the empty
        /// dictionary is returned. The "Attribute" entity is added first, and a type key equal to
        /// an existing key makes Add throw.
        /// </summary>
        public Dictionary<string, VolumeConversionEntity> CreateConversionEntities(QuadriFeatureSet featureSet)
        {
            Dictionary<string, VolumeConversionEntity> entities = new Dictionary<string, VolumeConversionEntity>();

            if (featureSet.Count > 1)
            {
                CreateConversionEntityFromAllValidInputFeatures(featureSet, ref entities);
                CreateConversionEntityByFeatureType(featureSet, ref entities);
            }

            return entities;
        }

        public void CreateConversionEntityFromAllValidInputFeatures(QuadriFeatureSet featureSet, ref Dictionary<string, VolumeConversionEntity> entities)
        {
            // The total entity covers every feature id in the set and starts unselected, while
            // per-type entities start selected.
            VolumeConversionEntity entityTotal = new VolumeConversionEntity();
            entityTotal.Key = "Attribute";
            CreateConversionEntity(featureSet.GetFeaturesIdList(), ref entityTotal, featureSet);
            entityTotal.IsSelected = false;
            entities.Add(entityTotal.Key, entityTotal);
        }

        public void CreateConversionEntityByFeatureType(QuadriFeatureSet featureSet, ref Dictionary<string, VolumeConversionEntity> entities)
        {
            // Each entry maps a type id to its feature ids and becomes one entity keyed by the
            // id's text.
            Dictionary<int, List<int>> typeIdAndFeatures = featureSet.GetFeatureIdsByTypeList();
            foreach (var item in typeIdAndFeatures)
            {
                VolumeConversionEntity entity = CreateConversionEntity(item.Key, item.Value, featureSet);
                entities.Add(entity.Key,entity);
            }
        }
        public VolumeConversionEntity CreateConversionEntity(int typeId, List<int> featureIds, QuadriFeatureSet featureSet)
        {
            VolumeConversionEntity entity = new VolumeConversionEntity();
            entity.Key = typeId.ToString();
            
            CreateConversionEntity(featureIds, ref entity, featureSet);
            entity.IsSelected = true;
            return entity;
        }
        /// <summary>
        /// The default output is set first, so every built entity has a non-null Output.
        /// CommonAttributes is created only if absent, and each setter then adds one key with Add,
        /// which throws if that key is already present.
        /// </summary>
        public void CreateConversionEntity(List<int> featureIds, ref VolumeConversionEntity entity, QuadriFeatureSet featureSet)
        {
            entity.FeatureAmount = featureIds.Count();
            
            entity.Output = new VolumeOutput();
            entity.Output.OutputType = OutputVolumeType.Cut;
            // 121040 is the key listed as "Ordinary soil" in MaterialNaturesList, the same default
            // the reader uses.
            entity.Output.DetailAttributeValue = 121040;
            entity.Output.DetailAttributeType = 121013;
            entity.Output.DesignedOrExistingVolume = DesignedOrExisting.Existing;
            
            if (entity.CommonAttributes == null) entity.CommonAttributes = new Dictionary<string, Dictionary<string, AttributeConversionItem>>();

            SetFeatureIdProperties(featureIds, ref entity, featureSet);

            SetNameProperties(featureIds, ref entity, featureSet);

            SetDesignedOrExistingProperties(featureIds, ref entity, featureSet);

            SetAttributes(featureIds, ref entity, featureSet);
        }

        /// <summary>
        /// Each id gets its own item with count 1. A repeated id in featureIds makes Add throw.
        /// </summary>
        private void SetFeatureIdProperties(List<int> featureIds, ref VolumeConversionEntity entity, QuadriFeatureSet featureSet)
        {
            Dictionary<string, AttributeConversionItem> featureIdCommonsAttributes = new Dictionary<string, AttributeConversionItem>();
            foreach (int featureId in featureIds)
            {
                AttributeConversionItem item = new AttributeConversionItem();
                item.AddOneCountAttribute();
                item.AttributeValue = featureId.ToString();
                featureIdCommonsAttributes.Add(featureId.ToString(), item);
            }
            entity.CommonAttributes.Add(QualityResources.S_FeatureId, featureIdCommonsAttributes);
        }

        /// <summary>
        /// Tallies feature names. The first feature with a null or empty name ends the method
        /// before the S_FeatureName entry is added, so no name tally exists at all.
        /// </summary>
        public void SetNameProperties(List<int> featureIds, ref VolumeConversionEntity entity, QuadriFeatureSet featureSet)
        {
            Dictionary<string, AttributeConversionItem> commonName = new Dictionary<string, AttributeConversionItem>();
            foreach (int featureId in featureIds)
            {
                QuadriFeatureItem fi = featureSet.GetItemFromID(featureId);
                if (string.IsNullOrEmpty(fi.Name)) return;
                if (!commonName.ContainsKey(fi.Name))
                {
                    AttributeConversionItem attributeConversionItem = new AttributeConversionItem();
                    attributeConversionItem.AddOneCountAttribute();
                    attributeConversionItem.AttributeValue = fi.Name;
                    commonName.Add(fi.Name, attributeConversionItem);
                }
                else commonName[fi.Name].AddOneCountAttribute();
            }
            entity.CommonAttributes.Add(QualityResources.S_FeatureName, commonName);
        }
        
        /// <summary>
        /// Tallies phase values as text. Any feature with no phase, or with a phase other than 1 or
        /// 2, ends the method without adding the S_Phase entry.
        /// </summary>
        public void SetDesignedOrExistingProperties(List<int> featureIds, ref VolumeConversionEntity entity, QuadriFeatureSet featureSet)
        {
            Dictionary<string, AttributeConversionItem> commonDesignedOrExisting = new Dictionary<string, AttributeConversionItem>();
            foreach (var featureId in featureIds)
            {
                QuadriFeatureItem fi = featureSet.GetItemFromID(featureId);
                if (fi.EnumPhase == null) return;
                int intEnum = fi.EnumPhase.Value;
                string valueAsText = this.GetDesigedOrExistingFromIntEnum(intEnum);
                if (valueAsText == null) return;
                if (!commonDesignedOrExisting.ContainsKey(valueAsText))
                {
                    AttributeConversionItem attributeConversionItem = new AttributeConversionItem();
                    attributeConversionItem.AddOneCountAttribute();
                    attributeConversionItem.AttributeValue = valueAsText;
                    commonDesignedOrExisting.Add(valueAsText, attributeConversionItem);
                }
                else commonDesignedOrExisting[valueAsText].AddOneCountAttribute();
            }
            entity.CommonAttributes.Add(QualityResources.S_Phase, commonDesignedOrExisting);
        }

        /// <summary>
        /// Maps 1 to "Designed[1]" and 2 to "Existing[2]"; any other value gives null, which the
        /// caller treats as a stop.
        /// </summary>
        public string GetDesigedOrExistingFromIntEnum(int enumValue)
        {
            string valueText = null;
            if (1 == enumValue) valueText = "Designed[1]";
            else if (2 == enumValue) valueText = "Existing[2]";
            return valueText;
        }
        
        /// <summary>
        /// Uses the first feature as a template, so featureIds must hold at least one id. An
        /// attribute type is tallied only when every feature has it and the first feature's
        /// instance is a simple type, and its tally is stored under the type id as text.
        /// </summary>
        public void SetAttributes(List<int> featureIds, ref VolumeConversionEntity entity, QuadriFeatureSet featureSet)
        {
            //Get attributes on one feature
             QuadriFeatureItem fi = featureSet.GetItemFromID(featureIds[0]);

            //Get possible attribute types
            QuadriAttributeTypeSet attributeTypes = fi.FeatureType.AttributeTypes;

            //loop through all attribute types
            for (int i = 0; i < attributeTypes.Count; i++)
            {
                int attrId = attributeTypes[i].Id;

                //check if the feature have the attribute
                if (!fi.Attributes.ContainsAttribute(attrId)) continue;

                QuadriBaseAttribute attribute = fi.Attributes.GetAttribute(attrId);

                // AreAllFeaturesContainsAttribute skips index 0 because the first feature was
                // already checked by the ContainsAttribute test above.
                if (this.AreAllFeaturesContainsAttribute(attrId, featureIds, featureSet) && this.IsAttributeSimpleType(attribute))
                {
                    SetCommonAttribute(attrId, featureIds, ref entity, featureSet);    
                }
            }
        }

        /// <summary>
        /// True only for the listed scalar attribute kinds; any other attribute class, or null,
        /// gives false.
        /// </summary>
        public bool IsAttributeSimpleType(QuadriBaseAttribute attribute)
        {
            if (attribute is QuadriBoolAttribute|| attribute is QuadriDoubleAttribute || attribute is QuadriEnumAttribute
                || attribute is QuadriIntAttribute || attribute is QuadriStringAttribute || attribute is QuadriDateAttribute
                || attribute is QuadriTimeAttribute || attribute is QuadriCharAttribute)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts at 1 because the caller has already checked featureIds[0]. With zero or one id
        /// the loop does not run and the result is true.
        /// </summary>
        public bool AreAllFeaturesContainsAttribute(int attributeTypeId, List<int> featureIds, QuadriFeatureSet featureSet)
        {
            bool areAllContainsAttribute = true;
            for (int i = 1; i < featureIds.Count; i++)
            {
                QuadriFeatureItem fi = featureSet.GetItemFromID(featureIds[i]);
                if (!fi.Attributes.ContainsAttribute(attributeTypeId)) return false;
            }
            return areAllContainsAttribute;
        }

        /// <summary>
        /// Builds the value-text tally for one attribute type. A missing feature, a missing
        /// attribute or an empty value text ends the method before the tally is stored.
        /// </summary>
        public void SetCommonAttribute(int attributeTypeId, List<int> featureIds, ref VolumeConversionEntity entity, QuadriFeatureSet featureSet)
        {
            Dictionary<string, AttributeConversionItem> commonAttribute = new Dictionary<string, AttributeConversionItem>();
            foreach (int featureId in featureIds)
            {
                QuadriFeatureItem fi = featureSet.GetItemFromID(featureId);
                if (fi == null) return;
                
                QuadriBaseAttribute attribute = fi.Attributes.GetAttribute(attributeTypeId);
                if (attribute == null) return;
                string attributeValue = null;
                if (attribute is QuadriEnumAttribute)
                {
                    QuadriEnumAttribute enumAttr = attribute as QuadriEnumAttribute;
                    // For example, an enum whose short value is "X" and whose actual value is 3
                    // gives "X[3]".
                    attributeValue = enumAttr.Value.GetShortValue() + "[" + enumAttr.ActualValue + "]";
                }
                else
                {
                    // Appending "" turns a null GetValue result into an empty string, which the
                    // next check treats as a stop.
                    attributeValue = attribute.GetValue()+"";
                }
                
                if (string.IsNullOrEmpty(attributeValue)) return;
                if (!commonAttribute.ContainsKey(attributeValue))
                {
                    AttributeConversionItem attributeConversionItem = new AttributeConversionItem();
                    attributeConversionItem.AttributeValue = attributeValue;
                    attributeConversionItem.AddOneCountAttribute();
                    commonAttribute.Add(attributeValue, attributeConversionItem);
                }
                else commonAttribute[attributeValue].AddOneCountAttribute();
            }
            entity.CommonAttributes.Add(attributeTypeId.ToString(), commonAttribute);
        }
    }

    /// <summary>
    /// Rebuilds the entity dictionary from the XML layout. A missing file gives an empty
    /// dictionary, and displayBy is then left unchanged.
    /// </summary>
    public class VolumeConversionEntityFileReader
    {
        public Dictionary<string, VolumeConversionEntity> Read(string filePath, ref DisplayBy displayBy)
        {
            Dictionary<string, VolumeConversionEntity> entities = new Dictionary<string, VolumeConversionEntity>();
            if (!File.Exists(filePath)) return entities;
            
            XmlDocument doc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(filePath);
            
            XmlNode rootNode = doc.SelectSingleNode("/VolumeConversions");
            // The root must exist: a missing VolumeConversions element gives a null node and
            // SetDisplayBy throws.
            SetDisplayBy(out displayBy, rootNode);
            
            XmlNodeList entityNodes = doc.SelectNodes("/VolumeConversions/ConversionEntity");

            foreach (XmlNode entityNode in entityNodes)
            {
                VolumeConversionEntity entity = new VolumeConversionEntity();
                // Key, FeatureAmount and IsSelected must be present, because GetNamedItem returns
                // null for a missing attribute and .Value then throws. A repeated Key makes
                // entities.Add throw.
                entity.Key = entityNode.Attributes.GetNamedItem("Key").Value;
                SetSourceSurfaceSide(entityNode, entity);
                
                string featureAmountStr = entityNode.Attributes.GetNamedItem("FeatureAmount").Value;
                entity.FeatureAmount = Convert.ToInt32(featureAmountStr);
                // The comparison is upper-cased, so "true" and "True" both give true, and anything
                // else gives false.
                entity.IsSelected = entityNode.Attributes.GetNamedItem("IsSelected").Value.ToUpper() == "TRUE";
                // Output is read only for selected entities; unselected ones keep a null Output.
                if (entity.IsSelected)
                {
                    entity.Output = new VolumeOutput();
                    XmlNode outputNode = entityNode.SelectSingleNode("OutputVolume");
                    string outputType = outputNode.Attributes.GetNamedItem("OutputVolumeType").Value.ToString();
                    entity.Output.OutputType = this.GetOutputType(outputType);
                    entity.Output.DetailAttributeValue = Convert.ToInt32(outputNode.Attributes.GetNamedItem("DetailAttributeValue").Value);
                    // Only the exact resource text for the designed item maps to Designed; every
                    // other text gives Existing.
                    entity.Output.DesignedOrExistingVolume = outputNode.Attributes.GetNamedItem("DesignedOrExisting").Value.ToString() == Resources.VolumeToolConersionSettingComboboxDesignedItem ? DesignedOrExisting.Designed : DesignedOrExisting.Existing;
                }

                // For each attribute id, CommonValue nodes with the same Value merge into one item
                // whose count rises once per node, so each value read once has count 1.
                XmlNodeList commonAttributesNode = entityNode.SelectNodes("CommonAttributes/Attribute");
                Dictionary<string, Dictionary<string, AttributeConversionItem>> commonAttributes = new Dictionary<string, Dictionary<string, AttributeConversionItem>>();
                foreach (XmlNode para in commonAttributesNode)
                {
                    string attributeId = para.Attributes.GetNamedItem("AttributeId").Value;
                    XmlNodeList commonValueNodes = para.SelectNodes("AttributeValues/CommonValue");
                    Dictionary<string, AttributeConversionItem> commonValues = new Dictionary<string, AttributeConversionItem>();
                    foreach (XmlNode node in commonValueNodes)
                    {
                        string value = node.Attributes.GetNamedItem("Value").Value;
                        if (commonValues.ContainsKey(value)) commonValues[value].AddOneCountAttribute();
                        else
                        {
                            AttributeConversionItem attributeConversionItem = new AttributeConversionItem();
                            attributeConversionItem.AttributeValue = value;
                            attributeConversionItem.AddOneCountAttribute();
                            // IsSelected and Output come from the first node with a given Value;
                            // later nodes with that Value only add to the count.
                            attributeConversionItem.IsSelected = node.Attributes.GetNamedItem("IsSelected").Value.ToUpper() == "TRUE";
                            if (attributeConversionItem.IsSelected)
                            {
                                attributeConversionItem.Output = new VolumeOutput();
                                // An item's output is copied from the entity-level OutputVolume
                                // element. If there is none, it gets the same Cut, 121040 and
                                // Existing defaults the creator uses.
                                XmlNode outputNode = entityNode.SelectSingleNode("OutputVolume");
                                if (outputNode != null)
                                {
                                    string outputType = outputNode.Attributes.GetNamedItem("OutputVolumeType").Value.ToString();
                                    attributeConversionItem.Output.OutputType = this.GetOutputType(outputType);
                                    attributeConversionItem.Output.DetailAttributeValue = Convert.ToInt32(outputNode.Attributes.GetNamedItem("DetailAttributeValue").Value);
                                    attributeConversionItem.Output.DesignedOrExistingVolume = outputNode.Attributes.GetNamedItem("DesignedOrExisting").Value.ToString() == Resources.VolumeToolConersionSettingComboboxDesignedItem ? DesignedOrExisting.Designed : DesignedOrExisting.Existing;
                                }
                                else
                                {
                                    attributeConversionItem.Output.OutputType = OutputVolumeType.Cut;
                                    attributeConversionItem.Output.DetailAttributeValue = 121040;
                                    attributeConversionItem.Output.DesignedOrExistingVolume = DesignedOrExisting.Existing;
                                }
                            }
                            commonValues.Add(value, attributeConversionItem);
                        }
                    }
                    commonAttributes.Add(attributeId, commonValues);
                }
                entity.CommonAttributes = commonAttributes;
                entities.Add(entity.Key, entity);
            }
            
            return entities;
        }

        /// <summary>
        /// A missing DisplayBy gives FeatureType; a present value maps to FeatureType only on an
        /// exact match with the enum name, and any other text gives Attribute.
        /// </summary>
        private static void SetDisplayBy(out DisplayBy displayBy, XmlNode rootNode)
        {
            if (rootNode.Attributes.GetNamedItem("DisplayBy") != null)
            {
                string displayByStr = rootNode.Attributes.GetNamedItem("DisplayBy").Value.ToString();
                displayBy = displayByStr == DisplayBy.FeatureType.ToString() ? DisplayBy.FeatureType : DisplayBy.Attribute;
            }
            else
            {
                displayBy = DisplayBy.FeatureType;
            }
        }

        /// <summary>
        /// A missing SourceSurfaceSide gives Top. Otherwise "top" in any case gives Top, and all
        /// other text gives Bottom.
        /// </summary>
        private static void SetSourceSurfaceSide(XmlNode node, VolumeConversionEntity entity)
        {
            if (node.Attributes.GetNamedItem("SourceSurfaceSide") != null)
                entity.SurfaceSide = node.Attributes.GetNamedItem("SourceSurfaceSide").Value.ToString().ToUpper() == "TOP" ? SourceSurfaceSide.Top : SourceSurfaceSide.Bottom;
            else
                entity.SurfaceSide = SourceSurfaceSide.Top;
        }

        /// <summary>
        /// Matches against the combo box resource texts; an unmatched string falls back to Cut.
        /// </summary>
        private OutputVolumeType GetOutputType(string typeString)
        {
            if (typeString == Resources.VolumeToolConversionSettingComboboxCutItem) return OutputVolumeType.Cut;
            else if (typeString == Resources.VolumeToolConversionSettingComboboxFillItem) return OutputVolumeType.Fill;
            else if (typeString == Resources.VolumeToolConersionSettingComboboxCorridorStructureLayerItem) return OutputVolumeType.CorridorStructureLayer;
            return OutputVolumeType.Cut;
        }
    }
    /// <summary>
    /// Writes the VolumeConversions layout, with CommonAttributes before OutputVolume in each
    /// entity.
    /// </summary>
    public class VolumeConversionEntityFileWriter
    {
        public void Write(string filePath, Dictionary<string, VolumeConversionEntity> entities, DisplayBy displayBy)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.Encoding = System.Text.Encoding.UTF8;
            // An existing file is deleted first, so the new file replaces it entirely.
            if (File.Exists(filePath))
                File.Delete(filePath);
            
            // The using block disposes the writer even if writing an entity throws.
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("VolumeConversions");
                writer.WriteAttributeString("DisplayBy", displayBy.ToString());
                foreach (KeyValuePair<string , VolumeConversionEntity> keyValuePair in entities)
                    this.WriteEntity(writer, keyValuePair.Value);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
        }

        /// <summary>
        /// Output must be non-null when IsSelected is true, because its fields are written without
        /// a null check.
        /// </summary>
        public void WriteEntity(XmlWriter xmlWriter, VolumeConversionEntity entity)
        {
            xmlWriter.WriteStartElement("ConversionEntity");
            xmlWriter.WriteAttributeString("Key", entity.Key);
            xmlWriter.WriteAttributeString("SourceSurfaceSide", entity.SurfaceSide.ToString());
            xmlWriter.WriteAttributeString("FeatureAmount", entity.FeatureAmount.ToString());
            string isSelected = entity.IsSelected ? "true" : "false";
            xmlWriter.WriteAttributeString("IsSelected", isSelected);
            xmlWriter.WriteStartElement("CommonAttributes");
            this.WriteAttribute(xmlWriter, entity.CommonAttributes);
            xmlWriter.WriteEndElement();
            if (entity.IsSelected)
            {
                xmlWriter.WriteStartElement("OutputVolume");
                xmlWriter.WriteAttributeString("OutputVolumeType", entity.Output.OutputType.ToString());
                xmlWriter.WriteAttributeString("DetailAttributeValue", entity.Output.DetailAttributeValue.ToString());
                xmlWriter.WriteAttributeString("DesignedOrExisting", entity.Output.DesignedOrExistingVolume.ToString());
                xmlWriter.WriteEndElement();
            }
            
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Each tally becomes an Attribute element holding AttributeValues, with one CommonValue
        /// per distinct value carrying its text and its count as Amount.
        /// </summary>
        public void WriteAttribute(XmlWriter xmlWriter, Dictionary<string , Dictionary<string, AttributeConversionItem>> commonAttributes)
        {
            foreach (KeyValuePair<string , Dictionary<string, AttributeConversionItem>> keyValuePair in commonAttributes)
            {
                xmlWriter.WriteStartElement("Attribute");
                xmlWriter.WriteAttributeString("AttributeId", keyValuePair.Key);
                    xmlWriter.WriteStartElement("AttributeValues");
                        foreach (KeyValuePair<string, AttributeConversionItem> commonValuePair in keyValuePair.Value)
                        {
                            xmlWriter.WriteStartElement("CommonValue");
                                xmlWriter.WriteAttributeString("Value", commonValuePair.Key);
                                xmlWriter.WriteAttributeString("Amount", commonValuePair.Value.AttributeCount.ToString());
                                string isSelected = commonValuePair.Value.IsSelected? "true": "false";
                                // Boolean ToString gives "True" or "False"; the reader upper-cases
                                // before comparing, so either case reads back correctly.
                                xmlWriter.WriteAttributeString("IsSelected", commonValuePair.Value.IsSelected.ToString());
                                // A selected value must have a non-null Output, or reading its
                                // OutputType throws.
                                if (commonValuePair.Value.IsSelected)
                                {
                                    xmlWriter.WriteStartElement("AttributeOutput");
                                    xmlWriter.WriteAttributeString("FeatureType", commonValuePair.Value.Output.OutputType.ToString());
                                    xmlWriter.WriteAttributeString("Detail",  commonValuePair.Value.Output.DetailAttributeValue.ToString());
                                    xmlWriter.WriteAttributeString("DesignedOrExisting", commonValuePair.Value.Output.DesignedOrExistingVolume.ToString());
                                    xmlWriter.WriteEndElement();
                                }
                            xmlWriter.WriteEndElement();
                        }
                    xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
        }
    }
}
