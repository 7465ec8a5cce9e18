/*
 * Holds one native pattern-linkage pointer. Both assignment forms end in assign. When the new
 * pointer differs from the current one, assign calls release(), stores the new pointer and calls
 * internalAddRef(); when it is the same, assign does nothing. isValid reports whether the pointer
 * is non-null, and Dispose(true) calls release().
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
  public partial class PatternLinkageHandle : IDisposable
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
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool isValid()
    {
      int valid;
      // The int flag is converted back to bool, which gives the same result as m_pObject != null.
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
    private unsafe void assign(OdDgPatternLinkage* pObject)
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
    protected unsafe OdDgPatternLinkage* m_pObject;
    public unsafe PatternLinkageHandle()
    {
      this.m_pObject = null;
      return;
    }
    public unsafe OdDgPatternLinkage* GetObject()
    {
      OdDgPatternLinkage* linkage;
      linkage = this.m_pObject;
      return linkage;
    }
    [SpecialName]
    public unsafe OdDgPatternLinkage* op_MemberSelection()
    {
      OdDgPatternLinkage* linkage;
      linkage = this.m_pObject;
      return linkage;
    }
    [SpecialName]
    public unsafe void op_Assign(OdDgPatternLinkage* pObject)
    {
      assign(pObject);
      return;
    }
    [SpecialName]
    public unsafe void op_Assign(PatternLinkagePtr* pObject)
    {
      OdDgPatternLinkage* linkage;
      // Reads the first 8-byte field of the smart-pointer struct as the linkage pointer before the
      // equality-checked assign.
      linkage = (OdDgPatternLinkage*)(*(long*)pObject);
      assign(linkage);
      GC.KeepAlive(this);
      return;
    }
  };
}
