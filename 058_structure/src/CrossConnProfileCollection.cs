using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps the structure's native collection of cross connection profiles.
	/// </summary>
	public class CrossConnProfileCollection : NumberedRecordCollection
	{
		public unsafe CrossConnProfileCollection(CCrossConnProfileCollection* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
			: base(native, deleteNative)
		{
		}

		public int GetCrossConnProfileCount()
		{
			return Count;
		}

		public unsafe CrossConnProfile GetCrossConnProfileAt(int index)
		{
			return new CrossConnProfile((CCrossConnProfile*)ItemAt(index));
		}

		/// <summary>
		/// The entry with the number and name; null when the collection has none.
		/// </summary>
		public unsafe CrossConnProfile GetCrossConnProfile(int no, string name)
		{
			IntPtr item = Find(no, name);
			return item == IntPtr.Zero ? null : new CrossConnProfile((CCrossConnProfile*)item);
		}

		/// <summary>
		/// Adds an entry with the number and name; false when the number is taken.
		/// </summary>
		public bool AddCrossConnProfile(int no, string name)
		{
			return Add<CCrossConnProfile>(no, name);
		}

		public void RemoveCrossConnProfileAt(int index)
		{
			RemoveAt(index);
		}
	}
}
