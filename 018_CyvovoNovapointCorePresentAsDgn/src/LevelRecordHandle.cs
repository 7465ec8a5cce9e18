/*
 * Holds one native level-table record pointer. Typed assignments go through assign, which is
 * skipped when the pointer is unchanged and otherwise calls release(), stores the new pointer and
 * calls internalAddRef. Base-object assignments call release and then hand the object to
 * internalQueryX. The pointer constructor calls internalAddRef at once, while the default
 * constructor starts empty.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
  public partial class LevelRecordHandle : IDisposable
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
    public unsafe OdDgLevelTableRecord* GetObject()
    {
      OdDgLevelTableRecord* record;
      record = this.m_pObject;
      return record;
    }
    [SpecialName]
    public unsafe OdDgLevelTableRecord* op_MemberSelection()
    {
      OdDgLevelTableRecord* record;
      record = this.m_pObject;
      return record;
    }
    [SpecialName]
    public unsafe OdDgLevelTableRecord* op_Implicit()
    {
      OdDgLevelTableRecord* record;
      record = this.m_pObject;
      return record;
    }
    [SpecialName]
    public unsafe void op_Assign(OdDgLevelTableRecord* pObject)
    {
      assign(pObject);
      return;
    }
    [SpecialName]
    public unsafe void op_Assign(OdBaseObjectPtr* pObject)
    {
      OdRxObject* rxObject;
      // Reads the first 8-byte field of the base smart-pointer struct as an OdRxObject pointer.
      // release() runs first with no comparison against the current pointer, so reassigning the
      // same object still releases before internalQueryX receives it.
      rxObject = (OdRxObject*)(*(long*)pObject);
      release();
      internalQueryX(rxObject);
      GC.KeepAlive(this);
      return;
    }
    [SpecialName]
    public unsafe void op_Assign(LevelRecordPtr* pObject)
    {
      OdDgLevelTableRecord* record;
      // Uses the same layout read as above, but treats the result directly as a level record and
      // sends it through the equality-checked assign.
      record = (OdDgLevelTableRecord*)(*(long*)pObject);
      assign(record);
      GC.KeepAlive(this);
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
    private unsafe void assign(OdDgLevelTableRecord* pObject)
    {
      if (this.m_pObject != pObject)
      {
        release();
        this.m_pObject = pObject;
        internalAddRef();
      }
      return;
    }
    #endregion
    protected unsafe OdDgLevelTableRecord* m_pObject;
    public unsafe LevelRecordHandle(OdDgLevelTableRecord* pObject)
    {
      this.m_pObject = pObject;
      internalAddRef();
      return;
    }
    public unsafe LevelRecordHandle()
    {
      this.m_pObject = null;
      return;
    }
  };
}
