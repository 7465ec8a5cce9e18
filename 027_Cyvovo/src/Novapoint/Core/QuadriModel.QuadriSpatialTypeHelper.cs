/*
 * Converts between managed spatial types, held as powers of two, and native ones, held as
 * exponents.
 */
#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSpatialTypeHelper
    {
        /// <summary>
        /// For example, managed 8 gives floor(log2 8) = 3.
        /// </summary>
        public static nvdb.SpatialType ToNativeType(QuadriSpatialType managedType)
        {
            // Convert from managed to native
            return (nvdb.SpatialType)System.Math.Floor(System.Math.Log((Int32)managedType, 2.0));
        }

        /// <summary>
        /// For example, native 3 gives 2^3 = 8.
        /// </summary>
        public static QuadriSpatialType ToManagedType(nvdb.SpatialType nativeType)
        {
            // Convert from native to managed
            return (QuadriSpatialType)System.Math.Floor(System.Math.Pow(2.0, (Int32)nativeType));
        }
    }
}
