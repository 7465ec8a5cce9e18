using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  /// <summary>
  /// A comparison of one shape attribute of a feature (medium, digitization scale, quality, feature
  /// category, ...). Its value is the shape attribute's value as an integer.
  /// </summary>
  public class QuadriShapeAttributeComparison : QuadriFeatureComparisonBase
  {
    /// <summary>
    /// A new comparison of <paramref name="shapeAttributeType"/>: equality on a shape attribute value.
    /// </summary>
    public QuadriShapeAttributeComparison(QuadriShapeAttributeType shapeAttributeType)
    {
      ShapeAttributeType = shapeAttributeType;
      QuadriValueType = QuadriValueTypes.QuadriValueTypeSymbologyPrimitives;
      Operator = QuadriFeatureComparisonOperators.Equal;
    }

    /// <summary>The compared shape attribute.</summary>
    public QuadriShapeAttributeType ShapeAttributeType { get; set; }

    public override FilterElementTypes FilterElementType
    {
      get { return FilterElementTypes.ShapeAttributeComparison; }
    }

    public override string GetAttributeTypeIdAsString()
    {
      return ShapeAttributeType.ToString();
    }

    /// <summary>
    /// True for a shape attribute that holds a single value a comparison can test: every shape
    /// attribute this model names.
    /// </summary>
    public static bool IsSupportedAttributeType(QuadriShapeAttributeType shapeAttributeType)
    {
      return System.Enum.IsDefined(typeof(QuadriShapeAttributeType), shapeAttributeType);
    }

    /// <summary>
    /// True for a shape attribute made of parts (a struct). The shape attributes of this model are
    /// named part by part (the quality's accuracy, method, tolerance and visibility each stand
    /// alone), so none is.
    /// </summary>
    public static bool IsStructAttributeType(QuadriShapeAttributeType shapeAttributeType)
    {
      return GetShapeAttributeStructMembers(shapeAttributeType).Any();
    }

    /// <summary>
    /// The parts of a struct shape attribute: none, as no shape attribute of this model is a struct.
    /// </summary>
    public static IEnumerable<QuadriShapeAttributeType> GetShapeAttributeStructMembers(QuadriShapeAttributeType shapeAttributeType)
    {
      yield break;
    }
  }
}
