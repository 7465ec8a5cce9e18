using System;
using System.Collections.Generic;
using System.Resources;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Extension helpers that place a feature type's query conditions into logical filter entries
    /// and turn operator values into display text.
    /// </summary>
    static class FeatureTypeFilterHelper
    {
        /// <summary>
        /// Gets the filter root entity for the given feature type.
        /// 
        /// Ensures that the filter has an and-operator between the query conditions.
        /// For now there always will be an operator, as Novapoint does not support no operator 
        /// </summary>
        /// <param name="setup">The owning model query setup.</param>
        /// <param name="featureType">The feature type to find.</param>
        /// <returns>The logical filter for the given feature type.</returns>
        public static QuadriFeatureFilter CreateOrGetLogicalFilterRoot(this ModelQuerySetup setup, QuadriFeatureTypeItem featureType)
        {
            var query = setup.Selection?.FeatureQuery;
            if (query == null)
            {
                return null;
            }
            // The feature type is marked as filtered before the add check, so the mode is set
            // whether or not the type was selected already.
            query.SelectedFeatureTypes.SetSelectionMode(featureType.FeatureTypeId, FeatureTypeSelectionMode.Filtered);

            if (!query.SelectedFeatureTypes.Contains(featureType.FeatureTypeId))
            {
                query.SelectedFeatureTypes.Add(featureType.FeatureTypeId);
            }
            var filter = query.SelectedFeatureTypes[featureType.FeatureTypeId].FeatureFilter;
            if (filter == null)
            {
                return null;
            }
            QuadriFeatureFilter PreparedFeatureFilter = null;
			// Only the first logical entry serves as the root; any further entries are left
			// untouched here.
			if (filter.GetElementCount(FilterElementTypes.LogicalEntry) == 0)
			{
                // Create a logical entity that represents a bracket around the query conditions
				PreparedFeatureFilter = filter.Create(FilterElementTypes.LogicalEntry) as QuadriFeatureFilter;
			}
			else
			{
				PreparedFeatureFilter = filter.LogicalEntries[0];
			}
            if (PreparedFeatureFilter != null)
            {
                // The root operator is reset to And on every call, including when an existing
                // entry is returned.
                PreparedFeatureFilter.QuadriLogicalOperator = QuadriLogicalOperators.And;
            }
            return PreparedFeatureFilter;
        }

        /// <summary>
        /// Structures the comparisons into the logical filter entities to which they belong.
        /// </summary>
        /// <param name="featureFilter">The filter root to go through.</param>
        /// <param name="rowsToAdd">
        /// The rows to add will be determined while going through the filters.
        /// Note that one entity can be in this list multiple times.
        /// </param>
        public static void StructureComparisonsIntoLogicalEntities(QuadriFeatureFilter featureFilter, Dictionary<string, QuadriFeatureFilter> rowsToAdd)
        {
            // Counts the comparisons taken from direct logical entries, so the second and later
            // ones get a "_1", "_2" suffix and stay distinct keys.
            int subCount = 0;
			foreach (QuadriFeatureFilter entityFilter in featureFilter.LogicalEntries)
			{
				if (entityFilter.GetElementCount() != 0)
				{
					foreach (QuadriSubQuery subquery in entityFilter.SubQueries)
					{
						// Only the first comparison of each subquery becomes a row; the key joins
						// the subquery's feature type id and attribute id.
						var comp = subquery.GetFeatureFilter().getFeatureComparison(0);
						if (comp != null)
						{

							string name = $"{subquery.GetFeatureTypeId()}{comp.GetAttributeTypeIdAsString()}";
							// Dictionary.Add throws if two subqueries produce the same feature
							// type and attribute key.
							rowsToAdd.Add(name, entityFilter);
						}
					}
					var comparison = entityFilter.getFeatureComparison(0);
					if (comparison != null)
					{
						// Example: attribute "12" gives "12" for the first wrapped comparison and
						// "12_1" for the second.
						string name = subCount == 0 ? comparison.GetAttributeTypeIdAsString() : $"{comparison.GetAttributeTypeIdAsString()}_{subCount}";
						rowsToAdd.Add(name, entityFilter);
						subCount++;
					}
				}
			}
            // Now check whether there are comparisons that are not wrapped in a logical entity yet.
            // Move these to a newly generated logical entity
            var notWrapped = new List<QuadriFeatureComparisonBase>();
			// Loose comparisons are gathered first and moved afterwards, so removing them does not
			// shift the indices of this loop.
			for (int i = 0; i < featureFilter.GetElementCount(); i++)
			{
				if (featureFilter.getFilterElementType(i) == FilterElementTypes.FeatureComparison)
				{
					var fc = featureFilter.getFeatureComparison(i);
					notWrapped.Add(fc);
				}
			}
			foreach (var fctw in notWrapped)
			{
				var name = fctw.GetAttributeTypeIdAsString();
				// Loose comparisons on the same attribute share one new logical entry; one whose
				// name already has a row joins that row's entry.
				if (!rowsToAdd.ContainsKey(name))
				{
					QuadriFeatureFilter PreparedEntry = featureFilter.Create(FilterElementTypes.LogicalEntry) as QuadriFeatureFilter;
					rowsToAdd.Add(name, PreparedEntry);
				}
				// Removed from the root before it is re-created inside its logical entry, so it
				// does not stay in both places.
				featureFilter.RemoveFeatureComparison(fctw);
				rowsToAdd[name].Create(fctw);
			}
        }

        /// <summary>
        /// Helper method for getting localized logical operators
        /// </summary>
        /// <param name="op">The operator to localize.</param>
        /// <returns>The localized string</returns>
        public static string ToLocalizedString(this QuadriLogicalOperators op)
        {
            ResourceManager resourceManager = Properties.Resources.ResourceManager;
            // Resource keys follow the pattern "operator_" plus the enum name, e.g.
            // "operator_And"; a missing key yields null.
            string name = $"operator_{op.ToString()}";
            return resourceManager.GetString(name);
        }

    }
}
