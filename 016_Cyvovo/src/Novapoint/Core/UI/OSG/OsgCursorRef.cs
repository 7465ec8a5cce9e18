/*
 * Holds one reference count on a native OsgCursor. op_Assign refs the new pointer before unreffing
 * the old one, and Dispose unrefs the held pointer and nulls the field. Hashing, ordering and
 * equality all compare the pointer address, not the cursor's contents.
 */
namespace Cyvovo.Novapoint.Core.UI.OSG
{
	using System;
	using Cyvovo.Core.Model;

	public sealed unsafe class OsgCursorRef : IObjectBase, IDisposable
	{
		#region Member Functions
		private OsgCursor* _referenced;

		public OsgCursorRef()
		{
			_referenced = null;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public OsgCursorRef op_Assign(OsgCursor* ptr)
		{
			OsgCursor* previous = _referenced;
			// Assigning the pointer already held returns at once, leaving its count unchanged.
			if (previous == ptr)
			{
				return this;
			}
			_referenced = ptr;
			if (ptr != null)
			{
				OsgReferenced.Ref((osg.Referenced*)ptr);
			}
			if (previous != null)
			{
				OsgReferenced.Unref((osg.Referenced*)previous);
			}
			return this;
		}

		public System.IntPtr IntPtr { get; }

		public OsgCursor* GetCursor()
		{
			return _referenced;
		}

		public override int GetHashCode()
		{
			long value = (long)_referenced;
			return value.GetHashCode();
		}

		public int CompareTo(IObjectBase irhs)
		{
			if (irhs.GetType() == typeof(OsgCursorRef))
			{
				long value = (long)_referenced;
				return value.CompareTo((long)((OsgCursorRef)irhs)._referenced);
			}
			// Unlike Equals, which returns false for another type, this throws. Both throw on a
			// null argument, because GetType is called on it.
			throw new ArgumentException("object is not a OsgRefPtr<" + typeof(OsgCursorRef) + ">");
		}

		public bool Equals(IObjectBase irhs)
		{
			if (irhs.GetType() == typeof(OsgCursorRef))
			{
				long value = (long)_referenced;
				return value.Equals((long)((OsgCursorRef)irhs)._referenced);
			}
			return false;
		}

		private void Release()
		{
			OsgCursor* current = _referenced;
			if (current != null)
			{
				OsgReferenced.Unref((osg.Referenced*)current);
			}
			_referenced = null;
		}

		protected void AddReference(OsgCursor* ptr)
		{
			if (ptr != null)
			{
				OsgReferenced.Ref((osg.Referenced*)ptr);
			}
		}

		protected void unref(OsgCursor* ptr)
		{
			if (ptr != null)
			{
				OsgReferenced.Unref((osg.Referenced*)ptr);
			}
		}

		/// <summary>
		/// The flag is ignored. Release nulls the pointer, so a second Dispose unrefs nothing.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
