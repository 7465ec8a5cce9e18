/*
 * Wraps a raw native dependency-linkage element-id pointer in a disposable handle. Every
 * assignment goes through assign. When the new pointer differs from the current one, assign calls
 * release(), stores the new pointer and calls internalAddRef(); when it is the same, assign does
 * nothing. Dispose(true) ends with release().
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
  public partial class DepLinkageIdHandle : IDisposable
  {
    #region reciprocal cleanup
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      // Only the explicit Dispose path calls release(); a false argument leaves the native pointer
      // untouched.
      if (A_0)
      {
        release();
      }
      return;
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      return;
    }
    private void DestroyObject()
    {
      release();
      return;
    }
    #endregion
    protected unsafe OdDgDepLinkageElementId* m_pObject;
    public unsafe DepLinkageIdHandle()
    {
      this.m_pObject = null;
      return;
    }
    public unsafe OdDgDepLinkageElementId* GetObject()
    {
      OdDgDepLinkageElementId* linkage;
      linkage = this.m_pObject;
      return linkage;
    }
    [SpecialName]
    public unsafe OdDgDepLinkageElementId* op_MemberSelection()
    {
      OdDgDepLinkageElementId* linkage;
      linkage = this.m_pObject;
      return linkage;
    }
    [SpecialName]
    public unsafe void op_Assign(OdDgDepLinkageElementId* pObject)
    {
      assign(pObject);
      return;
    }
    [SpecialName]
    public unsafe void op_Assign(DepLinkageIdPtr* pObject)
    {
      OdDgDepLinkageElementId* linkage;
      // Reads the first 8-byte field of the smart-pointer struct as the raw object pointer, then
      // sends it through the same equality-checked assign.
      linkage = (OdDgDepLinkageElementId*)(*(long*)pObject);
      assign(linkage);
      // Keeps this handle reachable until the assignment has finished.
      GC.KeepAlive(this);
      return;
    }
    private unsafe void assign(OdDgDepLinkageElementId* pObject)
    {
      if (this.m_pObject != pObject)
      {
        release();
        this.m_pObject = pObject;
        internalAddRef();
      }
      return;
    }
  };
}
