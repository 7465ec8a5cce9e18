/*
 * Holds the state shared by feature comparisons: the operator, the value type, the value looked
 * for and the FilterChildren flag. It also holds the static mappings between that state and the
 * nvdb library's comparison types. Subclasses supply their element type and the attribute
 * identifier, and may override toNvdbComparison, which does nothing here. A subclass built from an
 * attribute goes through toValueType, then GetValidOperatorsForValueType, and uses the first entry
 * as its starting operator. The two operator mappings convert in opposite directions, and both
 * turn anything unmatched into an undefined or invalid operator instead of throwing.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  public abstract class QuadriFeatureComparisonBase
  {
    /// <summary>
    /// This enum defines the parts of a FeatureComparison
    /// </summary>
    public enum ComparisonPart : int
    {
      /// <summary>AttributeType</summary>
      AttributeType,
      /// <summary>Operator (=== or <gt; etc.)</summary>
      Operator,
      /// <summary>Value</summary>
      Value,
      /// <summary>Version type</summary>
      FeatureVersionType,

      // Files of other versions name some values by other names: those stand for the same value.
      Name = AttributeType,
      /// <summary>
      /// Because these aliases share their numbers with AttributeType and Value, a switch cannot
      /// list an alias and its original as separate cases.
      /// </summary>
      VALUE = Value
    };

    /// <summary>
    /// The value that we are looking for
    /// </summary>
    protected Object m_value;

    /// <summary>
    /// Set to true by the base constructor; the code here only reads and writes it through
    /// FilterChildren.
    /// </summary>
    protected bool m_filterChildren;

    /// <summary>
    /// Chooses which operator list GetValidOperatorsForValueType returns; VALUE_NULL_T means no
    /// type has been set, and that list call throws for it.
    /// </summary>
    protected QuadriValueTypes m_valueType;

    protected QuadriFeatureComparisonOperators m_operator;

    protected string m_tempValueString;

    /// <summary>
    /// Gives every comparison an Undefined operator, the VALUE_NULL_T value type, no value and
    /// FilterChildren true; derived constructors then overwrite what they know.
    /// </summary>
    public QuadriFeatureComparisonBase()
    {
      Operator = QuadriFeatureComparisonOperators.Undefined;
      QuadriValueType = QuadriValueTypes.VALUE_NULL_T;
      Value = null;
      FilterChildren = true;
    }

    /// <summary>
    /// Gets the value of FeatureFilterType of this object
    /// </summary>
    public abstract FilterElementTypes FilterElementType { get; }

    /// <summary>
    /// Gets the compared attribute type as string
    /// </summary>
    public abstract string GetAttributeTypeIdAsString();

    /// <summary>
    /// Holds the compared value as an untyped object; nothing here checks it against
    /// QuadriValueType.
    /// </summary>
    public Object Value
    {
      get { return m_value; }
      set { m_value = value; }
    }

    /// <summary>
    /// Gets/Sets the Operator of this FeatureComparison that should be used when determining the truth of this FeatureComparison.
    /// </summary>
    public QuadriFeatureComparisonOperators Operator
    {
      get { return m_operator; }
      set { m_operator = value; }
    }

    public QuadriValueTypes QuadriValueType 
    { 
      get 
      {
        return m_valueType;
      }
      set
      {
        m_valueType = value;
      }
    }

    public bool FilterChildren
    {
      get { return m_filterChildren; }
      set { m_filterChildren = value; }
    }

    /// <summary>
    /// Does nothing in the base class, so a subclass that does not override it leaves the given
    /// nvdb comparison untouched.
    /// </summary>
    public virtual unsafe void toNvdbComparison(nvdb.FeatureComparison* comparison) { }

    /// <summary>
    /// Maps the ten named nvdb operators one to one; any other value, including the invalid
    /// operator, becomes Undefined, so callers check for Undefined rather than catch an exception.
    /// </summary>
    public static QuadriFeatureComparisonOperators toQuadriComparisonOperator(nvdb.BinaryOperator nvdbOperator)
    {
      switch (nvdbOperator)
      {
        case nvdb.BinaryOperator.NOTEQUAL:        
          return QuadriFeatureComparisonOperators.NotEqual;

        case nvdb.BinaryOperator.EQUAL:
          return QuadriFeatureComparisonOperators.Equal;

        case nvdb.BinaryOperator.LESS:
          return QuadriFeatureComparisonOperators.Less;

        case nvdb.BinaryOperator.GREATER:
          return QuadriFeatureComparisonOperators.Greater;

        case nvdb.BinaryOperator.LESSOREQUAL:
          return QuadriFeatureComparisonOperators.LessOrEqual;

        case nvdb.BinaryOperator.GREATEROREQUAL:
          return QuadriFeatureComparisonOperators.GreaterOrEqual;

        case nvdb.BinaryOperator.LIKE:
          return QuadriFeatureComparisonOperators.Like;

        case nvdb.BinaryOperator.ISNULL:
          return QuadriFeatureComparisonOperators.IsNull;

        case nvdb.BinaryOperator.ISNOTNULL:
          return QuadriFeatureComparisonOperators.IsNotNull;

        case nvdb.BinaryOperator.LIKE_CASE_INSENSITIVE:
          return QuadriFeatureComparisonOperators.LikeCaseInsensitive;

        default:
          return QuadriFeatureComparisonOperators.Undefined;
      }
    }

    /// <summary>
    /// Inverse of toQuadriComparisonOperator. Undefined or any unlisted operator yields
    /// INVALIDBINARYOPERATOR, so a round trip keeps each of the ten named operators unchanged.
    /// </summary>
    public static nvdb.BinaryOperator toNvdbComparisonOperator(QuadriFeatureComparisonOperators op)
    {
      switch (op)
      {
        case QuadriFeatureComparisonOperators.NotEqual:
          return nvdb.BinaryOperator.NOTEQUAL;

        case QuadriFeatureComparisonOperators.Equal:
          return nvdb.BinaryOperator.EQUAL;

        case QuadriFeatureComparisonOperators.Less:
          return nvdb.BinaryOperator.LESS;

        case QuadriFeatureComparisonOperators.Greater:
          return nvdb.BinaryOperator.GREATER;

        case QuadriFeatureComparisonOperators.LessOrEqual:
          return nvdb.BinaryOperator.LESSOREQUAL;

        case QuadriFeatureComparisonOperators.GreaterOrEqual:
          return nvdb.BinaryOperator.GREATEROREQUAL;

        case QuadriFeatureComparisonOperators.Like:
          return nvdb.BinaryOperator.LIKE;

        case QuadriFeatureComparisonOperators.IsNull:
          return nvdb.BinaryOperator.ISNULL;

        case QuadriFeatureComparisonOperators.IsNotNull:
          return nvdb.BinaryOperator.ISNOTNULL;

        case QuadriFeatureComparisonOperators.LikeCaseInsensitive:
          return nvdb.BinaryOperator.LIKE_CASE_INSENSITIVE;

        default:
          return nvdb.BinaryOperator.INVALIDBINARYOPERATOR;
      }
    }

    /// <summary>
    /// Builds a new list on each call, so a caller can change it freely. The order is fixed and
    /// Equal always comes first, which the derived constructors rely on when they take element 0.
    /// </summary>
    public static List<QuadriFeatureComparisonOperators> GetValidOperatorsForValueType(QuadriValueTypes valueType)
    {
      List<QuadriFeatureComparisonOperators> validOperators = new List<QuadriFeatureComparisonOperators>();

      switch (valueType)
      {
        // Numeric and date/time types get equality and ordering: six operators, plus the two null
        // tests, gives eight in total.
        case QuadriValueTypes.VALUE_INT_T:
        case QuadriValueTypes.VALUE_DOUBLE_T:
        case QuadriValueTypes.VALUE_SHORTDATE_T:
        case QuadriValueTypes.VALUE_DATE_T:
        case QuadriValueTypes.VALUE_TIME_T:
        case QuadriValueTypes.VALUE_DATETIME_T:
          validOperators.Add(QuadriFeatureComparisonOperators.Equal);
          validOperators.Add(QuadriFeatureComparisonOperators.NotEqual);
          validOperators.Add(QuadriFeatureComparisonOperators.Greater);
          validOperators.Add(QuadriFeatureComparisonOperators.GreaterOrEqual);
          validOperators.Add(QuadriFeatureComparisonOperators.Less);
          validOperators.Add(QuadriFeatureComparisonOperators.LessOrEqual);
          break;

        // Character and string types also allow pattern matching: Like and LikeCaseInsensitive
        // come after the six ordering operators, ten in total with the null tests.
        case QuadriValueTypes.VALUE_CHAR_T:
        case QuadriValueTypes.VALUE_STRING_T:
        case QuadriValueTypes.VALUE_WSTRING_T:
          validOperators.Add(QuadriFeatureComparisonOperators.Equal);
          validOperators.Add(QuadriFeatureComparisonOperators.NotEqual);
          validOperators.Add(QuadriFeatureComparisonOperators.Greater);
          validOperators.Add(QuadriFeatureComparisonOperators.GreaterOrEqual);
          validOperators.Add(QuadriFeatureComparisonOperators.Less);
          validOperators.Add(QuadriFeatureComparisonOperators.LessOrEqual);
          validOperators.Add(QuadriFeatureComparisonOperators.Like);
          validOperators.Add(QuadriFeatureComparisonOperators.LikeCaseInsensitive);
          break;

        // Booleans have no ordering, so only Equal and NotEqual apply, four in total with the null
        // tests.
        case QuadriValueTypes.VALUE_BOOL_T:
          validOperators.Add(QuadriFeatureComparisonOperators.Equal);
          validOperators.Add(QuadriFeatureComparisonOperators.NotEqual);
          break;

        // Enum, reference and object-id values are only tested for equality, giving the same four
        // operators as booleans.
        case QuadriValueTypes.VALUE_ENUM_T:
        case QuadriValueTypes.VALUE_REF_T:
        case QuadriValueTypes.VALUE_OID_T:
          validOperators.Add(QuadriFeatureComparisonOperators.Equal);
          validOperators.Add(QuadriFeatureComparisonOperators.NotEqual);
          break;

        // VALUE_NULL_T and any other unlisted type throw here, so a comparison whose attribute
        // type did not map cannot pick an operator.
        default:
          throw new ArgumentException(String.Format("Unknown QuadriValueType, {0}", valueType));
      }

      // Every accepted type, in any group, ends with the two null tests.
      validOperators.Add(QuadriFeatureComparisonOperators.IsNull);
      validOperators.Add(QuadriFeatureComparisonOperators.IsNotNull);
      return validOperators;
    }

    /// <summary>
    /// Folds the two spellings of each attribute value type into one comparison type, for example
    /// vInt and INTEGER into VALUE_INT_T. Anything else returns VALUE_NULL_T. This method never
    /// produces VALUE_REF_T or VALUE_OID_T.
    /// </summary>
    public static QuadriValueTypes toValueType(QuadriAttributeValueType attValueType)
    {
      switch (attValueType)
      {
        case QuadriAttributeValueType.vInt:
        case QuadriAttributeValueType.INTEGER:
          return QuadriValueTypes.VALUE_INT_T;

        case QuadriAttributeValueType.vFloat:
        case QuadriAttributeValueType.DOUBLE:
          return QuadriValueTypes.VALUE_DOUBLE_T;

        case QuadriAttributeValueType.vBool:
        case QuadriAttributeValueType.BOOLEAN:
          return QuadriValueTypes.VALUE_BOOL_T;

        case QuadriAttributeValueType.vDate:
        case QuadriAttributeValueType.DATE:
          return QuadriValueTypes.VALUE_DATE_T;

        case QuadriAttributeValueType.vTime:
        case QuadriAttributeValueType.TIME:
          return QuadriValueTypes.VALUE_TIME_T;

        case QuadriAttributeValueType.vChar:
        case QuadriAttributeValueType.CHAR:
          return QuadriValueTypes.VALUE_CHAR_T;

        case QuadriAttributeValueType.vString:
        case QuadriAttributeValueType.STRING:
          return QuadriValueTypes.VALUE_STRING_T;

        case QuadriAttributeValueType.vWString:
        case QuadriAttributeValueType.WIDE_STRING:
          return QuadriValueTypes.VALUE_WSTRING_T;

        // vCode and ENUM both become VALUE_ENUM_T, which allows only equality and null tests.
        case QuadriAttributeValueType.vCode:
        case QuadriAttributeValueType.ENUM:
          return QuadriValueTypes.VALUE_ENUM_T;

        case QuadriAttributeValueType.vShortDate:
        case QuadriAttributeValueType.SHORTDATE:
          return QuadriValueTypes.VALUE_SHORTDATE_T;

        case QuadriAttributeValueType.vDateTime:
        case QuadriAttributeValueType.DATETIME:
          return QuadriValueTypes.VALUE_DATETIME_T;

        default:
          return QuadriValueTypes.VALUE_NULL_T;
      }
    }
  }

}
