/*
 * Holds one native line-style table record pointer, with the same assignment rules as the level
 * handle. Typed records pass through an equality-checked assign that releases, stores and calls
 * internalAddRef. Base objects are released and then passed to internalQueryX. isValid reports
 * whether a pointer is currently held.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
  public partial class LineStyleRecordHandle : IDisposable
  {
    #region reciprocal cleanup
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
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
    private unsafe void assign(OdRxObject* pObject)
    {
      release();
      internalQueryX(pObject);
      return;
    }
    private unsafe void assign(OdDgLineStyleTableRecord* pObject)
    {
      // Assigning the pointer already held does nothing, so internalAddRef is not called again for
      // it.
      if (this.m_pObject != pObject)
      {
        release();
        this.m_pObject = pObject;
        internalAddRef();
      }
      return;
    }
    #endregion
    public unsafe OdDgLineStyleTableRecord* GetObject()
    {
      OdDgLineStyleTableRecord* record;
      record = this.m_pObject;
      return record;
    }
    [SpecialName]
    public unsafe OdDgLineStyleTableRecord* op_MemberSelection()
    {
      OdDgLineStyleTableRecord* record;
      record = this.m_pObject;
      return record;
    }
    [SpecialName]
    public unsafe OdDgLineStyleTableRecord* op_Implicit()
    {
      OdDgLineStyleTableRecord* record;
      record = this.m_pObject;
      return record;
    }
    [SpecialName]
    public unsafe void op_Assign(OdBaseObjectPtr* pObject)
    {
      OdRxObject* rxObject;
      // Takes the first 8-byte field of the smart-pointer struct as the object pointer. release()
      // happens unconditionally before internalQueryX is called.
      rxObject = (OdRxObject*)(*(long*)pObject);
      release();
      internalQueryX(rxObject);
      GC.KeepAlive(this);
      return;
    }
    [SpecialName]
    public unsafe void op_Assign(LineStyleRecordPtr* pObject)
    {
      OdDgLineStyleTableRecord* record;
      record = (OdDgLineStyleTableRecord*)(*(long*)pObject);
      assign(record);
      // Keeps this handle reachable until the assignment returns.
      GC.KeepAlive(this);
      return;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool isValid()
    {
      int valid;
      // True exactly when m_pObject is non-null. After the default constructor, or after assigning
      // a null record, it returns false.
      if (this.m_pObject != null)
      {
        valid = 1;
      }
      else
      {
        valid = 0;
      }
      bool result;
      result = (valid != 0);
      return result;
    }
    protected unsafe OdDgLineStyleTableRecord* m_pObject;
    public unsafe LineStyleRecordHandle(OdDgLineStyleTableRecord* pObject)
    {
      // Unlike the default constructor, this one calls internalAddRef on the given pointer, with
      // no null check beforehand.
      this.m_pObject = pObject;
      internalAddRef();
      return;
    }
    public unsafe LineStyleRecordHandle()
    {
      this.m_pObject = null;
      return;
    }
  };
}
