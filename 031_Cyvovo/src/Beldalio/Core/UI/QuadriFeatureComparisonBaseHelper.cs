using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Reads the comparisons of a feature type filter against the model's catalogue: the texts a
    /// filter row shows for them, the legal values of an enum attribute, and a new comparison's
    /// starting value.
    /// </summary>
    public class QuadriFeatureComparisonBaseHelper
    {
        public QuadriFeatureComparisonBaseHelper(QuadriModel model)
        {
            Model = model;
        }

        /// <summary>
        /// The model whose catalogue names the attribute types and their legal values.
        /// </summary>
        public QuadriModel Model { get; }

        /// <summary>
        /// The whole comparison as one text: attribute, operator and value.
        /// </summary>
        public string ToString(QuadriFeatureComparisonBase comparison)
        {
            return string.Join(" ", new[]
            {
                ToString(comparison, QuadriFeatureComparisonBase.ComparisonPart.AttributeType),
                ToString(comparison, QuadriFeatureComparisonBase.ComparisonPart.Operator),
                ToString(comparison, QuadriFeatureComparisonBase.ComparisonPart.Value)
            }.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>
        /// One part of the comparison as text: the attribute's name, the operator, or the value (an
        /// enum value by its legal value's text).
        /// </summary>
        public string ToString(QuadriFeatureComparisonBase comparison, QuadriFeatureComparisonBase.ComparisonPart part)
        {
            switch (part)
            {
                case QuadriFeatureComparisonBase.ComparisonPart.AttributeType:
                case QuadriFeatureComparisonBase.ComparisonPart.FeatureVersionType:
                    QuadriFeatureComparison featureComparison = comparison as QuadriFeatureComparison;
                    QuadriAttributeType attributeType = featureComparison == null ? null
                        : ComparisonTextHelper.GetAttributeTypeFromMetaModel(featureComparison.AttributeTypeId, Model);
                    return attributeType != null ? attributeType.Name : comparison.GetAttributeTypeIdAsString();
                case QuadriFeatureComparisonBase.ComparisonPart.Operator:
                    return QuadriFeatureComparisonOperatorHelper.ToString(comparison.Operator);
                default:
                    return ValueToString(comparison);
            }
        }

        private string ValueToString(QuadriFeatureComparisonBase comparison)
        {
            if (comparison.Value == null)
                return string.Empty;
            QuadriFeatureComparison featureComparison = comparison as QuadriFeatureComparison;
            if (featureComparison != null && comparison.QuadriValueType == QuadriValueTypes.EnumAttr && comparison.Value is int)
            {
                QuadriEnumValue enumValue = GetValidEnumValues(featureComparison.AttributeTypeId)?.FirstOrDefault(v => v.Id == (int)comparison.Value);
                if (enumValue != null && !string.IsNullOrEmpty(enumValue.ToString(false)))
                    return enumValue.ToString(false);
            }
            return comparison.Value.ToString();
        }

        /// <summary>
        /// The legal values of an enum attribute type, or null when the catalogue has no such type.
        /// </summary>
        public ReadOnlyCollection<QuadriEnumValue> GetValidEnumValues(int attributeTypeId)
        {
            return ComparisonTextHelper.GetValidEnumValues(attributeTypeId, Model);
        }

        /// <summary>
        /// The legal values of an enum shape attribute (feature category, change or content type), or
        /// null when the model has no such shape attribute.
        /// </summary>
        public ReadOnlyCollection<QuadriEnumValue> GetValidEnumValues(QuadriShapeAttributeType shapeAttributeType)
        {
            return Model?.Project.GetShapeAttributeTypes().Find(shapeAttributeType)?.LegalValues;
        }

        /// <summary>
        /// The legal values of an enum version attribute: the catalogue keeps no value list for the
        /// version attributes, so none is offered.
        /// </summary>
        public ReadOnlyCollection<QuadriEnumValue> GetValidEnumValues(QuadriBasisFeatureAttribute featureVersionAttribute)
        {
            return new ReadOnlyCollection<QuadriEnumValue>(new QuadriEnumValue[0]);
        }

        /// <summary>
        /// The feature type of the id in the model's catalogue, or null when it holds none.
        /// </summary>
        public QuadriFeatureTypeItem GetFeatureTypeFromMetaModel(int featureTypeId)
        {
            if (Model == null)
                return null;
            QuadriFeatureTypeItem featureType;
            return QuadriMetaModel.Create(Model.Project.FeatureCatalogue).FeatureTypes.TryGetValue(featureTypeId, out featureType) ? featureType : null;
        }

        /// <summary>
        /// Gives a new comparison the starting value of its value type: an enum's default (else
        /// first) legal value, true, zero, an empty text or now.
        /// </summary>
        public void SetDefaultValue(QuadriFeatureComparisonBase comparison)
        {
            switch (comparison.QuadriValueType)
            {
                case QuadriValueTypes.EnumAttr:
                    QuadriFeatureComparison featureComparison = comparison as QuadriFeatureComparison;
                    ReadOnlyCollection<QuadriEnumValue> values = featureComparison == null ? null : GetValidEnumValues(featureComparison.AttributeTypeId);
                    QuadriEnumValue value = values?.FirstOrDefault(v => v.IsDefault) ?? values?.FirstOrDefault();
                    comparison.Value = value != null ? value.Id : 0;
                    break;
                case QuadriValueTypes.BooleanAttr:
                    comparison.Value = true;
                    break;
                case QuadriValueTypes.DoubleAttr:
                    comparison.Value = 0.0;
                    break;
                case QuadriValueTypes.IntegerAttr:
                    comparison.Value = 0;
                    break;
                case QuadriValueTypes.String:
                case QuadriValueTypes.MultiLineString:
                    comparison.Value = string.Empty;
                    break;
                case QuadriValueTypes.DateTime:
                case QuadriValueTypes.Date:
                    comparison.Value = new QuadriDateTime(DateTime.Now);
                    break;
            }
        }
    }
}
