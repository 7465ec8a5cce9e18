/*
 * Defines two wrappers, one for a native cache view pointer and one for a native display options
 * pointer, and both follow the same pattern. The constructor starts the pointer at zero, equality,
 * hashing and ordering compare addresses, and disposal only clears the pointer. op_MemberSelection
 * and the named getter return the same raw pointer, so callers reach native members through
 * either.
 */
using Cyvovo.Core.Model;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
  public sealed unsafe partial class CacheObjectRef : IObjectBase, IDisposable
  {
    /// <summary>
    /// Set to zero by the constructor; every accessor returns this raw address unchanged.
    /// </summary>
    private unsafe mwCache.View* _referenced;
    public unsafe CacheObjectRef()
        : base()
    {
      _referenced = (mwCache.View*)0;
      return;
    }

    private void DisposeUnManaged()
    {
      ReleaseField();
    }

    /// <summary>
    /// Drops the held native view reference.
    /// </summary>
    private void ReleaseField()
    {
      _referenced = null;
    }

    /// <summary>
    /// Zero after construction or disposal, since both leave the pointer null.
    /// </summary>
    public IntPtr IntPtr { get => (IntPtr)(void*)_referenced; }

    public unsafe mwCache.View* op_MemberSelection()
    {
      return _referenced;
    }


    public unsafe mwCache.View* GetCachePointer()
    {
      return _referenced;
    }


    public override int GetHashCode()
    {
      fixed (mwCache.View** pThis = &_referenced)
      {
        return ((long)*(IntPtr*)pThis).GetHashCode();
      }
    }

    /// <summary>
    /// Compares addresses as signed longs, e.g. an address of 0x1000 sorts before 0x2000; any other
    /// runtime type throws ArgumentException.
    /// </summary>
    public int CompareTo(IObjectBase irhs)
    {
      if (irhs.GetType() == typeof(CacheObjectRef))
        fixed (mwCache.View** pThis = &_referenced, pRhs = &(irhs as CacheObjectRef)._referenced)
        {
          return ((long)*(IntPtr*)pThis).CompareTo((long)*(IntPtr*)pRhs);
        }

      throw new ArgumentException("object is not a MWRefPtr<" + typeof(CacheObjectRef) + ">");
    }

    public bool Equals(IObjectBase irhs)
    {
      if (irhs != null && irhs.GetType() == typeof(CacheObjectRef))
        fixed (mwCache.View** pThis = &_referenced, pRhs = &(irhs as CacheObjectRef)._referenced)
        {
          return ((long)*(IntPtr*)pThis).Equals((long)*(IntPtr*)pRhs);
        }
      return false;
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
      // Both the parameterless Dispose and this overload end here; the disposing flag does not
      // change what happens.
      DisposeUnManaged();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  public sealed unsafe partial class CacheItemRef : IObjectBase, IDisposable
  {
    /// <summary>
    /// Same layout as the view wrapper, but points at native display options.
    /// </summary>
    private unsafe mwCache.DisplayOptions* _referenced;
    public unsafe CacheItemRef()
        : base()
    {
      _referenced = (mwCache.DisplayOptions*)0;
      return;
    }

    private void DisposeUnManaged()
    {
      ReleaseField();
    }

    /// <summary>
    /// Drops the held native display options reference.
    /// </summary>
    private void ReleaseField()
    {
      _referenced = null;
    }

    public IntPtr IntPtr { get => (IntPtr)(void*)_referenced; }

    /// <summary>
    /// Returns the same pointer as GetCacheItemPointerValue.
    /// </summary>
    public unsafe mwCache.DisplayOptions* op_MemberSelection()
    {
      return _referenced;
    }


    public unsafe mwCache.DisplayOptions* GetCacheItemPointerValue()
    {
      return _referenced;
    }


    public override int GetHashCode()
    {
      fixed (mwCache.DisplayOptions** pThis = &_referenced)
      {
        return ((long)*(IntPtr*)pThis).GetHashCode();
      }
    }

    public int CompareTo(IObjectBase irhs)
    {
      if (irhs.GetType() == typeof(CacheItemRef))
        fixed (mwCache.DisplayOptions** pThis = &_referenced, pRhs = &(irhs as CacheItemRef)._referenced)
        {
          return ((long)*(IntPtr*)pThis).CompareTo((long)*(IntPtr*)pRhs);
        }

      throw new ArgumentException("object is not a MWRefPtr<" + typeof(CacheItemRef) + ">");
    }

    public bool Equals(IObjectBase irhs)
    {
      // Null or a different type yields false; otherwise two wrappers are equal exactly when they
      // hold the same address, so two freshly constructed instances, both zero, are equal.
      if (irhs != null && irhs.GetType() == typeof(CacheItemRef))
        fixed (mwCache.DisplayOptions** pThis = &_referenced, pRhs = &(irhs as CacheItemRef)._referenced)
        {
          return ((long)*(IntPtr*)pThis).Equals((long)*(IntPtr*)pRhs);
        }
      return false;
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
      DisposeUnManaged();
    }

    public void Dispose()
    {
      // Suppressing finalization follows the standard dispose pattern; clearing the pointer is the
      // whole of disposal.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
