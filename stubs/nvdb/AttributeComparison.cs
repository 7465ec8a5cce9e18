// Stand-in for the native model engine (nvdb): AttributeComparison, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native comparison of one attribute of a feature query with a value: the attribute type, the operator and
    /// the type of the value compared with. The value itself is kept in the engine's store under <see cref="Handle"/>.
    /// </summary>
    public struct AttributeComparison
    {
        /// <summary>Key of the compared value in <see cref="NativeStore"/>.</summary>
        public int Handle;

        /// <summary>The id of the compared attribute type.</summary>
        public int attributeTypeId;

        /// <summary>The comparison operator.</summary>
        public BinaryOperator binaryOperator;

        /// <summary>The type of the compared value.</summary>
        public ValueType valueType;
    }
}
