// Stand-in for the native model engine (nvdb): the in-memory store behind its objects.

namespace nvdb
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The engine's memory: every native object is a block of unmanaged memory whose first field is a handle; the
    /// handle keys the managed value (sets, attributes, geometry) the object stands for.
    /// </summary>
    public static unsafe class NativeStore
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<int, object> s_Values = new Dictionary<int, object>();
        private static int s_LastHandle;

        /// <summary>Allocates a zeroed native <typeparamref name="T"/> that stands for <paramref name="value"/>.</summary>
        public static T* Allocate<T>(object value) where T : unmanaged
        {
            int size = Math.Max(sizeof(T), sizeof(int));
            byte* block = (byte*)Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; ++i)
                block[i] = 0;
            lock (s_Lock)
            {
                int handle = ++s_LastHandle;
                s_Values[handle] = value;
                *(int*)block = handle;
            }
            return (T*)block;
        }

        /// <summary>The value the native object at <paramref name="native"/> stands for.</summary>
        public static T Get<T>(void* native) where T : class
        {
            if (native == null)
                throw new ArgumentNullException("native");
            lock (s_Lock)
            {
                object value;
                if (!s_Values.TryGetValue(*(int*)native, out value))
                    throw new ObjectDisposedException("nvdb", "The native object has been freed");
                return (T)value;
            }
        }

        /// <summary>The values of type <typeparamref name="T"/> the engine holds, oldest first.</summary>
        public static List<T> All<T>() where T : class
        {
            lock (s_Lock)
            {
                List<int> handles = new List<int>(s_Values.Keys);
                handles.Sort();
                List<T> values = new List<T>();
                foreach (int handle in handles)
                {
                    T typed = s_Values[handle] as T;
                    if (typed != null)
                        values.Add(typed);
                }
                return values;
            }
        }

        /// <summary>Replaces the value the native object at <paramref name="native"/> stands for.</summary>
        public static void Set(void* native, object value)
        {
            lock (s_Lock)
            {
                s_Values[*(int*)native] = value;
            }
        }

        /// <summary>
        /// Keeps <paramref name="value"/> for a native object the caller owns (e.g. a struct on its stack): under its
        /// handle, which is made first when it has none.
        /// </summary>
        public static void Keep(ref int handle, object value)
        {
            lock (s_Lock)
            {
                if (0 == handle)
                    handle = ++s_LastHandle;
                s_Values[handle] = value;
            }
        }

        /// <summary>Frees the native object at <paramref name="native"/>.</summary>
        public static void Free(void* native)
        {
            if (native == null)
                return;
            lock (s_Lock)
            {
                s_Values.Remove(*(int*)native);
            }
            *(int*)native = 0;
            Marshal.FreeHGlobal((IntPtr)native);
        }
    }
}
