/*
 * Wraps a raw pointer to a native IPriveLiaException, stored exactly as passed in, and runs
 * OnDispose only when Dispose is called explicitly.
 */
namespace structure {
  using System;
  using CyvoVo.Novapoint.DomainSupport.Structure;
  partial class CStructureBaseExceptionWrapper : IPriveLiaExceptionWrapper, IDisposable {
    private unsafe IPriveLiaException* m_pWrappedException;
    public unsafe CStructureBaseExceptionWrapper(IPriveLiaException* wrappedException) {
      this.m_pWrappedException = wrappedException;
    }
    protected virtual void Dispose(bool A_0) {
      if (A_0) { this.OnDispose(); }
    }
    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
