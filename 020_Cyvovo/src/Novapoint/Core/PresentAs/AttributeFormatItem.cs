using System.Collections.Generic;
using System.Linq;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// A row of the attribute layer name format (<see cref="AttributeFormatControl"/>): one part of the layer name made
    /// from a feature (its type name, its name or an attribute's value), with the text before and after it.
    /// </summary>
    public class AttributeFormatItem
    {
        private readonly QuadriMetaModel m_metaModel;

        public AttributeFormatItem(CustomLayerTableByFeature.LayerItem item, QuadriMetaModel metaModel)
        {
            Item = item;
            m_metaModel = metaModel;
        }

        /// <summary>
        /// Gets the layer name part edited.
        /// </summary>
        public CustomLayerTableByFeature.LayerItem Item { get; }

        public CustomLayerTableByFeature.LayerItemType ItemType => Item.Type;

        /// <summary>
        /// Gets whether the part can give no name (an attribute part with no attribute type).
        /// </summary>
        public bool IsInvalid => Item.IsInvalid;

        /// <summary>
        /// Gets the part's attribute types, from the feature's attribute down to the sub attribute (null for a part
        /// of no attribute).
        /// </summary>
        public List<QuadriAttributeType> AttributeTypeList
        {
            get
            {
                var attributeItem = Item as CustomLayerTableByFeature.FeatureAttributeItem;
                if (attributeItem?.AttributeTypeIds == null || m_metaModel == null)
                    return null;
                var types = new List<QuadriAttributeType>();
                QuadriAttributeTypeSet set = m_metaModel.AttributeTypes;
                foreach (int id in attributeItem.AttributeTypeIds)
                {
                    QuadriAttributeType type = set?.Find(id);
                    if (type == null)
                        break;
                    types.Add(type);
                    set = type.SubAttributeTypes;
                }
                return types;
            }
        }

        /// <summary>
        /// Sets the part's attribute types (of an attribute part).
        /// </summary>
        public void SetAttributes(IList<QuadriAttributeType> attributeTypes)
        {
            var attributeItem = Item as CustomLayerTableByFeature.FeatureAttributeItem;
            if (attributeItem != null)
                attributeItem.AttributeTypeIds = attributeTypes?.Select(t => t.Id).ToArray();
        }

        /// <summary>
        /// Gets the part as the grid's Attribute column shows it.
        /// </summary>
        public string Attribute
        {
            get
            {
                switch (ItemType)
                {
                    case CustomLayerTableByFeature.LayerItemType.FeatureTypeName:
                        return Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.FeatureTypeName;
                    case CustomLayerTableByFeature.LayerItemType.FeatureName:
                        return Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources.FeatureName;
                    default:
                        List<QuadriAttributeType> types = AttributeTypeList;
                        return types == null ? string.Empty : string.Join(".", types.Select(t => t.Name));
                }
            }
        }

        public string Prefix
        {
            get { return Item.Prefix; }
            set { Item.Prefix = value; }
        }

        public string Postfix
        {
            get { return Item.Postfix; }
            set { Item.Postfix = value; }
        }
    }
}
