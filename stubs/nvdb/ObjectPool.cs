// Stand-in for the native model engine (nvdb): ObjectPool, written from what our callers use.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// The native object pool: it owns the native objects created while it lives and frees them all when it is released.
    /// </summary>
    public unsafe struct ObjectPool
    {
        /// <summary>Key of the pool in <see cref="NativeStore"/>.</summary>
        public int Handle;

        /// <summary>Creates an empty pool.</summary>
        public static ObjectPool* Create()
        {
            return NativeStore.Allocate<ObjectPool>(new List<System.IntPtr>());
        }

        /// <summary>Allocates a native <typeparamref name="T"/> for <paramref name="value"/> that the pool owns.</summary>
        public static T* Allocate<T>(ObjectPool* pool, object value) where T : unmanaged
        {
            T* native = NativeStore.Allocate<T>(value);
            NativeStore.Get<List<System.IntPtr>>(pool).Add((System.IntPtr)native);
            return native;
        }

        /// <summary>Frees the pool and every object it owns.</summary>
        public static void Release(ObjectPool* pool)
        {
            if (pool == null)
                return;
            foreach (System.IntPtr owned in NativeStore.Get<List<System.IntPtr>>(pool))
                NativeStore.Free((void*)owned);
            NativeStore.Free(pool);
        }
    }
}
