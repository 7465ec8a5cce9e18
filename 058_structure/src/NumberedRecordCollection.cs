using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps one of the structure's native collections of numbered, named records (niche types, cross
	/// connection profiles). The collection belongs to its structure unless the wrapper was made to own it.
	/// </summary>
	public abstract class NumberedRecordCollection : IDisposable
	{
		private unsafe void* m_native;

		private bool m_deleteNative;

		protected unsafe NumberedRecordCollection(void* native, bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		/// <summary>
		/// The collection's entries (records with "No" and "Name"), in the order added.
		/// </summary>
		private unsafe List<IntPtr> Items
		{
			get
			{
				List<IntPtr> items = NativeRecord.Get<List<IntPtr>>(m_native, "Items");
				if (items == null)
					NativeRecord.Set(m_native, "Items", items = new List<IntPtr>());
				return items;
			}
		}

		protected int Count
		{
			get { return Items.Count; }
		}

		protected IntPtr ItemAt(int index)
		{
			return Items[index];
		}

		/// <summary>
		/// The entry with the number and name; IntPtr.Zero when the collection has none.
		/// </summary>
		protected unsafe IntPtr Find(int no, string name)
		{
			foreach (IntPtr item in Items)
				if (NativeRecord.Get<int>((void*)item, "No") == no && (NativeRecord.Get<string>((void*)item, "Name") ?? "") == name)
					return item;
			return IntPtr.Zero;
		}

		/// <summary>
		/// Adds an entry with the number and name; false when the number is taken.
		/// </summary>
		protected unsafe bool Add<TRecord>(int no, string name) where TRecord : unmanaged
		{
			foreach (IntPtr item in Items)
				if (NativeRecord.Get<int>((void*)item, "No") == no)
					return false;
			TRecord* added = NativeRecord.New<TRecord>();
			NativeRecord.Set(added, "No", no);
			NativeRecord.Set(added, "Name", name ?? "");
			Items.Add((IntPtr)added);
			return true;
		}

		protected unsafe void RemoveAt(int index)
		{
			IntPtr item = Items[index];
			Items.RemoveAt(index);
			NativeHeap.Delete((void*)item);
		}

		public unsafe void Dispose()
		{
			if (m_deleteNative && m_native != null)
				NativeHeap.Delete(m_native);
			m_native = null;
			GC.SuppressFinalize(this);
		}
	}
}
