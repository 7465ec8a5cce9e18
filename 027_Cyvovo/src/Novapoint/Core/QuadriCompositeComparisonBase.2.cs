using System.Linq;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
  /// <summary>
  /// The rest of QuadriCompositeComparisonBase: made from the engine's comparison of a composite attribute.
  /// </summary>
  public abstract partial class QuadriCompositeComparisonBase
  {
    protected unsafe QuadriCompositeComparisonBase(CompositeComparisonBase* nativeComparison)
    {
      CompositeComparisonData data = NativeStore.Get<CompositeComparisonData>(nativeComparison);
      this.AttributeTypeId = data.AttributeTypeId;
      m_comparisons = data.Comparisons.Cast<QuadriComparisonBase>().ToList();
    }
  }
}
