// Stand-in for the native tunnel structure library: keeps the managed state of each native object
// behind the unmanaged handle the wrappers hold a pointer to.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    /// <summary>
    /// Allocates the handle of a native object and finds its state again from the pointer.
    /// </summary>
    public static unsafe class NativeHeap
    {
        private static readonly Dictionary<IntPtr, object> s_states = new Dictionary<IntPtr, object>();

        /// <summary>
        /// Makes a new native object of type T holding the given state.
        /// </summary>
        public static T* New<T>(object state) where T : unmanaged
        {
            IntPtr handle = Marshal.AllocHGlobal(Math.Max(sizeof(T), 1));
            lock (s_states)
                s_states[handle] = state;
            return (T*)handle;
        }

        /// <summary>
        /// The state of a native object made by New.
        /// </summary>
        public static TState Get<TState>(void* native)
        {
            lock (s_states)
                return (TState)s_states[(IntPtr)native];
        }

        /// <summary>
        /// How many native objects are alive.
        /// </summary>
        public static int Count
        {
            get { lock (s_states) return s_states.Count; }
        }

        /// <summary>
        /// Frees a native object made by New. A null pointer frees nothing.
        /// </summary>
        public static void Delete(void* native)
        {
            if (native == null)
                return;
            lock (s_states)
                s_states.Remove((IntPtr)native);
            Marshal.FreeHGlobal((IntPtr)native);
        }
    }
}
