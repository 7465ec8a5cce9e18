/*
 * Reads enumeration attribute values of one fixed feature type, m_SubSurfaceSurfaceId, from the
 * model's complete feature type set. Each public method follows the same steps: look up the
 * feature type item, find the enumeration attribute with the private FindAttributeType, then build
 * a dictionary from its legal values. Two methods map display text to value ids for the civil
 * engineering and layer classification attributes. The third ranks five chosen civil engineering
 * classification values, and every method returns an empty dictionary when the feature type is
 * missing.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    public class VolumeCreatorSubSurfaceSurfaceAttributesGenerator
    {
        private Cyvovo.Novapoint.Core.QuadriModel m_CurrentModel;
        /// <summary>
        /// These are the feature type to read, the two enumeration attribute types searched inside
        /// it, and five civil engineering classification value ids.
        /// GenerateCivilEngineeringClassificationSubSurfaceOrder ranks those five values from 1 to
        /// 5 in the order they are declared here.
        /// </summary>
        private int m_SubSurfaceSurfaceId = 1500030;
        private int m_CivilEngineeringClassificationAttributeTypeId = 1500125;
        private int m_LayerClassificationAttributeTypeId = 1500129;
        private int m_ForestTopSoil_21_AttributeId = 1500346; //forest topsoil 21
        private int m_TopSoil_16_AttributeId = 1500347; //topsoil 16
        private int m_ReplacementSoil_11_AttributeId = 1500348; //for replacementsoil 11
        private int m_Soil_1_AttributeId = 1500350; // soil 1
        private int m_Rock_6_AttributeId = 1500349; //for rock 6


        public VolumeCreatorSubSurfaceSurfaceAttributesGenerator(Cyvovo.Novapoint.Core.QuadriModel currentModel)
        {
            m_CurrentModel = currentModel;
        }

        /// <summary>
        /// Runs the same depth-first search as
        /// VolumeCreatorResultAttributesHelper.FindAttributeType, but skips null entries in a set.
        /// </summary>
        private bool FindAttributeType(QuadriAttributeTypeSet attributeTypeSet, int attributeId, ref QuadriAttributeType resultAttributeType)
        {
            for (int attributeTypeIndex = 0; attributeTypeIndex < attributeTypeSet.Count; attributeTypeIndex++)
            {
                QuadriAttributeType attributeType = attributeTypeSet[attributeTypeIndex];
                if (attributeType != null)
                {
                    if (attributeType.ValueType == QuadriAttributeValueType.AttributeCollectionType)
                    {
                        if (FindAttributeType(attributeType.SubAttributeTypes, attributeId, ref resultAttributeType))
                            return true;
                    }
                    else if (attributeType.ValueType == QuadriAttributeValueType.SimpleEnumerationType &&
                        attributeType.Id == attributeId)
                    {
                        resultAttributeType = attributeType;
                        return true; 
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Each key combines the short and full value text; for example, short A and full Alpha
        /// give A [Alpha]. Values missing either text are skipped, and repeated keys make Add
        /// throw.
        /// </summary>
        public Dictionary<string, int> GenerateCivilEngineeringClassificationAttributes()
        {
            Dictionary<string, int> civilEngineeringClassificationValues = new Dictionary<string, int>();
            QuadriFeatureTypeSet featureSet = m_CurrentModel.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureTypeItem item = featureSet.GetItemFromID(m_SubSurfaceSurfaceId);

            if (item == null)
                return civilEngineeringClassificationValues;

            // Search for the wanted attribute type id and store the enum values:
            QuadriAttributeTypeSet attributeTypes = item.AttributeTypes;
            QuadriAttributeType resultAttributeType = null;

            if (FindAttributeType(attributeTypes, m_CivilEngineeringClassificationAttributeTypeId, ref resultAttributeType))
            {
                foreach (QuadriEnumValue value in resultAttributeType.LegalValues)
                {
                    if(value.GetShortValue() != null && value.GetValue() != null)
                        civilEngineeringClassificationValues.Add(value.GetShortValue().ToString() + " [" + value.GetValue().ToString() + "]",value.Id);
                }
            }
            return civilEngineeringClassificationValues;
        }

        /// <summary>
        /// Builds the same kind of list as the civil engineering method, but from the layer
        /// classification attribute.
        /// </summary>
        public Dictionary<string, int> GenerateLayerClassificationAttributes()
        {
            Dictionary<string, int> layerClassificationValues = new Dictionary<string, int>();
            QuadriFeatureTypeSet featureSet = m_CurrentModel.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureTypeItem item = featureSet.GetItemFromID(m_SubSurfaceSurfaceId);

            if (item == null)
                return layerClassificationValues;

            // Search for the wanted attribute type id and store the enum values:
            QuadriAttributeTypeSet attributeTypes = item.AttributeTypes;
            QuadriAttributeType resultAttributeType = null;
            if (FindAttributeType(attributeTypes, m_LayerClassificationAttributeTypeId, ref resultAttributeType))
            {
                foreach (QuadriEnumValue value in resultAttributeType.LegalValues)
                {
                    if (value.GetShortValue() != null && value.GetValue() != null)
                        layerClassificationValues.Add(value.GetShortValue().ToString() + " [" + value.GetValue().ToString() + "]", value.Id);
                }
            }
            return layerClassificationValues;
        }

        /// <summary>
        /// Maps a rank to short value text only for the five configured value ids; all other legal
        /// values are ignored. A rank is absent when its id is not among the attribute's legal
        /// values.
        /// </summary>
        public Dictionary<int, string> GenerateCivilEngineeringClassificationSubSurfaceOrder()
        {
            Dictionary<int, string> subSurfaceOrder = new Dictionary<int, string>();

            QuadriFeatureTypeSet featureSet = m_CurrentModel.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureTypeItem item = featureSet.GetItemFromID(m_SubSurfaceSurfaceId);

            if (item == null)
                return subSurfaceOrder;

            QuadriAttributeTypeSet attributeTypes = item.AttributeTypes;
            QuadriAttributeType resultAttributeType = null;
            if (FindAttributeType(attributeTypes, m_CivilEngineeringClassificationAttributeTypeId, ref resultAttributeType))
            {
                foreach (QuadriEnumValue value in resultAttributeType.LegalValues)
                {
                    // The rank depends on the value id, not on the value's position in
                    // LegalValues, so reordering the legal values does not change the ranks.
                    if (value.Id == m_ForestTopSoil_21_AttributeId)
                        subSurfaceOrder.Add(1, value.GetShortValue().ToString());
                    else if (value.Id == m_TopSoil_16_AttributeId)
                        subSurfaceOrder.Add(2, value.GetShortValue().ToString());
                    else if (value.Id == m_ReplacementSoil_11_AttributeId)
                        subSurfaceOrder.Add(3, value.GetShortValue().ToString());
                    else if (value.Id == m_Soil_1_AttributeId)
                        subSurfaceOrder.Add(4, value.GetShortValue().ToString());
                    else if (value.Id == m_Rock_6_AttributeId)
                        subSurfaceOrder.Add(5, value.GetShortValue().ToString());
                }

            }

            return subSurfaceOrder;
        }

        
    }
}
