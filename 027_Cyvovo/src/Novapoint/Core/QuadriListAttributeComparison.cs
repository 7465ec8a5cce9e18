/*
 * Composite comparison of kind ListattributeComparison; it adds no state and only picks a base
 * constructor and reports its type.
 */
using nvdb;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
  public class QuadriListAttributeComparison : QuadriCompositeComparisonBase
  {
    /// <summary>
    /// Wraps a native list comparison by passing it to the base as its composite base type.
    /// </summary>
    public unsafe QuadriListAttributeComparison(ListAttributeComparison* nativeComparison) : base((CompositeComparisonBase*)nativeComparison) { }

    public QuadriListAttributeComparison(int attributeTypeId, List<QuadriComparisonBase> comparisons) : base(attributeTypeId, comparisons) { }

    public QuadriListAttributeComparison(int attributeTypeId) : base(attributeTypeId, new List<QuadriComparisonBase>()) { }

    public override QuadriComparisonType GetQuadriComparisonType()
    {
      return QuadriComparisonType.ListattributeComparison;
    }
  }

}
