using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps the structure's native collection of niche types. The collection belongs to its
	/// structure unless the wrapper was made to own it.
	/// </summary>
	public class NicheTypeCollection : IDisposable
	{
		private unsafe CNicheTypeCollection* m_native;

		private bool m_deleteNative;

		public unsafe NicheTypeCollection(CNicheTypeCollection* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		/// <summary>
		/// The collection's entries (records with "No" and "Name"), in the order added.
		/// </summary>
		private unsafe System.Collections.Generic.List<IntPtr> Items
		{
			get
			{
				System.Collections.Generic.List<IntPtr> items = NativeRecord.Get<System.Collections.Generic.List<IntPtr>>(m_native, "Items");
				if (items == null)
					NativeRecord.Set(m_native, "Items", items = new System.Collections.Generic.List<IntPtr>());
				return items;
			}
		}

		public int GetNicheTypeCount()
		{
			return Items.Count;
		}

		public unsafe NicheType GetNicheTypeAt(int index)
		{
			return new NicheType((CNicheType*)Items[index]);
		}

		/// <summary>
		/// The entry with the number and name; null when the collection has none.
		/// </summary>
		public unsafe NicheType GetNicheType(int no, string name)
		{
			foreach (IntPtr item in Items)
				if (NativeRecord.Get<int>((void*)item, "No") == no && (NativeRecord.Get<string>((void*)item, "Name") ?? "") == name)
					return new NicheType((CNicheType*)item);
			return null;
		}

		/// <summary>
		/// Adds an entry with the number and name; false when the number is taken.
		/// </summary>
		public unsafe bool AddNicheType(int no, string name)
		{
			foreach (IntPtr item in Items)
				if (NativeRecord.Get<int>((void*)item, "No") == no)
					return false;
			CNicheType* added = NativeRecord.New<CNicheType>();
			NativeRecord.Set(added, "No", no);
			NativeRecord.Set(added, "Name", name ?? "");
			Items.Add((IntPtr)added);
			return true;
		}

		public unsafe void RemoveNicheTypeAt(int index)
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
