/*
 * Compares one of the built-in feature and version attributes instead of a catalogue attribute
 * type, and converts those attributes to and from the nvdb enumeration. The constructor derives
 * the value type from the attribute and takes the first operator allowed for it, so a new
 * comparison starts with Equal. Only VERSION_NAME and VERSION_PHASE are reported as supported. The
 * attribute's enum name serves as its identifier string.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  public class QuadriFeatureVersionComparison : QuadriFeatureComparisonBase
  {
    public QuadriFeatureVersionComparison(QuadriBasisFeatureAttribute featureVersionAttribute)
    {
      BasisFeatureAttribute = featureVersionAttribute;
      // An attribute without a case yields VALUE_NULL_T, and the next call then throws
      // ArgumentException.
      QuadriValueType = GetValueTypeForFeatureVersionAttribute(featureVersionAttribute);
      List<QuadriFeatureComparisonOperators> validOperators = GetValidOperatorsForValueType(QuadriValueType);
      // Value keeps the null set by the base constructor. For example, VERSION_PHASE maps to
      // VALUE_ENUM_T, whose list is Equal, NotEqual, IsNull, IsNotNull, so Operator becomes Equal.
      Operator = validOperators[0];      
    }

    private QuadriBasisFeatureAttribute m_basisAttribute;

    /// <summary>AttributeTypeId</summary>
    public QuadriBasisFeatureAttribute BasisFeatureAttribute
    {
      get { return m_basisAttribute; }
      set { m_basisAttribute = value; }
    }

    /// <summary>
    /// An unmatched nvdb attribute returns the enum's zero value,
    /// default(QuadriBasisFeatureAttribute), instead of throwing.
    /// </summary>
    public QuadriBasisFeatureAttribute toQuadriBasisFeatureAttribute(nvdb.BasisFeatureAttribute bfa)
    {
      switch (bfa)
      {
        case nvdb.BasisFeatureAttribute.FEATURE_ID:
          return QuadriBasisFeatureAttribute.FEATURE_ID;

        case nvdb.BasisFeatureAttribute.VERSION_ID:
          return QuadriBasisFeatureAttribute.VERSION_ID;

        case nvdb.BasisFeatureAttribute.VERSION_NAME:
          return QuadriBasisFeatureAttribute.VERSION_NAME;

        case nvdb.BasisFeatureAttribute.VERSION_PHASE:
          return QuadriBasisFeatureAttribute.VERSION_PHASE;

        case nvdb.BasisFeatureAttribute.VERSION_ALTERNATIVE:
          return QuadriBasisFeatureAttribute.VERSION_ALTERNATIVE;

        default:
          return default(QuadriBasisFeatureAttribute);
      }
    }

    /// <summary>
    /// Does the same five-way mapping in the other direction, with the same zero-value fallback;
    /// neither mapping reads instance state.
    /// </summary>
    public nvdb.BasisFeatureAttribute toNvdbBasisFeatureAttribute(QuadriBasisFeatureAttribute value)
    {
      switch (value)
      {
        case QuadriBasisFeatureAttribute.FEATURE_ID:
          return nvdb.BasisFeatureAttribute.FEATURE_ID;

        case QuadriBasisFeatureAttribute.VERSION_ID:
          return nvdb.BasisFeatureAttribute.VERSION_ID;

        case QuadriBasisFeatureAttribute.VERSION_NAME:
          return nvdb.BasisFeatureAttribute.VERSION_NAME;

        case QuadriBasisFeatureAttribute.VERSION_PHASE:
          return nvdb.BasisFeatureAttribute.VERSION_PHASE;

        case QuadriBasisFeatureAttribute.VERSION_ALTERNATIVE:
          return nvdb.BasisFeatureAttribute.VERSION_ALTERNATIVE;

        default:
          return default(nvdb.BasisFeatureAttribute);
      }
    }

    public override FilterElementTypes FilterElementType
    {
      get { return FilterElementTypes.FeatureVersionComparison; }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsSupportedAttributeType(QuadriBasisFeatureAttribute attributeType)
    {
      // FEATURE_ID, VERSION_ID and VERSION_ALTERNATIVE return false here, although
      // GetValueTypeForFeatureVersionAttribute gives them value types.
      switch (attributeType)
      {
        case QuadriBasisFeatureAttribute.VERSION_NAME:
        case QuadriBasisFeatureAttribute.VERSION_PHASE:
          return true;

        default:
          return false;
      }
    }

    public override string GetAttributeTypeIdAsString()
    {
      // Uses the enum member name, for example VERSION_NAME, as the identifier, whereas
      // attribute-type comparisons use a numeric id.
      return BasisFeatureAttribute.ToString();
    }

    /// <summary>
    /// The two ids compare as integers, name and alternative as strings, and phase as an enum; the
    /// type chosen here decides which operators the constructor may pick.
    /// </summary>
    internal QuadriValueTypes GetValueTypeForFeatureVersionAttribute(QuadriBasisFeatureAttribute featureVersionAttribute)
    {
      switch (featureVersionAttribute)
      {
        case QuadriBasisFeatureAttribute.FEATURE_ID:
          return QuadriValueTypes.VALUE_INT_T;

        case QuadriBasisFeatureAttribute.VERSION_ID:
          return QuadriValueTypes.VALUE_INT_T;

        case QuadriBasisFeatureAttribute.VERSION_NAME:
          return QuadriValueTypes.VALUE_STRING_T;

        case QuadriBasisFeatureAttribute.VERSION_PHASE:
          return QuadriValueTypes.VALUE_ENUM_T;

        case QuadriBasisFeatureAttribute.VERSION_ALTERNATIVE:
          return QuadriValueTypes.VALUE_STRING_T;

        default:
          return QuadriValueTypes.VALUE_NULL_T;
      }
    }
  }
}
