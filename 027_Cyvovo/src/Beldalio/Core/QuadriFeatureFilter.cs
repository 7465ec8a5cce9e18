/*
 * Part of the feature filter. Copy deep-copies another filter into this one: first its logical
 * entries, each copied recursively, then its subqueries, then its plain comparisons. Each new
 * element is made through Create, and nothing in Copy clears this filter first. IndexOf finds
 * composite comparisons among the elements. toNVDBFilterElementType maps element types to nvdb
 * element types.
 */
using System;
using log4net;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  /// <summary>
  /// Summary description for QuadriFeatureFilter.
  /// </summary>
  public partial class QuadriFeatureFilter : QuadriBasePropertySet
  {
    #region Variable Declaration
    /// <summary>
    /// Logger
    /// </summary>
    static ILog m_Log = LogManager.GetLogger(typeof(QuadriFeatureFilter));

    private QuadriFeatureFilter m_parent;

    private IFeatureFilterOwner m_owner;

	  #endregion
    public void Copy(QuadriFeatureFilter other)
    {
      // A null source leaves this filter unchanged.
      if (null != other)
      {
        for (int i = 0; i < other.LogicalEntries.Count; i++)
        {
          QuadriFeatureFilter logicalEntry = other.LogicalEntries[i];
          // Each source logical entry becomes a new logical entity filled by a recursive Copy; its
          // logical operator is set after its contents are copied.
          QuadriFeatureFilter newEntry = (QuadriFeatureFilter)Create(FilterElementTypes.LogicalEntity);
          newEntry.Copy(logicalEntry);
          newEntry.QuadriLogicalOperator = logicalEntry.QuadriLogicalOperator;
        }

        for (int i = 0; i < other.SubQueries.Count; i++)
        {
            QuadriSubQuery subQuery = other.SubQueries[i];
            // A subquery keeps its feature type id and has its own filter copied recursively.
            QuadriSubQuery newSubQuery = (QuadriSubQuery)Create(FilterElementTypes.SubQuery);
            newSubQuery.SetFeatureTypeId(subQuery.GetFeatureTypeId());
            newSubQuery.GetFeatureFilter().Copy(subQuery.GetFeatureFilter());
        }

        for (int i = 0; i < other.GetElementCount(); i++)
        {
          // Only feature, shape-attribute and feature-version comparisons are taken here; logical
          // entries and subqueries were handled above, and this loop passes over other element
          // types.
          FilterElementTypes elementType = other.getFilterElementType(i);
          if (elementType == FilterElementTypes.FeatureComparison
              || elementType == FilterElementTypes.ShapeAttributeComparison
              || elementType == FilterElementTypes.FeatureVersionComparison)
          {
            // Create is given the source's comparison object at index i.
            this.Create( other.getFeatureComparison(i) );
          }
        }
      }
    }

    /// <summary>
    /// Searches only for list and struct attribute comparisons, matched by exact runtime type, so
    /// subclasses are not found. Any other comparison returns -1 without searching, and a null
    /// argument throws NullReferenceException at GetType.
    /// </summary>
    public int IndexOf(QuadriCompositeComparisonBase comparison)
    {

      if ( typeof(QuadriListAttributeComparison) == comparison.GetType())
        return Elements.IndexOf(comparison);

      if (typeof(QuadriStructAttributeComparison) == comparison.GetType())
        return Elements.IndexOf(comparison);


      // If we didn't find The Item we'll return a Negative Number
      return -1;
    }


    /// <summary>
    /// Feature and feature-version comparisons both become FEATURECOMPARISON, so the nvdb element
    /// type alone does not tell them apart. Any element type without a case throws
    /// InvalidOperationException.
    /// </summary>
    private nvdb.FilterElementType toNVDBFilterElementType(FilterElementTypes elementType)
    {
      switch (elementType)
      {
        case FilterElementTypes.LocationComparison:
          return nvdb.FilterElementType.LOCATIONCOMPARISON;

        case FilterElementTypes.FeatureComparison:
        case FilterElementTypes.FeatureVersionComparison:
          return nvdb.FilterElementType.FEATURECOMPARISON;

        case FilterElementTypes.LogicalEntity:
          return nvdb.FilterElementType.LOGICALENTITY;

        case FilterElementTypes.SubQuery:
          return nvdb.FilterElementType.SUBQUERY;

        case FilterElementTypes.LocationRule:
          return nvdb.FilterElementType.LOCATIONRULE;

        case FilterElementTypes.ShapeAttributeComparison:
          return nvdb.FilterElementType.SHAPEATTRIBUTECOMPARISON;

        case FilterElementTypes.LocationRequest:
          return nvdb.FilterElementType.LOCATIONREQUEST;

        case FilterElementTypes.RoadRefSet:
          return nvdb.FilterElementType.ROADREFSET;

        case FilterElementTypes.StructComparison:
          return nvdb.FilterElementType.STRUCTCOMPARISON;

        case FilterElementTypes.ListComparison:
          return nvdb.FilterElementType.LISTCOMPARISON;

        default:
          throw new InvalidOperationException("Unmatched FilterElementType");
      }
    }

  }
}
