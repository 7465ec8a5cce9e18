/*
 * Helper types for moving data between managed and native memory. marshal_context collects objects
 * in _clean_up_list, and when it is disposed it disposes each one that implements IDisposable.
 * NativeBuffer passes its native pointer to Module1.car on either dispose path.
 * HGlobalUnicodeString copies a managed string into HGlobal memory, writes that address to the
 * caller's char pointer and frees it on disposal.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.InteropServices;

namespace msclr.interop
{
  internal class context_node_base
  {
    /// <summary>
    /// Static, so one value is shared by every derived node type; it starts as true.
    /// </summary>
    public static bool _Needs_Context = true;
  };

  internal class marshal_context : IDisposable
  {
    #region reciprocal cleanup
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        DisposeCleanUpList();
      }
      return;
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      return;
    }
    private void DisposeCleanUpList()
    {
      IDisposable disposable;
      object item;
      using (LinkedList<object>.Enumerator enumerator = _clean_up_list.GetEnumerator())
      {
        // Entries are visited in insertion order. Items that do not implement IDisposable are
        // skipped, and all entries stay in the list afterwards.
        while (enumerator.MoveNext())
        {
          item = enumerator.Current;
          disposable = item as IDisposable;
          if (disposable != null)
          {
            disposable.Dispose();
          }
        }
      }
      return;
    }
    #endregion
    internal readonly LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();
  };
  internal class NativeBuffer : context_node_base, IDisposable
  {
    #region reciprocal cleanup
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      // Both branches end with _ptr handed to Module1.car: the true branch does it directly, the
      // false one through FreeBuffer.
      if (A_0)
      {
        Module1.car(this._ptr);
        GC.KeepAlive(this);
        return;
      }
      FreeBuffer();
      return;
    }
    public unsafe void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      return;
    }
    private unsafe void DeleteBuffer()
    {
      Module1.car(this._ptr);
      GC.KeepAlive(this);
      return;
    }
    private unsafe void FreeBuffer()
    {
      Module1.car(this._ptr);
      GC.KeepAlive(this);
      return;
    }
    #endregion
    private unsafe sbyte* _ptr;
  };
  internal class HGlobalUnicodeString : context_node_base, IDisposable
  {
    #region reciprocal cleanup
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        FreeString();
        return;
      }
      FreeString();
      return;
    }
    private IntPtr _ip;
    private void DestroyString()
    {
      FreeString();
      return;
    }
    private void FreeString()
    {
      // A null source string leaves _ip at zero, because StringToHGlobalUni returns IntPtr.Zero
      // for null, so nothing is freed in that case.
      if (this._ip != new System.IntPtr())
      {
        System.Runtime.InteropServices.Marshal.FreeHGlobal(this._ip);
      }
      return;
    }
    #endregion
    public unsafe HGlobalUnicodeString(char** _to_object, string _from_object)
    {
      IntPtr hglobal;
      hglobal = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
      _ip = hglobal;
      // The caller's pointer refers to unmanaged memory owned by this object. It stays valid only
      // until Dispose frees that memory.
      _to_object[0] = (char*)_ip.ToPointer();
      return;
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      return;
    }
  };
}
