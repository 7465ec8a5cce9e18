/*
 * Represents a filter comparison on one catalogue attribute type, which it identifies by a numeric
 * id, and decides which attribute types can be compared at all. The attribute-type constructor
 * maps the attribute's value type through the base class's toValueType. It then takes the first
 * operator that GetValidOperatorsForValueType allows, so a new comparison starts as Equal with no
 * value. The parameterless constructor sets the id to -1 and keeps the base defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  public class QuadriFeatureComparison : QuadriFeatureComparisonBase
  {
    private int m_attributeTypeId;

    public QuadriFeatureComparison(QuadriAttributeType attType)
    {
      AttributeTypeId = attType.Id;
      // An attribute value type outside the mapped list becomes VALUE_NULL_T, and the next call
      // then throws ArgumentException, so only types accepted by IsSupportedAttributeType can be
      // used here.
      QuadriValueType = toValueType(attType.ValueType);
      List<QuadriFeatureComparisonOperators> validOperators = GetValidOperatorsForValueType(QuadriValueType);
      // Every list from GetValidOperatorsForValueType starts with Equal, so this sets Operator to
      // Equal.
      Operator = validOperators[0];
      Value = null;      
    }

    public QuadriFeatureComparison()
    {
      // -1 marks that no attribute type is set; the base constructor has already run and left the
      // operator Undefined, the value type VALUE_NULL_T and Value null.
      AttributeTypeId = -1;
    }

    /// <summary>AttributeTypeId</summary>
    public int AttributeTypeId
    {
      get { return m_attributeTypeId; }
      set { m_attributeTypeId = value; }
    }

    /// <summary>
    /// Gets the filter element type of this comparison
    /// </summary>
    public override FilterElementTypes FilterElementType
    {
      get { return FilterElementTypes.FeatureComparison; }
    }

    public override string GetAttributeTypeIdAsString()
    {
      return AttributeTypeId.ToString();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsSupportedAttributeType(QuadriAttributeType attributeType)
    {
      // A null attribute type, or one whose name starts with a hyphen, is rejected before its
      // value type is looked at.
      if (null == attributeType)
      {
        return false;
      }
      else if (attributeType.Name.StartsWith("-"))
      {
        return false;
      }

      // Accepts exactly the value types that toValueType maps to a non-null comparison type, each
      // in both of its spellings; every other type returns false.
      switch (attributeType.ValueType)
      {
        case QuadriAttributeValueType.vInt:
        case QuadriAttributeValueType.INTEGER:
        case QuadriAttributeValueType.vFloat:
        case QuadriAttributeValueType.DOUBLE:
        case QuadriAttributeValueType.vBool:
        case QuadriAttributeValueType.BOOLEAN:
        case QuadriAttributeValueType.vDate:
        case QuadriAttributeValueType.DATE:
        case QuadriAttributeValueType.vTime:
        case QuadriAttributeValueType.TIME:
        case QuadriAttributeValueType.vChar:
        case QuadriAttributeValueType.CHAR:
        case QuadriAttributeValueType.vString:
        case QuadriAttributeValueType.STRING:
        case QuadriAttributeValueType.vWString:
        case QuadriAttributeValueType.WIDE_STRING:
        case QuadriAttributeValueType.vCode:
        case QuadriAttributeValueType.ENUM:
        case QuadriAttributeValueType.vShortDate:
        case QuadriAttributeValueType.SHORTDATE:
        case QuadriAttributeValueType.vDateTime:
        case QuadriAttributeValueType.DATETIME:
          return true;

        default:
          return false;
      }
    }
  }
}
