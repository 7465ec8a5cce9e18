/*
 * Holds one reference count on a native OsgHUD. op_Assign refs the new pointer and then unrefs the
 * old one, and Dispose unrefs it and nulls the field. Hashing, ordering and equality use the
 * pointer address. op_MemberSelection and GetHud hand out the raw pointer.
 */
namespace Cyvovo.Novapoint.Core.UI.OSG
{
	using System;
	using Cyvovo.Core.Model;

	public sealed unsafe class OsgHudRef : IObjectBase, IDisposable
	{
		#region Member Functions
		private OsgHUD* _referenced;

		public OsgHudRef()
		{
			_referenced = null;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public OsgHudRef op_Assign(OsgHUD* ptr)
		{
			OsgHUD* previous = _referenced;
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

		/// <summary>
		/// Returns the raw pointer without calling Ref, so the count is not raised for the caller,
		/// who relies on this wrapper's own reference.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public OsgHUD* op_MemberSelection()
		{
			return _referenced;
		}

		public OsgHUD* GetHud()
		{
			return _referenced;
		}

		/// <summary>
		/// True while it holds a HUD.
		/// </summary>
		public bool valid()
		{
			return null != _referenced;
		}

		public override int GetHashCode()
		{
			long value = (long)_referenced;
			return value.GetHashCode();
		}

		public int CompareTo(IObjectBase irhs)
		{
			if (irhs.GetType() == typeof(OsgHudRef))
			{
				long value = (long)_referenced;
				return value.CompareTo((long)((OsgHudRef)irhs)._referenced);
			}
			throw new ArgumentException("object is not a OsgRefPtr<" + typeof(OsgHudRef) + ">");
		}

		public bool Equals(IObjectBase irhs)
		{
			if (irhs.GetType() == typeof(OsgHudRef))
			{
				long value = (long)_referenced;
				return value.Equals((long)((OsgHudRef)irhs)._referenced);
			}
			return false;
		}

		private void Release()
		{
			OsgHUD* current = _referenced;
			if (current != null)
			{
				OsgReferenced.Unref((osg.Referenced*)current);
			}
			_referenced = null;
		}

		/// <summary>
		/// AddReference and unref change the count without touching _referenced. The caller must
		/// balance each call, or the HUD's count drifts.
		/// </summary>
		protected void AddReference(OsgHUD* ptr)
		{
			if (ptr != null)
			{
				OsgReferenced.Ref((osg.Referenced*)ptr);
			}
		}

		protected void unref(OsgHUD* ptr)
		{
			if (ptr != null)
			{
				OsgReferenced.Unref((osg.Referenced*)ptr);
			}
		}

		/// <summary>
		/// The disposing flag is not read. A repeated Dispose unrefs nothing, because Release has
		/// already nulled the field.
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
