/*
 * Holds a pointer to a native CProject, starting null, and forwards calls on it to Module1;
 * Dispose goes through OnDispose to WDispose(false), while public WDispose calls WDispose(true).
 */
namespace structure {
  using System;
  using CyvoVo.Novapoint.DomainSupport.Structure;
  public partial class Project : IDisposable {
    private bool m_disposed = false;
    /// <summary>
    /// Defaults to true; DoNotFreeUnmanagedResources clears it and FreeUnmanagedResources sets it
    /// again.
    /// </summary>
    private bool m_bdeleteUnmanaged = true;
    private unsafe CProject* m_native = null;
    public unsafe bool ReadRecentUsedFiles() { return Module1.ley(this.m_native); }
    private void OnDispose() => this.WDispose(false);
    public void WDispose() {
      this.WDispose(true);
      GC.SuppressFinalize(this);
    }
    public unsafe CProject* Native { get => this.m_native; }
    public void DoNotFreeUnmanagedResources() => this.m_bdeleteUnmanaged = false;
    public void FreeUnmanagedResources() => this.m_bdeleteUnmanaged = true;
    protected virtual void Dispose(bool A_0) {
      if (A_0) { this.OnDispose(); }
    }
    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
