using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// What the conversion-file editor offers from the source model: the values an attribute holds in the
    /// model's features, and the names and values of the items of a name-value list attribute (see
    /// <see cref="ConversionSetAdapter.IsAttributeNameValueList"/>). Each list is sorted, without repeats.
    /// </summary>
    public static class ModelAdapter
    {
        /// <summary>
        /// The values of the attribute reached by <paramref name="attributeTypeIds"/> (a list or struct attribute,
        /// then its member, ...) in the features of the feature type <paramref name="featureTypeId"/> (-1: all).
        /// </summary>
        public static List<string> GetAttributeValues(QuadriModel model, int featureTypeId, IEnumerable<int> attributeTypeIds)
        {
            int[] path = attributeTypeIds.ToArray();
            return Distinct(Features(model, featureTypeId).SelectMany(feature => Reach(feature.Attributes, path, 0)).Select(Text));
        }

        /// <summary>The names the items of the name-value list attribute <paramref name="attributeTypeId"/> hold.</summary>
        public static List<string> GetAttributeNames(QuadriModel model, int featureTypeId, int attributeTypeId)
        {
            int nameAttributeTypeId = ConversionSetAdapter.GetAttributeName(attributeTypeId);
            return Distinct(Items(model, featureTypeId, attributeTypeId).Select(item => Member(item, nameAttributeTypeId)));
        }

        /// <summary>
        /// The values the items of the name-value list attribute <paramref name="attributeTypeId"/> named
        /// <paramref name="attributeName"/> hold.
        /// </summary>
        public static List<string> GetAttributeNameValues(QuadriModel model, int featureTypeId, int attributeTypeId, string attributeName)
        {
            int nameAttributeTypeId = ConversionSetAdapter.GetAttributeName(attributeTypeId);
            int valueAttributeTypeId = ConversionSetAdapter.GetAttributeValue(attributeTypeId);
            return Distinct(Items(model, featureTypeId, attributeTypeId)
                .Where(item => string.Equals(Member(item, nameAttributeTypeId), attributeName, StringComparison.Ordinal))
                .Select(item => Member(item, valueAttributeTypeId)));
        }

        private static IEnumerable<QuadriFeatureItem> Features(QuadriModel model, int featureTypeId)
        {
            if (model == null)
            {
                yield break;
            }
            QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItemFromIndex(i);
                if (featureTypeId < 0 || feature.FeatureTypeId == featureTypeId)
                {
                    yield return feature;
                }
            }
        }

        /// <summary>The items (struct attributes) of the list attribute in the features.</summary>
        private static IEnumerable<QuadriStructAttribute> Items(QuadriModel model, int featureTypeId, int attributeTypeId)
        {
            return Features(model, featureTypeId).SelectMany(feature => Reach(feature.Attributes, new[] { attributeTypeId }, 0)).OfType<QuadriStructAttribute>();
        }

        /// <summary>The attributes at <paramref name="path"/> from <paramref name="index"/> on; a list stands for each of its items.</summary>
        private static IEnumerable<QuadriBaseAttribute> Reach(QuadriAttributeSet attributes, int[] path, int index)
        {
            if (index >= path.Length || !attributes.TryGetAttribute(path[index], out QuadriBaseAttribute attribute))
            {
                return Enumerable.Empty<QuadriBaseAttribute>();
            }
            IEnumerable<QuadriBaseAttribute> found = new[] { attribute };
            if (attribute is QuadriListAttribute list)
            {
                found = Enumerable.Range(0, list.List.Count).Select(i => list.List.GetAttributeAt(i));
            }
            if (index == path.Length - 1)
            {
                return found;
            }
            return found.OfType<QuadriStructAttribute>().SelectMany(item => Reach(item.SubAttributes, path, index + 1));
        }

        private static string Member(QuadriStructAttribute item, int attributeTypeId)
        {
            return item.SubAttributes.TryGetAttribute(attributeTypeId, out QuadriBaseAttribute member) ? Text(member) : null;
        }

        private static string Text(QuadriBaseAttribute attribute)
        {
            return attribute.HasValue ? Convert.ToString(attribute.GetValue(), CultureInfo.InvariantCulture) : null;
        }

        private static List<string> Distinct(IEnumerable<string> values)
        {
            return values.Where(value => !string.IsNullOrEmpty(value)).Distinct().OrderBy(value => value, StringComparer.CurrentCulture).ToList();
        }
    }
}
