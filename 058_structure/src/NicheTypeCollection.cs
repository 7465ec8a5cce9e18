using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps the structure's native collection of niche types.
	/// </summary>
	public class NicheTypeCollection : NumberedRecordCollection
	{
		public unsafe NicheTypeCollection(CNicheTypeCollection* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
			: base(native, deleteNative)
		{
		}

		public int GetNicheTypeCount()
		{
			return Count;
		}

		public unsafe NicheType GetNicheTypeAt(int index)
		{
			return new NicheType((CNicheType*)ItemAt(index));
		}

		/// <summary>
		/// The entry with the number and name; null when the collection has none.
		/// </summary>
		public unsafe NicheType GetNicheType(int no, string name)
		{
			IntPtr item = Find(no, name);
			return item == IntPtr.Zero ? null : new NicheType((CNicheType*)item);
		}

		/// <summary>
		/// Adds an entry with the number and name; false when the number is taken.
		/// </summary>
		public bool AddNicheType(int no, string name)
		{
			return Add<CNicheType>(no, name);
		}

		public void RemoveNicheTypeAt(int index)
		{
			RemoveAt(index);
		}
	}
}
