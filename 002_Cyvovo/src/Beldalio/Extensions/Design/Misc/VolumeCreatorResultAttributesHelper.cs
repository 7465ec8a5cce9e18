/*
 * Looks up feature type names and enumeration attribute values in the model's complete feature
 * type set. GenerateEnumAttributes first finds the feature type item, then searches its attributes
 * depth-first with FindAttributeType. It turns the found attribute's legal values into a map from
 * short text to id, and returns an empty map when either lookup fails.
 */
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    public static class VolumeCreatorResultAttributesHelper
    {
        /// <summary>
        /// Searches depth-first: collection attributes are searched recursively before later
        /// siblings, only a simple enumeration with the given id counts as a match, and the first
        /// match wins. resultAttributeType is left unchanged when nothing matches.
        /// </summary>
        public static bool FindAttributeType(QuadriAttributeTypeSet attributeTypeSet, int attributeId, ref QuadriAttributeType resultAttributeType)
        {
            for (int attributeTypeIndex = 0; attributeTypeIndex < attributeTypeSet.Count; attributeTypeIndex++)
            {
                QuadriAttributeType attributeType = attributeTypeSet[attributeTypeIndex];
                if (attributeType.ValueType == QuadriAttributeValueType.AttributeCollectionType)
                {
                    if (FindAttributeType(attributeType.SubAttributeTypes, attributeId, ref resultAttributeType))
                        return true;
                }
                else if (attributeType.ValueType == QuadriAttributeValueType.SimpleEnumerationType &&
                    attributeType.Id == attributeId)
                {
                    resultAttributeType = attributeType;
                    return true; ;
                }
            }
            return false;
        }

        // Patterned on the Layer Properties code:
        public static string GetFeatureTypeName(Cyvovo.Novapoint.Core.QuadriModel model, int featureTypeId)
        {
            // Stays null when the id is not found in the feature type set.
            string result = null;
            QuadriFeatureTypeSet featureSet = model.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureTypeItem item = featureSet.GetItemFromID(featureTypeId);
            if (item != null)
            {
                result = item.Name;
            }

            return result;
        }

        public static Dictionary<string, int> GenerateEnumAttributes(Cyvovo.Novapoint.Core.QuadriModel model, int featureTypeId, int attributeTypeId)
        {
            Dictionary<string, int> enumAttributes = new Dictionary<string, int>();
            QuadriFeatureTypeSet featureSet = model.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureTypeItem item = featureSet.GetItemFromID(featureTypeId);

            if (item == null)
                return enumAttributes;

            // Search for the wanted attribute type id and store the enum values:
            QuadriAttributeTypeSet attributeTypes = item.AttributeTypes;
            QuadriAttributeType resultAttributeType = null;

            // The boolean result is ignored here; a null resultAttributeType after the call is
            // what signals that nothing matched.
            FindAttributeType(attributeTypes, attributeTypeId, ref resultAttributeType);

            if (resultAttributeType != null)
            {
                foreach (QuadriEnumValue value in resultAttributeType.LegalValues)
                {
                    // Entries are keyed by the short value's text, so two legal values with the
                    // same short text make Add throw.
                    enumAttributes.Add(value.GetShortValue().ToString(),value.Id);
                }
            }

            return enumAttributes;
        }
    }
}
