/*
 * Produces display text for filter comparisons. Operators map to localized resource strings, and
 * values become text, with boolean and enum values looked up against the legal values of the
 * attribute type. Attribute types are found in a meta model built from the project's feature
 * catalogue, and a new meta model is built on every lookup. SetDefaultValue gives a comparison a
 * starting value chosen by its value type. ComparisonHelper.SetDefaultValueUpdateFilter relies on
 * it when it resets a comparison.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Helper class to provide comparison texts.
    /// </summary>
    public static class ComparisonTextHelper
    {
        /// <summary>
        /// Any operator value without its own case, including Undefined, gets the
        /// undefined-operator text.
        /// </summary>
        public static string GetTextForAttributeComparisonBinaryOperator(QuadriBinaryOperator binaryOperator)
        {
            switch (binaryOperator)
            {
                case QuadriBinaryOperator.Equal:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_Equal;
                case QuadriBinaryOperator.NotEqual:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_NotEqual;
                case QuadriBinaryOperator.Greater:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_Greater;
                case QuadriBinaryOperator.GreaterOrEqual:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_GreaterOrEqual;
                case QuadriBinaryOperator.Less:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_Less;
                case QuadriBinaryOperator.LessOrEqual:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_LessOrEqual;
                case QuadriBinaryOperator.NotIn:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_LessOrEqual;
                case QuadriBinaryOperator.In:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_LessOrEqual;
                case QuadriBinaryOperator.Like:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_Like;
                case QuadriBinaryOperator.LikeCaseInsensitive:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_LikeCaseInsensitive;
                case QuadriBinaryOperator.Undefined:
                default:
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.BinaryOperator_Undefined;
            }
        }

        /// <summary>
        /// Get the string that represents the comparison value that someone can read. E.g. Material "Granite", instead of just value 6 (64)
        /// </summary>
        public static string GetTextForAttributeComparisonValueItem(QuadriAttributeComparison attributeComparison, QuadriModel model)
        {
            string valueItemText = string.Empty;

            // Boolean and enum values go through the legal-value lookup. Other types use the
            // value's ToString, and a null value gives an empty string.
            if ((QuadriValueTypes)attributeComparison.QuadriValueType == QuadriValueTypes.BooleanAttr ||
                (QuadriValueTypes)attributeComparison.QuadriValueType == QuadriValueTypes.EnumAttr)
            {
                return GetTextForEnumValueItem(attributeComparison, model);
            }
            else
            {
                return attributeComparison.Value?.ToString() ?? valueItemText;
            }
        }

        public static string GetTextForEnumValueItem(QuadriAttributeComparison attributeComparison, QuadriModel model)
        {
            string valueItemText = String.Empty;

            // A null comparison or a null value gives an empty string.
            if (null != attributeComparison?.Value)
            {
                // The raw value text is the fallback. For example, value 6 with no matching legal
                // value, no model, or a match whose text is empty stays "6".
                valueItemText = attributeComparison.Value.ToString();

                ReadOnlyCollection<QuadriEnumValue> enumValues = GetValidEnumValues(attributeComparison.AttributeTypeId, model);
                if (null != enumValues)
                {
                    foreach (QuadriEnumValue enumValue in enumValues)
                    {
                        // The value is unboxed as int and matched against legal value Ids. The
                        // first match ends the loop.
                        if ((int)attributeComparison.Value == enumValue.Id)
                        {
                            if (string.IsNullOrEmpty(enumValue.ToString(false)))
                                break;

                            valueItemText = enumValue.ToString(false);
                            break;
                        }
                    }
                }
            }
            return valueItemText;
        }

        public static ReadOnlyCollection<QuadriEnumValue> GetValidEnumValues(int enumAttributeId, QuadriModel model)
        {
            // Returns null when the model is null or the attribute type is not found.
            return GetAttributeTypeFromMetaModel(enumAttributeId, model)?.LegalValues;
        }

        /// <summary>
        /// Gives null for a null model. Otherwise it returns whatever Find returns for the Id in a
        /// meta model created from the project's feature catalogue.
        /// </summary>
        public static QuadriAttributeType GetAttributeTypeFromMetaModel(int attributeTypeId, QuadriModel model)
        {
            if (model == null)
                return null;

            FeatureCatalogueInfo catalogueInfo = model.Project.FeatureCatalogue;
            var metaModel = QuadriMetaModel.Create(catalogueInfo);

            return metaModel.AttributeTypes.Find(attributeTypeId);
        }

        public static bool IsAttributeInModel(int attributeTypeId,QuadriModel model)
        {
            if(model == null)
                return false;
            FeatureCatalogueInfo catalogueInfo = model.Project.FeatureCatalogue;
            // Builds the meta model through its constructor from the catalogue's Owner, Producer
            // and PersistentId, unlike GetAttributeTypeFromMetaModel, which uses
            // QuadriMetaModel.Create.
            var metaModel = new QuadriMetaModel(catalogueInfo.Owner, catalogueInfo.Producer, catalogueInfo.PersistentId);
            QuadriAttributeType attributeType = metaModel.AttributeTypes.Find(attributeTypeId);
            if (attributeType != null)
            {
                return true;
            }
            return false;
        }

        public static void SetDefaultValue(QuadriAttributeComparison attributeComparison, QuadriModel model)
        {
            // Records whether a legal value flagged IsDefault was found, so the first-value
            // fallback is skipped.
            bool ok = false;
    
            switch ((QuadriValueTypes)attributeComparison.QuadriValueType)
            {
                case QuadriValueTypes.EnumAttr:
                    ReadOnlyCollection<QuadriEnumValue> validVals = GetValidEnumValues(attributeComparison.AttributeTypeId, model);
                    // Enum defaults come from the legal values. For example, with Ids 3, 5 and 8
                    // where 5 is IsDefault, Value becomes 5. If none is flagged, Value becomes 3.
                    // With no model, no attribute type or an empty list, Value becomes 0.
                    if (validVals != null && validVals.Any())
                    {
                        foreach (QuadriEnumValue validvalue in validVals)
                        {
                            if (validvalue.IsDefault)
                            {
                                attributeComparison.Value = validvalue.Id;
                                ok = true;
                                break;
                            }
                        }

                        if (!ok)
                        {
                            attributeComparison.Value = validVals[0].Id;
                        }
                    }
                    else
                    {
                        attributeComparison.Value = 0;
                    }
                    break;
                case QuadriValueTypes.BooleanAttr:
                    // The remaining types get fixed defaults: true, 0.0, 0, an empty string, or
                    // the current local time. Value types without a case keep their existing
                    // value.
                    attributeComparison.Value = true;
                    break;
                case QuadriValueTypes.DoubleAttr:
                    attributeComparison.Value = 0.0;
                    break;
                case QuadriValueTypes.IntegerAttr:
                    attributeComparison.Value = 0;
                    break;
                case QuadriValueTypes.String:
                case QuadriValueTypes.MultiLineString:
                    attributeComparison.Value = string.Empty;
                    break;
                case QuadriValueTypes.DateTime:
                case QuadriValueTypes.Date:
                    attributeComparison.Value = new QuadriDateTime(DateTime.Now);
                    break;
            }
        }
    }
}
