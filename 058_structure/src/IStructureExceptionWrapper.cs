/*
 * Abstract exception base whose subclasses supply the message parts and the unmanaged-resource
 * controls; its private OnDispose is empty, so unless a subclass overrides Dispose(bool), Dispose
 * only suppresses finalization.
 */
namespace structure {
  using System;
  using CyvoVo.Novapoint.DomainSupport.Structure;
  public abstract class IStructureExceptionWrapper : Exception, IDisposable {
    public abstract String What();
    public abstract String Consequences();
    public abstract String Solution();
    public abstract String DetailedInformation();
    public abstract void WDispose();
    public abstract void DoNotFreeUnmanagedResources();
    public abstract void FreeUnmanagedResources();
    private void OnDispose() { }
    public IStructureExceptionWrapper() { }
    protected virtual void Dispose(bool A_0) {
      if (A_0) { this.OnDispose(); }
    }
    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
