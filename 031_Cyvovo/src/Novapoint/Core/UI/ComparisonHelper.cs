/*
 * Builds nested comparison objects for feature filters: list comparisons wrapping a struct or
 * attribute comparison, and struct comparisons wrapping an attribute comparison. Each is keyed by
 * the Id of a QuadriAttributeType passed in as object. Two further methods write a changed
 * attribute comparison back into a QuadriFeatureFilter. They add it to parentComparisons[0] but
 * look up the last entry of parentComparisons in the filter, so callers list the composites from
 * innermost to outermost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    public static class ComparisonHelper
    {
        /// <summary>
        /// The object arguments are cast to QuadriAttributeType, so any other type throws
        /// InvalidCastException. The result is a three-level list, struct, attribute chain holding
        /// one comparison at each level.
        /// </summary>
        internal static QuadriListAttributeComparison CreateListOfStructComparison(object listAttribute, object structAttribute, object attribute)
        {
            QuadriStructAttributeComparison comparison = ComparisonHelper.CreateStructComparison(structAttribute, attribute);
            var comparisons = new List<QuadriComparisonBase>() { comparison };
            return new QuadriListAttributeComparison(((QuadriAttributeType)listAttribute).Id, comparisons);
        }

        /// <summary>
        /// Wraps an already built struct comparison as the only entry of a new list comparison.
        /// </summary>
        internal static QuadriListAttributeComparison CreateListOfStructComparison(object listAttribute, QuadriStructAttributeComparison structComparison)
        {
            var comparisons = new List<QuadriComparisonBase>() { structComparison };
            return new QuadriListAttributeComparison(((QuadriAttributeType)listAttribute).Id, comparisons);
        }

        /// <summary>
        /// The list comparison starts with no child comparisons.
        /// </summary>
        internal static QuadriListAttributeComparison CreateListComparison(object listAttribute)
        {
            return new QuadriListAttributeComparison(((QuadriAttributeType)listAttribute).Id);
        }

        internal static QuadriListAttributeComparison CreateListComparison(object listAttribute, object attribute)
        {
            QuadriAttributeComparison comparison = ComparisonHelper.CreateAttributetComparison(attribute);
            var comparisons = new List<QuadriComparisonBase>() { comparison };
            return new QuadriListAttributeComparison(((QuadriAttributeType)listAttribute).Id, comparisons);
        }

        /// <summary>
        /// The attribute argument may be a QuadriAttributeComparison, which is reused, or a
        /// QuadriAttributeType, which gets a new comparison.
        /// </summary>
        internal static QuadriStructAttributeComparison CreateStructComparison(object structAttribute, object attribute)
        {
            QuadriStructAttributeComparison comparison = new QuadriStructAttributeComparison(((QuadriAttributeType)structAttribute).Id);
            QuadriAttributeComparison attrComparison = ComparisonHelper.CreateAttributetComparison(attribute);
            comparison.AddComparison(attrComparison);

            return comparison;
        }

        internal static QuadriStructAttributeComparison CreateStructComparison(object structAttribute)
        {
            return new QuadriStructAttributeComparison(((QuadriAttributeType)structAttribute).Id);
        }

        internal static QuadriStructAttributeComparison CreateStructComparison(object structAttribute, QuadriAttributeComparison attributeComparison)
        {
            QuadriStructAttributeComparison comparison = new QuadriStructAttributeComparison(((QuadriAttributeType)structAttribute).Id);
            comparison.AddComparison(attributeComparison);
            return comparison;
        }

        /// <summary>
        /// Matches on the exact runtime type, so only a plain QuadriAttributeComparison is reused
        /// as is. Anything else is cast to QuadriAttributeType and wrapped in a new comparison. A
        /// null argument throws at GetType.
        /// </summary>
        internal static QuadriAttributeComparison CreateAttributetComparison(object attribute)
        {
            return attribute.GetType() == typeof(QuadriAttributeComparison) ? attribute as QuadriAttributeComparison : new QuadriAttributeComparison((QuadriAttributeType)attribute);
        }

        /// <summary>
        /// Resets the comparison to its type's default value and, if that changed it, stores the
        /// outermost composite again at its place in the filter.
        /// </summary>
        public static void SetDefaultValueUpdateFilter(QuadriFeatureFilter filter, List<QuadriCompositeComparisonBase> parentComparisons, QuadriAttributeComparison attributeComparison, QuadriModel model)
        {
            // With no parent composites, nothing changes, not even the comparison's value.
            if (!parentComparisons.Any())
                return;

            int compositeComparisonPos = parentComparisons.Count - 1;
            // IndexOf gives -1 when the outermost composite is not yet in the filter.
            int filterOffset = filter.IndexOf(parentComparisons[compositeComparisonPos]);

            // The old value is read before SetDefaultValue overwrites it, so the two can be
            // compared afterwards.
            object oldValue = attributeComparison.Value;
            ComparisonTextHelper.SetDefaultValue(attributeComparison, model);

            // The filter is rewritten only when the value changed and the outermost composite was
            // found. Otherwise the filter is left alone.
            if (oldValue != attributeComparison.Value && -1 != filterOffset)
            {
                filter.setCompositeComparison(filterOffset, parentComparisons[compositeComparisonPos]);
            }
        }

        /// <summary>
        /// Sets a value on the attribute comparison, puts it into the innermost composite, and then
        /// updates or adds the outermost composite in the filter.
        /// </summary>
        internal static void SetValueAndUpdateFilterAndParentComparisons(QuadriFeatureFilter filter, List<QuadriCompositeComparisonBase> parentComparisons, ref QuadriAttributeComparison attributeComparison, object value)
        {
            if (parentComparisons.Count == 0)
                return;

            int compositeComparisonPos = parentComparisons.Count - 1;
            int filterOffset = filter.IndexOf(parentComparisons[compositeComparisonPos]);

            // A comparison already held by the innermost composite is removed before its value
            // changes and then added back. A new one is just given the value and added.
            if (parentComparisons[0].GetComparisons().Contains(attributeComparison))
            {
                parentComparisons[0].RemoveComparison(attributeComparison);
                attributeComparison.Value = value;
                parentComparisons[0].AddComparison(attributeComparison);
            }
            else
            {
                attributeComparison.Value = value;
                parentComparisons[0].AddComparison(attributeComparison);
            }

            // If the outermost composite is already in the filter, it is replaced at the offset
            // found before the change.
            if (-1 != filterOffset)
            {
                filter.setCompositeComparison(filterOffset, parentComparisons[compositeComparisonPos]);
            }
            else
            {
                // Otherwise it is added by its concrete kind. A composite that is neither a list
                // nor a struct comparison is not put into the filter.
                if (parentComparisons[compositeComparisonPos] is QuadriListAttributeComparison listAttributeComparison)
                    filter.setListAttributeComparison(listAttributeComparison);
                if (parentComparisons[compositeComparisonPos] is QuadriStructAttributeComparison structAttributeComparison)
                    filter.setStructAttributeComparison(structAttributeComparison);
            }
        }
    }
}
