/*
 * Writes a volume conversion file that maps proxy solid features of one source feature type onto
 * output volume feature types. Create fills in a ConversionFile header and then walks the
 * entities. A selected entity yields one feature-to-feature entry filtered on its key. An
 * unselected entity yields one entry for each of its selected attribute items, filtered on that
 * attribute's name and value. Each feature entry is paired with a spatial-attribute entry that
 * maps the proxy solid onto the output type's solid attribute, and the file is saved only after
 * every entry is built.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Cyvovo.Beldalio.Core;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    public class VolumeConversionSetCreator
    {
        /// <summary>
        /// Type ids are written into the generated entries as they stand. SourceFeatureTypeId and
        /// ProxySolid_AttributeTypeId hold the same number but fill different slots: the source
        /// feature type of every entry, and the source spatial attribute of every SA2SA entry.
        /// </summary>
        private int GenericListId = 1900005;
        private int SourceFeatureTypeId = 1111001;
        private int NameValuePair_TypeId = 1900006;
        private int NameValuePair_AttributeForName = 1900003;
        private int NameValuePair_AttributeForValue = 1900004;
        private int ProxySolid_AttributeTypeId = 1111001;
        private int CorridorStructureLayerSolid_AttributeTypeId = 121018;
        private int CutAndFillSolid_AttributeTypeId = 121017;

        private string NameValuePair_AttributeForValueValueFormat = "";

        /// <summary>
        /// GetAttributeNameValue joins these pieces into source attribute names, such as
        /// Top_KeyFeatureTypeId for the feature type filter.
        /// </summary>
        private string KeyFeatureTypeIdString = "FeatureTypeId";
        private string TopSideString = "Top";
        private string BottomSideString = "Bottom";

        /// <summary>
        /// Null entity values are skipped. A set in which nothing is selected still produces a
        /// saved file that holds only the header values.
        /// </summary>
        public void Create(string ConverionsFullFilename, QuadriModel model, Dictionary<string, VolumeConversionEntity> entities, string sourceFeatureCatalog, string destFeatureCatalog)
        {
            ConversionFileInfo converisonFileInfo = new ConversionFileInfo(ConverionsFullFilename);

            ConversionFile conversionFile = new ConversionFile();

            // Calling ToString on a null catalogue name throws NullReferenceException, so both
            // catalogue names must be non-null before any entry is built.
            conversionFile.SourceFeatureCatalog = sourceFeatureCatalog.ToString();
            conversionFile.DestinationFeatureCatalog = destFeatureCatalog.ToString();
            conversionFile.SourceFormat = "QuadriModel";
            conversionFile.DestinationFormat = "QuadriModel";
            conversionFile.SourceVersion = "1.25";
            conversionFile.DestinationVersion = "1.25";
            conversionFile.Name = "VolumeConversion";
           
            foreach (KeyValuePair<string, VolumeConversionEntity> entityPair in entities)
            {
                VolumeConversionEntity volumeConversionEntity = entityPair.Value;
                if (volumeConversionEntity == null)
                    continue;

                // A selected entity is converted as a whole through CreateFeatureConversionEntry,
                // and its attribute items are ignored. Otherwise only individually selected
                // attribute items produce entries, so an unselected entity with no selected items
                // contributes nothing.
                if (volumeConversionEntity.IsSelected)
                {
                    CreateFeatureConversionEntry(conversionFile, volumeConversionEntity);
                }
                else
                {
                    // The outer key of CommonAttributes is passed to GetAttributeNameValue as the
                    // attribute name. Each selected inner item becomes its own pair of F2F and
                    // SA2SA entries.
                    foreach (KeyValuePair<string, Dictionary<string, AttributeConversionItem>> commonAttribute in volumeConversionEntity.CommonAttributes)
                    {
                        foreach (KeyValuePair<string, AttributeConversionItem> attributeConvEntry in commonAttribute.Value)
                        {
                            if (attributeConvEntry.Value.IsSelected)
                            {
                                F2FTableEntry entry = conversionFile.Feature2FeatureTable.createEntry() as F2FTableEntry;
                                entry.SourceFeatureTypeId = SourceFeatureTypeId;

                                // Assigning the result back stores any default on the entity
                                // itself, so later items of the same entity, and the caller, all
                                // see that one output.
                                volumeConversionEntity.Output = VerifyOutput(volumeConversionEntity.Output);
                                // The destination feature name is the enum member name, and the
                                // destination feature type id is the enum's numeric value, so
                                // OutputVolumeType values must equal feature type ids.
                                entry.DefaultFeatureNameValue = volumeConversionEntity.Output.OutputType.ToString();
                                entry.DestinationFeatureTypeIds.AddId((int)volumeConversionEntity.Output.OutputType);
                                entry.DefaultFeaturePhaseValue = volumeConversionEntity.Output.DesignedOrExistingVolume.ToString();

                                // When the entity key equals the
                                // VolumeToolConversionSettingComboboxDisplayByFeatureTypeItem
                                // resource string, an extra name/value filter is added ahead of
                                // the attribute filter. It is keyed on FeatureTypeId and uses the
                                // entity key as its value.
                                if (volumeConversionEntity.Key == Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxDisplayByFeatureTypeItem)
                                {
                                    FeatureAttributeTypeID feature1 = entry.SourceFeatureAttributeTypeIds.CreateItem();
                                    feature1.TypeID = GenericListId;
                                    feature1.NameValuePair.TypeID = NameValuePair_TypeId;
                                    feature1.NameValuePair.AttributeForName = NameValuePair_AttributeForName;
                                    feature1.NameValuePair.AttributeForNameValue = GetAttributeNameValue(volumeConversionEntity.SurfaceSide, KeyFeatureTypeIdString);
                                    feature1.NameValuePair.AttributeForValue = NameValuePair_AttributeForValue;
                                    feature1.NameValuePair.AttributeForValueValue = volumeConversionEntity.Key;
                                    feature1.NameValuePair.AttributeForValueValueFormat = NameValuePair_AttributeForValueValueFormat;
                                }
                                // This is the filter for this item. For example, the bottom side
                                // with key 42 gives the name Bottom_Attribute_42, and the value is
                                // the item's AttributeValue.
                                FeatureAttributeTypeID feature = entry.SourceFeatureAttributeTypeIds.CreateItem();
                                feature.TypeID = GenericListId;
                                feature.NameValuePair.TypeID = NameValuePair_TypeId;
                                feature.NameValuePair.AttributeForName = NameValuePair_AttributeForName;
                                feature.NameValuePair.AttributeForNameValue = GetAttributeNameValue(volumeConversionEntity.SurfaceSide, commonAttribute.Key);
                                feature.NameValuePair.AttributeForValue = NameValuePair_AttributeForValue;
                                feature.NameValuePair.AttributeForValueValue = attributeConvEntry.Value.AttributeValue;
                                feature.NameValuePair.AttributeForValueValueFormat = NameValuePair_AttributeForValueValueFormat;

                                // Here the mandatory attributes are added before the material
                                // attribute. CreateFeatureConversionEntry adds them in the reverse
                                // order, so the order of destination attributes differs between
                                // the two paths.
                                SetMandatoryAttributes(entry);
                                // The material comes from the attribute item's own Output, while
                                // the destination feature type above comes from the entity's
                                // Output.
                                SetMaterialType(entry, attributeConvEntry.Value.Output.OutputType, attributeConvEntry.Value.Output.DetailAttributeType, attributeConvEntry.Value.Output.DetailAttributeValue.ToString());

                                // This companion entry maps the source type's proxy solid spatial
                                // attribute to the solid attribute of the output feature type.
                                SA2SATableEntry sa2saTableEntry = conversionFile.SpatialAttribute2SpatialAttributeTable.createEntry() as SA2SATableEntry;
                                sa2saTableEntry.SourceFeatureTypeId = SourceFeatureTypeId;
                                sa2saTableEntry.DestinationFeatureTypeId = (int)volumeConversionEntity.Output.OutputType;
                                sa2saTableEntry.SourceSpatialAttributeTypeId = ProxySolid_AttributeTypeId;
                                sa2saTableEntry.DestinationSpatialAttributeTypeId = GetOutputSolidAttributeTypeId(volumeConversionEntity.Output.OutputType);
                            }
                        }
                    }
                }
            }
            conversionFile.Save(ConverionsFullFilename);
        }

        /// <summary>
        /// Returns the given output unchanged. When it is null, returns a new one set to Cut,
        /// existing volume and a fixed detail attribute value; DetailAttributeType is not set here.
        /// </summary>
        private VolumeOutput VerifyOutput(VolumeOutput output)
        {
            if (output == null)
            {
                output = new VolumeOutput();
                output.OutputType = OutputVolumeType.Cut;
                output.DetailAttributeValue = 121040;
                output.DesignedOrExistingVolume = DesignedOrExisting.Existing;
            }
            return output;
        }

        /// <summary>
        /// Starts with Bottom for the bottom side and Top for any other side. It then appends
        /// _Attribute_ plus the name when the name parses as an integer, or else _Key plus the name
        /// with no separator. For example, Top with FeatureTypeId gives Top_KeyFeatureTypeId.
        /// </summary>
        private string GetAttributeNameValue(SourceSurfaceSide side, string attributeName)
        {
            string retvalue = (side == SourceSurfaceSide.Bottom) ? BottomSideString : TopSideString;
            int temp;
            if (int.TryParse(attributeName, out temp))
            {
                retvalue = retvalue + "_Attribute_" + attributeName;
            }
            else
            {
                retvalue = retvalue + "_Key" + attributeName;
            }
            return retvalue;
        }
        
        /// <summary>
        /// This is the whole-entity form of the per-item path in Create. It builds one F2F entry
        /// filtered only on the FeatureTypeId name with the entity key as value, takes the material
        /// from the entity's own output, and adds one matching SA2SA entry.
        /// </summary>
        private void CreateFeatureConversionEntry(ConversionFile conversionFile, VolumeConversionEntity entity)
        {
            F2FTableEntry entry = conversionFile.Feature2FeatureTable.createEntry() as F2FTableEntry;
            entry.SourceFeatureTypeId = SourceFeatureTypeId;

            entity.Output = VerifyOutput(entity.Output);
            entry.DefaultFeatureNameValue = entity.Output.OutputType.ToString();
            entry.DestinationFeatureTypeIds.AddId((int)entity.Output.OutputType);
            entry.DefaultFeaturePhaseValue = entity.Output.DesignedOrExistingVolume.ToString();

            FeatureAttributeTypeID feature = entry.SourceFeatureAttributeTypeIds.CreateItem();
            feature.TypeID = GenericListId;
            feature.NameValuePair.TypeID = NameValuePair_TypeId;
            feature.NameValuePair.AttributeForName = NameValuePair_AttributeForName;
            feature.NameValuePair.AttributeForNameValue = GetAttributeNameValue(entity.SurfaceSide, KeyFeatureTypeIdString);
            feature.NameValuePair.AttributeForValue = NameValuePair_AttributeForValue;
            feature.NameValuePair.AttributeForValueValue = entity.Key;
            feature.NameValuePair.AttributeForValueValueFormat = NameValuePair_AttributeForValueValueFormat;

            int detailAttributeType = entity.Output.DetailAttributeType;
            string detailAttributeValue = entity.Output.DetailAttributeValue.ToString();

            SetMaterialType(entry, entity.Output.OutputType, detailAttributeType, detailAttributeValue);
            SetMandatoryAttributes(entry);

            SA2SATableEntry sa2saTableEntry = conversionFile.SpatialAttribute2SpatialAttributeTable.createEntry() as SA2SATableEntry;
            sa2saTableEntry.SourceFeatureTypeId = SourceFeatureTypeId;
            sa2saTableEntry.DestinationFeatureTypeId = (int)entity.Output.OutputType;
            sa2saTableEntry.SourceSpatialAttributeTypeId = ProxySolid_AttributeTypeId;
            sa2saTableEntry.DestinationSpatialAttributeTypeId = GetOutputSolidAttributeTypeId(entity.Output.OutputType);
            
        }

        /// <summary>
        /// A Cut output gets the material wrapped as the single member of a new container item of
        /// type 121012. Any other type gets a top-level item whose ValueFormat is left unset. Each
        /// call adds exactly one top-level destination item.
        /// </summary>
        private static void SetMaterialType(F2FTableEntry f2fTableEntry, OutputVolumeType type, int materialAttributeTypeId, string materialValue)
        {
            if (type == OutputVolumeType.Cut)
            {
                int outputAttributeType = 121012;
                FeatureAttributeTypeID feature1 = f2fTableEntry.DestinationFeatureAttributeTypeIds.CreateItem();
                feature1.TypeID = outputAttributeType;
                FeatureAttributeTypeID feature2 = feature1.Members.CreateItem();
                feature2.TypeID = materialAttributeTypeId;
                feature2.Value = materialValue;
                feature2.ValueFormat = "";
            }
            else
            {
                FeatureAttributeTypeID feature3 = f2fTableEntry.DestinationFeatureAttributeTypeIds.CreateItem();
                feature3.TypeID = materialAttributeTypeId;
                feature3.Value = materialValue;
            }
        }

        /// <summary>
        /// Adds three separate top-level container items of type 121012, each holding one member
        /// set to 1.0 with an empty format. Calling this twice on one entry duplicates all three.
        /// </summary>
        private static void SetMandatoryAttributes(F2FTableEntry f2fTableEntry)
        {
            FeatureAttributeTypeID feature1 = f2fTableEntry.DestinationFeatureAttributeTypeIds.CreateItem();
            feature1.TypeID = 121012;

            FeatureAttributeTypeID feature2 = feature1.Members.CreateItem();
            feature2.TypeID = 121021; //output0 VC
            feature2.Value = "1.0";
            feature2.ValueFormat = "";

            FeatureAttributeTypeID feature3 = f2fTableEntry.DestinationFeatureAttributeTypeIds.CreateItem();
            feature3.TypeID = 121012;
            FeatureAttributeTypeID feature4 = feature3.Members.CreateItem();
            feature4.TypeID = 121027; //output0 IVC
            feature4.Value = "1.0";
            feature4.ValueFormat = "";


            FeatureAttributeTypeID feature5 = f2fTableEntry.DestinationFeatureAttributeTypeIds.CreateItem();
            feature5.TypeID = 121012;
            FeatureAttributeTypeID feature6 = feature5.Members.CreateItem();
            feature6.TypeID = 121026; //output0 XS
            feature6.Value = "1.0";
            feature6.ValueFormat = "";

        }

        /// <summary>
        /// CorridorStructureLayer maps to its own solid attribute id, and every other output type,
        /// Cut included, shares the cut-and-fill id.
        /// </summary>
        private int GetOutputSolidAttributeTypeId(OutputVolumeType outputType)
        {
            return outputType == OutputVolumeType.CorridorStructureLayer ? CorridorStructureLayerSolid_AttributeTypeId : CutAndFillSolid_AttributeTypeId;
        }

        /// <summary>
        /// Builds a new FeatureCatalog on each call by wrapping the model in a QuadriMetaModel and
        /// passing it to FeatureCatalog.PopulateFeatureCatalog.
        /// </summary>
        public FeatureCatalog GetFeatureCatalog(Cyvovo.Novapoint.Core.QuadriModel model)
        {
            string owner = model.Project.FeatureCatalogue.Owner;
            string producer = model.Project.FeatureCatalogue.Producer;
            int persistentId = model.Project.FeatureCatalogue.PersistentId;
            
            QuadriMetaModel metaModel = new QuadriMetaModel(model);
            FeatureCatalog featureCatalog = FeatureCatalog.PopulateFeatureCatalog(metaModel);

            return featureCatalog;
        }
    }
}
