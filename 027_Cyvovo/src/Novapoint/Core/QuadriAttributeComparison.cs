/*
 * Holds one attribute condition for a query filter (attribute type id, operator, value type and
 * value) and converts it to and from the native nvdb AttributeComparison struct. Instances come
 * from a copy, from a native struct pointer, from explicit parts, or from a QuadriAttributeType,
 * which picks a default operator. GetValidOperatorsForValueType says which operators each value
 * type accepts. The two private switch methods translate operators in each direction between
 * QuadriBinaryOperator and nvdb.BinaryOperator. Equality compares all four properties.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    public sealed partial class QuadriAttributeComparison : QuadriComparisonBase, IEquatable<QuadriAttributeComparison>
    {
        /// <summary>
        /// Id of the compared attribute type; the parameterless constructor sets it to -1.
        /// </summary>
        private int m_attributeTypeId;

        /// <summary>
        /// Stored as Enum but read as a QuadriBinaryOperator when converted to native form.
        /// </summary>
        private Enum m_binaryOperator;

        /// <summary>
        /// Holds a QuadriValueTypes member; GetValidOperatorsForValueType casts it back to that
        /// enum.
        /// </summary>
        private Enum m_valuetype;

        /// <summary>
        /// Untyped comparison value; the QuadriAttributeType constructor leaves it null.
        /// </summary>
        private object m_value;

        /// <summary>
        /// Copies the four properties; Value is copied as a reference, so a mutable value object is
        /// shared with the source.
        /// </summary>
        public QuadriAttributeComparison(QuadriAttributeComparison other)
        {
            AttributeTypeId = other.AttributeTypeId;
            BinaryOperator = other.BinaryOperator;
            Value = other.Value;
            QuadriValueType = other.QuadriValueType;
            Value = other.Value;
        }

        /// <summary>
        /// The pointer must reference a valid struct for the duration of the call. Value is built
        /// from the whole struct, and a native operator with no matching case becomes
        /// QuadriBinaryOperator.Undefined.
        /// </summary>
        public unsafe QuadriAttributeComparison(AttributeComparison* nativeComparison)
        {
            AttributeTypeId = nativeComparison->attributeTypeId;
            BinaryOperator = toQuadriBinaryOperator(nativeComparison->binaryOperator);
            QuadriValueType = (Enum)QuadriValueTypesHelper.ToQuadriValueTypes(nativeComparison->valueType);
            Value = toQuadriValue(nativeComparison);
        }

        /// <summary>
        /// Assigns the parts as given, without checking the operator against
        /// GetValidOperatorsForValueType.
        /// </summary>
        public QuadriAttributeComparison(int attributeTypeId, Enum binaryOperator, Enum type, object value)
        {
            AttributeTypeId = attributeTypeId;
            BinaryOperator = binaryOperator;
            QuadriValueType = type;
            Value = value;
        }

        /// <summary>
        /// The default operator is the first valid one, which is Equal for every accepted type
        /// because each case adds Equal first; for example DOUBLE maps to VALUE_DOUBLE_T and yields
        /// Equal. An attribute value type that toValueType does not list maps to VALUE_NULL_T,
        /// which makes GetValidOperatorsForValueType throw ArgumentException.
        /// </summary>
        public QuadriAttributeComparison(QuadriAttributeType attType)
        {
            AttributeTypeId = attType.Id;
            QuadriValueType = (Enum)toValueType(attType.ValueType);
            List<QuadriBinaryOperator> validOperatorsForValueType = GetValidOperatorsForValueType(QuadriValueType);
            BinaryOperator = (Enum)validOperatorsForValueType[0];
            Value = null;
        }

        /// <summary>
        /// Leaves operator, value type and value null, with -1 as the attribute type id.
        /// </summary>
        public QuadriAttributeComparison()
        {
            AttributeTypeId = -1;
        }

        public int AttributeTypeId
        {
            get
            {
                return m_attributeTypeId;
            }
            set
            {
                m_attributeTypeId = value;
            }
        }

        public Enum BinaryOperator
        {
            get
            {
                return m_binaryOperator;
            }
            set
            {
                m_binaryOperator = value;
            }
        }

        public Enum QuadriValueType
        {
            get
            {
                return m_valuetype;
            }
            set
            {
                m_valuetype = value;
            }
        }

        public object Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }

        /// <summary>
        /// MarshalAs U1 returns the bool as a single byte. Comparisons of any other kind, or null,
        /// are unequal; otherwise the typed Equals decides.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool Equals(QuadriComparisonBase other)
        {
            QuadriAttributeComparison quadriAttributeComparison = other as QuadriAttributeComparison;
            if (quadriAttributeComparison == null)
            {
                return false;
            }
            return Equals(quadriAttributeComparison);
        }

        /// <summary>
        /// The id is compared as an int; the other three use object.Equals, so two nulls are equal
        /// and boxed values must match in both type and value, for example a boxed int 5 does not
        /// equal a boxed double 5.0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(QuadriAttributeComparison other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if ((object)other == this)
            {
                return true;
            }
            if (other.GetType() != GetType())
            {
                throw new ArgumentException("QuadriAttributeComparison type is not equal.");
            }
            return AttributeTypeId.Equals(other.AttributeTypeId) && object.Equals(BinaryOperator, other.BinaryOperator) && object.Equals(QuadriValueType, other.QuadriValueType) && object.Equals(Value, other.Value);
        }

        /// <summary>
        /// Lets callers holding a QuadriComparisonBase tell this kind apart without a type test.
        /// </summary>
        public sealed override QuadriComparisonType GetQuadriComparisonType()
        {
            return QuadriComparisonType.AttributeComparison;
        }

        /// <summary>
        /// Fills a struct owned by the caller: id and operator first, then the value together with
        /// QuadriValueType. An operator with no matching case is written as UNDEFINED.
        /// </summary>
        public unsafe void toNvdbComparison(AttributeComparison* comparison)
        {
            comparison->attributeTypeId = AttributeTypeId;
            comparison->binaryOperator = toNvdbBinaryOperator(BinaryOperator);
            toNvdbValue(Value, QuadriValueType, comparison);
        }

        /// <summary>
        /// Maps each listed attribute value type one to one; any other input becomes VALUE_NULL_T
        /// rather than throwing.
        /// </summary>
        public static QuadriValueTypes toValueType(QuadriAttributeValueType attValueType)
        {
            switch (attValueType)
            {
                case QuadriAttributeValueType.INTEGER:
                    return QuadriValueTypes.VALUE_INT_T;
                case QuadriAttributeValueType.DOUBLE:
                    return QuadriValueTypes.VALUE_DOUBLE_T;
                case QuadriAttributeValueType.BOOLEAN:
                    return QuadriValueTypes.VALUE_BOOL_T;
                case QuadriAttributeValueType.DATE:
                    return QuadriValueTypes.VALUE_DATE_T;
                case QuadriAttributeValueType.TIME:
                    return QuadriValueTypes.VALUE_TIME_T;
                case QuadriAttributeValueType.CHAR:
                    return QuadriValueTypes.VALUE_CHAR_T;
                case QuadriAttributeValueType.STRING:
                    return QuadriValueTypes.VALUE_STRING_T;
                case QuadriAttributeValueType.WIDE_STRING:
                    return QuadriValueTypes.VALUE_WSTRING_T;
                case QuadriAttributeValueType.ENUM:
                    return QuadriValueTypes.VALUE_ENUM_T;
                case QuadriAttributeValueType.SHORTDATE:
                    return QuadriValueTypes.VALUE_SHORTDATE_T;
                case QuadriAttributeValueType.DATETIME:
                    return QuadriValueTypes.VALUE_DATETIME_T;
                default:
                    return QuadriValueTypes.VALUE_NULL_T;
            }
        }

        /// <summary>
        /// Returns a new list on each call, so callers may change it. The argument must be a
        /// QuadriValueTypes member. For example VALUE_TIME_T yields four operators (Equal,
        /// NotEqual, IsNull, IsNotNull), while VALUE_DOUBLE_T yields ten.
        /// </summary>
        public static List<QuadriBinaryOperator> GetValidOperatorsForValueType(Enum valueType)
        {
            List<QuadriBinaryOperator> list = new List<QuadriBinaryOperator>();
            switch ((QuadriValueTypes)valueType)
            {
                case QuadriValueTypes.VALUE_INT_T:
                case QuadriValueTypes.VALUE_CHAR_T:
                case QuadriValueTypes.VALUE_STRING_T:
                case QuadriValueTypes.VALUE_WSTRING_T:
                case QuadriValueTypes.VALUE_DATETIME_T:
                case QuadriValueTypes.VALUE_ENUM_T:
                    list.Add(QuadriBinaryOperator.Equal);
                    list.Add(QuadriBinaryOperator.NotEqual);
                    list.Add(QuadriBinaryOperator.Greater);
                    list.Add(QuadriBinaryOperator.GreaterOrEqual);
                    list.Add(QuadriBinaryOperator.Less);
                    list.Add(QuadriBinaryOperator.LessOrEqual);
                    break;
                case QuadriValueTypes.VALUE_DOUBLE_T:
                case QuadriValueTypes.VALUE_BOOL_T:
                case QuadriValueTypes.VALUE_DATE_T:
                    list.Add(QuadriBinaryOperator.Equal);
                    list.Add(QuadriBinaryOperator.NotEqual);
                    list.Add(QuadriBinaryOperator.Greater);
                    list.Add(QuadriBinaryOperator.GreaterOrEqual);
                    list.Add(QuadriBinaryOperator.Less);
                    list.Add(QuadriBinaryOperator.LessOrEqual);
                    list.Add(QuadriBinaryOperator.Like);
                    list.Add(QuadriBinaryOperator.LikeCaseInsensitive);
                    break;
                case QuadriValueTypes.VALUE_TIME_T:
                    list.Add(QuadriBinaryOperator.Equal);
                    list.Add(QuadriBinaryOperator.NotEqual);
                    break;
                case QuadriValueTypes.VALUE_SHORTDATE_T:
                    list.Add(QuadriBinaryOperator.Equal);
                    list.Add(QuadriBinaryOperator.NotEqual);
                    break;
                // VALUE_NULL_T and any other unlisted value type end up here.
                default:
                    throw new ArgumentException(string.Format("Unknown QuadriValueType, {0}", valueType));
            }
            // Every type that reaches this point also accepts the null tests, always as the last
            // two entries.
            list.Add(QuadriBinaryOperator.IsNull);
            list.Add(QuadriBinaryOperator.IsNotNull);
            return list;
        }

        /// <summary>
        /// Looks up display text in the Strings resources by the enum member name, for example the
        /// key "Equal", using the current UI culture. A new ResourceManager is created on each
        /// call, and a missing key gives null.
        /// </summary>
        public static string ToString(QuadriBinaryOperator op)
        {
            return new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", Assembly.GetExecutingAssembly()).GetString(((QuadriBinaryOperator)op).ToString());
        }

        /// <summary>
        /// Native to managed mapping for the ten named operators; any other native value becomes
        /// Undefined.
        /// </summary>
        private static Enum toQuadriBinaryOperator(nvdb.BinaryOperator nvdbOperator)
        {
            switch (nvdbOperator)
            {
                case nvdb.BinaryOperator.NOT_EQUAL:
                    return (Enum)QuadriBinaryOperator.NotEqual;
                case nvdb.BinaryOperator.EQUAL:
                    return (Enum)QuadriBinaryOperator.Equal;
                case nvdb.BinaryOperator.LESS:
                    return (Enum)QuadriBinaryOperator.Less;
                case nvdb.BinaryOperator.GREATER:
                    return (Enum)QuadriBinaryOperator.Greater;
                case nvdb.BinaryOperator.LESS_OR_EQUAL:
                    return (Enum)QuadriBinaryOperator.LessOrEqual;
                case nvdb.BinaryOperator.GREATER_OR_EQUAL:
                    return (Enum)QuadriBinaryOperator.GreaterOrEqual;
                case nvdb.BinaryOperator.LIKE:
                    return (Enum)QuadriBinaryOperator.Like;
                case nvdb.BinaryOperator.IS_NULL:
                    return (Enum)QuadriBinaryOperator.IsNull;
                case nvdb.BinaryOperator.IS_NOT_NULL:
                    return (Enum)QuadriBinaryOperator.IsNotNull;
                case nvdb.BinaryOperator.LIKE_CASE_INSENSITIVE:
                    return (Enum)QuadriBinaryOperator.LikeCaseInsensitive;
                default:
                    return (Enum)QuadriBinaryOperator.Undefined;
            }
        }

        /// <summary>
        /// Inverse of toQuadriBinaryOperator: each of the ten named operators maps back to the
        /// native member it came from, so they survive a round trip, while Undefined and any other
        /// value become UNDEFINED.
        /// </summary>
        private nvdb.BinaryOperator toNvdbBinaryOperator(Enum op)
        {
            switch ((QuadriBinaryOperator)op)
            {
                case QuadriBinaryOperator.NotEqual:
                    return nvdb.BinaryOperator.NOT_EQUAL;
                case QuadriBinaryOperator.Equal:
                    return nvdb.BinaryOperator.EQUAL;
                case QuadriBinaryOperator.Less:
                    return nvdb.BinaryOperator.LESS;
                case QuadriBinaryOperator.Greater:
                    return nvdb.BinaryOperator.GREATER;
                case QuadriBinaryOperator.LessOrEqual:
                    return nvdb.BinaryOperator.LESS_OR_EQUAL;
                case QuadriBinaryOperator.GreaterOrEqual:
                    return nvdb.BinaryOperator.GREATER_OR_EQUAL;
                case QuadriBinaryOperator.Like:
                    return nvdb.BinaryOperator.LIKE;
                case QuadriBinaryOperator.IsNull:
                    return nvdb.BinaryOperator.IS_NULL;
                case QuadriBinaryOperator.IsNotNull:
                    return nvdb.BinaryOperator.IS_NOT_NULL;
                case QuadriBinaryOperator.LikeCaseInsensitive:
                    return nvdb.BinaryOperator.LIKE_CASE_INSENSITIVE;
                default:
                    return nvdb.BinaryOperator.UNDEFINED;
            }
        }
    }
}
