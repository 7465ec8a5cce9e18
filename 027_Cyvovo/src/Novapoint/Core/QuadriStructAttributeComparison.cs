/*
 * Composite comparison of kind StructattributeComparison; like the list variant, it adds no state
 * and only picks a base constructor and reports its type.
 */
using nvdb;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
  public class QuadriStructAttributeComparison : QuadriCompositeComparisonBase
  {
    /// <summary>
    /// Wraps a native struct comparison by passing it to the base as its composite base type.
    /// </summary>
    public unsafe QuadriStructAttributeComparison(StructAttributeComparison* nativeComparison) : base((CompositeComparisonBase*)nativeComparison) { }

    public QuadriStructAttributeComparison(int attributeTypeId, List<QuadriComparisonBase> comparisons) : base(attributeTypeId, comparisons) { }

    public QuadriStructAttributeComparison(int attributeTypeId) : base(attributeTypeId, new List<QuadriComparisonBase>()) { }

    public override QuadriComparisonType GetQuadriComparisonType()
    {
      return QuadriComparisonType.StructattributeComparison;
    }
  }

}
