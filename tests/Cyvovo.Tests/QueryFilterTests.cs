/*
 * Exercises a feature type's filter in a query directly, with no editor shown. One test places,
 * replaces and removes a list attribute comparison by index. The other checks that setting a
 * feature comparison at a subquery's index becomes that subquery's link comparison instead of
 * taking its place.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The filter of a feature type in a query, as the filter editor changes it: a list attribute comparison put into
    /// it is found at its place, replaced there, and removed again.
    /// </summary>
    public class QueryFilterTests
    {
        [Fact]
        public void AListAttributeComparisonIsFoundReplacedAndRemovedInAFilter()
        {
            QuadriFeatureQuery query = new QuadriFeatureQuery();
            QuadriFeatureFilter filter = query.SelectedFeatureTypes.Add(2).FeatureFilter;
            // The feature comparison created first holds index 0, so the list comparison set next
            // is expected at index 1.
            filter.Create(FilterElementTypes.FeatureComparison);
            QuadriListAttributeComparison list = new QuadriListAttributeComparison(201);
            filter.setListAttributeComparison(list);
            Assert.Equal(1, filter.IndexOf((QuadriCompositeComparisonBase)list));
            Assert.Equal(1, filter.GetElementCount(FilterElementTypes.ListComparison));

            QuadriListAttributeComparison other = new QuadriListAttributeComparison(202);
            // Replacing at index 1 swaps the comparison in place. The old one is then not found
            // (-1), and the new one is read back at that index.
            filter.setCompositeComparison(1, other);
            Assert.Same(other, filter.getListAttributeComparison(1));
            Assert.Equal(-1, filter.IndexOf((QuadriCompositeComparisonBase)list));

            // Once it is removed, only the first comparison is left: Count is 1 and no list
            // comparison remains.
            filter.RemoveCompositeComparison(other);
            Assert.Equal(1, filter.Count);
            Assert.Equal(0, filter.GetElementCount(FilterElementTypes.ListComparison));
        }

        [Fact]
        public void ASubQuerysPlaceInAFilterTakesTheComparisonThatLeadsToItsFeatures()
        {
            QuadriFeatureFilter filter = new QuadriFeatureQuery().SelectedFeatureTypes.Add(2).FeatureFilter;
            QuadriFeatureComparisonBase lanes = (QuadriFeatureComparisonBase)filter.Create(FilterElementTypes.FeatureComparison);
            var subQuery = (QuadriSubQuery)filter.Create(FilterElementTypes.SubQuery);
            Assert.Equal(1, filter.IndexOf(subQuery));

            var contains = new QuadriFeatureComparison { AttributeTypeId = 301, Operator = QuadriFeatureComparisonOperators.CONTAINS };
            // The index passed is the subquery's own, yet the comparison is expected to become the
            // subquery's link comparison. The comparison at index 0 and the element count of 1
            // stay unchanged.
            filter.setFeatureComparison(filter.IndexOf(subQuery), contains);
            Assert.Same(contains, subQuery.LinkComparison);
            Assert.Same(lanes, filter.getFeatureComparison(0));
            Assert.Equal(1, filter.GetElementCount());
        }
    }
}
