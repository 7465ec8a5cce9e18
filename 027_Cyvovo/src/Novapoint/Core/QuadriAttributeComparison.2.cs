using System;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeComparison: the compared value read from and written to the engine's comparison.
    /// </summary>
    public sealed partial class QuadriAttributeComparison
    {
        /// <summary>The value the engine's comparison compares with (null when it keeps none).</summary>
        private static unsafe object toQuadriValue(AttributeComparison* comparison)
        {
            return 0 == comparison->Handle ? null : NativeStore.Get<object>(comparison);
        }

        /// <summary>Gives the engine's comparison the value <paramref name="value"/> of the type <paramref name="valueType"/>.</summary>
        private static unsafe void toNvdbValue(object value, Enum valueType, AttributeComparison* comparison)
        {
            comparison->valueType = QuadriValueTypesHelper.ToNVDBValueType((QuadriValueTypes)valueType);
            NativeStore.Keep(ref comparison->Handle, value);
        }
    }
}
