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
        private readonly Dictionary<string, IntPtr> m_parts = new Dictionary<string, IntPtr>();
        private readonly Dictionary<string, IntPtr> m_cells = new Dictionary<string, IntPtr>();
        private readonly Dictionary<string, IntPtr> m_longCells = new Dictionary<string, IntPtr>();
        private Dictionary<string, object> m_saved;

        /// <summary>
        /// The object's values, own parts and number cells (as NativeXml writes them).
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> Values => m_values;

        public IEnumerable<KeyValuePair<string, IntPtr>> Parts => m_parts;

        public IEnumerable<KeyValuePair<string, IntPtr>> Cells => m_cells;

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
        /// A record held inside another (e.g. the bolt specification of a steel strap), made when
        /// first asked for; it lives as long as the handle does.
        /// </summary>
        public static T* Part<T>(void* native, string name) where T : unmanaged
        {
            Dictionary<string, IntPtr> parts = NativeHeap.Get<NativeRecord>(native).m_parts;
            IntPtr part;
            if (!parts.TryGetValue(name, out part))
                parts[name] = part = (IntPtr)New<T>();
            return (T*)part;
        }

        /// <summary>
        /// A whole number kept in the native object itself, read and written through its address;
        /// 0 until written.
        /// </summary>
        public static int* IntCell(void* native, string name)
        {
            Dictionary<string, IntPtr> cells = NativeHeap.Get<NativeRecord>(native).m_cells;
            IntPtr cell;
            if (!cells.TryGetValue(name, out cell))
            {
                cells[name] = cell = Marshal.AllocHGlobal(sizeof(int));
                *(int*)cell = 0;
            }
            return (int*)cell;
        }

        /// <summary>
        /// A 64-bit number kept in the native object itself, read through its address; 0 until
        /// written.
        /// </summary>
        public static long* LongCell(void* native, string name)
        {
            Dictionary<string, IntPtr> cells = NativeHeap.Get<NativeRecord>(native).m_longCells;
            IntPtr cell;
            if (!cells.TryGetValue(name, out cell))
            {
                cells[name] = cell = Marshal.AllocHGlobal(sizeof(long));
                *(long*)cell = 0;
            }
            return (long*)cell;
        }

        /// <summary>
        /// Starts a change that Commit keeps and Rollback undoes (the values as they are now are
        /// put aside). False while a change is already open.
        /// </summary>
        public static bool Transact(void* native)
        {
            NativeRecord record = NativeHeap.Get<NativeRecord>(native);
            if (record.m_saved != null)
                return false;
            record.m_saved = new Dictionary<string, object>(record.m_values);
            return true;
        }

        public static bool Commit(void* native)
        {
            NativeRecord record = NativeHeap.Get<NativeRecord>(native);
            if (record.m_saved == null)
                return false;
            record.m_saved = null;
            return true;
        }

        public static bool Rollback(void* native)
        {
            NativeRecord record = NativeHeap.Get<NativeRecord>(native);
            if (record.m_saved == null)
                return false;
            record.m_values.Clear();
            foreach (KeyValuePair<string, object> value in record.m_saved)
                record.m_values[value.Key] = value.Value;
            record.m_saved = null;
            return true;
        }

        /// <summary>
        /// Gives the target the values of the source, its parts' values and its cells (a record
        /// given itself keeps them).
        /// </summary>
        public static void CopyValues(void* source, void* target)
        {
            if (source == target)
                return;
            NativeRecord from = NativeHeap.Get<NativeRecord>(source), to = NativeHeap.Get<NativeRecord>(target);
            to.m_values.Clear();
            foreach (KeyValuePair<string, object> value in from.m_values)
                to.m_values[value.Key] = CopyOf(value.Value);
            foreach (KeyValuePair<string, IntPtr> part in from.m_parts)
                CopyValues((void*)part.Value, Part<byte>(target, part.Key));
            foreach (KeyValuePair<string, IntPtr> cell in from.m_cells)
                *IntCell(target, cell.Key) = *(int*)cell.Value;
            foreach (KeyValuePair<string, IntPtr> cell in from.m_longCells)
                *LongCell(target, cell.Key) = *(long*)cell.Value;
        }

        /// <summary>
        /// A value as the copy of an object holds it: the objects an object keeps in lists are
        /// copied with it; a pointer to an object it does not keep (its owner) stays as it is.
        /// </summary>
        private static object CopyOf(object value)
        {
            if (value is List<IntPtr> children)
                return children.ConvertAll(child => (IntPtr)Clone((byte*)child));
            if (value is List<string> texts)
                return new List<string>(texts);
            if (value is System.Collections.ArrayList numbers)
                return new System.Collections.ArrayList(numbers);
            if (value is Dictionary<int, IntPtr> numbered)
            {
                Dictionary<int, IntPtr> copy = new Dictionary<int, IntPtr>();
                foreach (KeyValuePair<int, IntPtr> child in numbered)
                    copy[child.Key] = (IntPtr)Clone((byte*)child.Value);
                return copy;
            }
            if (value is Dictionary<string, List<IntPtr>> kinds)
            {
                Dictionary<string, List<IntPtr>> copy = new Dictionary<string, List<IntPtr>>();
                foreach (KeyValuePair<string, List<IntPtr>> kind in kinds)
                    copy[kind.Key] = (List<IntPtr>)CopyOf(kind.Value);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// A new native object of type T with the values of the given one (and a model object id of
        /// its own).
        /// </summary>
        public static T* Clone<T>(T* source) where T : unmanaged
        {
            T* copy = New<T>();
            CopyValues(source, copy);
            Clear(copy, "ObjectId");
            return copy;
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
