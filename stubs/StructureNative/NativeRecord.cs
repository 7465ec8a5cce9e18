// Stand-in for the native tunnel structure library: the value records behind the native objects
// (geology points, materials, Q parameters, bolt specifications...). Each value is kept under the
// name of the wrapper member that reads and writes it; a value never set reads as its default.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    /// <summary>
    /// The named values of one native object, found from its handle through NativeHeap.
    /// </summary>
    public unsafe class NativeRecord
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        private readonly Dictionary<string, IntPtr> m_texts = new Dictionary<string, IntPtr>();

        /// <summary>
        /// A new native object of type T with no values set; freed with NativeHeap.Delete.
        /// </summary>
        public static T* New<T>() where T : unmanaged
        {
            return NativeHeap.New<T>(new NativeRecord());
        }

        public static TValue Get<TValue>(void* native, string name)
        {
            object value;
            return NativeHeap.Get<NativeRecord>(native).m_values.TryGetValue(name, out value) ? (TValue)value : default(TValue);
        }

        public static void Set(void* native, string name, object value)
        {
            NativeHeap.Get<NativeRecord>(native).m_values[name] = value;
        }

        public static bool Has(void* native, string name)
        {
            return NativeHeap.Get<NativeRecord>(native).m_values.ContainsKey(name);
        }

        public static void Clear(void* native, string name)
        {
            NativeHeap.Get<NativeRecord>(native).m_values.Remove(name);
        }

        /// <summary>
        /// A text value as a native wide string, valid until the value is read again; "" when unset.
        /// </summary>
        public static char* GetText(void* native, string name)
        {
            NativeRecord record = NativeHeap.Get<NativeRecord>(native);
            IntPtr old;
            if (record.m_texts.TryGetValue(name, out old))
                Marshal.FreeHGlobal(old);
            IntPtr text = Marshal.StringToHGlobalUni(Get<string>(native, name) ?? "");
            record.m_texts[name] = text;
            return (char*)text;
        }
    }
}
