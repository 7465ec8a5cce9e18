/*
 * Wraps native geopackage objects in disposable managed classes, most of which keep one native
 * pointer in m_impl and free it through the Dispose pattern. InitLibrary holds one static instance
 * that EnsureInit creates on demand, and disposing it calls OGRCleanupAll. Each public Dispose()
 * runs Dispose(true) and then suppresses finalization. FeatureCatalogWrapper also builds a folder
 * path under local application data from an owner and a producer name.
 */
namespace Cyvovo.Beldalio.Core.IO.Geopackage;
public unsafe class InitLibrary : System.IDisposable
{
  protected static Cyvovo.Beldalio.Core.IO.Geopackage.InitLibrary m_ins;
  private void Release()
  {
    Module1.OGRCleanupAll();
  }
  private void Destroy()
  {
    Module1.OGRCleanupAll();
  }
  public static void EnsureInit()
  {
    // Only the first call creates the instance; later calls leave m_ins unchanged.
    if (null == m_ins)
    {
      m_ins = new InitLibrary();
    }
  }
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
  {
    // Both branches end in OGRCleanupAll, either directly or through Release.
    if (A_0)
    {
      Module1.OGRCleanupAll();
    }
    else
    {
      Release();
    }
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
}
public unsafe partial class OptionsWrapper : System.IDisposable
{
  protected global::Options* m_impl;
  public OptionsWrapper()
  {
    m_impl = null;
  }
  private void Destroy()
  {
    aes();
  }
  public nint Ptr
  {
    get
    {
      // Exposes the raw native address, which is zero while m_impl is null, as the constructor
      // leaves it.
      var r = new System.IntPtr((void*)m_impl);
      return r;
    }
  }
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
  {
    if (A_0)
    {
      aes();
    }
    else
    {
      aes();
    }
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
}
public unsafe class WriterWraper : System.IDisposable
{
  protected global::Writer* m_impl;
  private void Release()
  {
    var r = m_impl;
    // The null check and the reset of m_impl make a second Release, such as a repeated Dispose,
    // free the native block at most once.
    if (r != null)
    {
      Module1.delete((void*)r, 8ul);
      m_impl = null;
    }
  }
  private void Destroy()
  {
    Release();
  }
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
  {
    if (A_0)
    {
      Release();
    }
    else
    {
      Release();
    }
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
}
public unsafe class FeatureCatalogWrapper : System.IDisposable
{
  protected global::FeatureCatalog* m_impl;
  public FeatureCatalogWrapper()
  {
    // Allocates 32 bytes and initializes them through xz. If xz throws, v stays false and the
    // finally block frees the raw block. A null allocation leaves m_impl null.
    var r = (global::FeatureCatalog*)Module1.@new(32ul);
    bool v = false;
    global::FeatureCatalog* t;
    try
    {
      t = r != null ? (global::FeatureCatalog*)global::Module1.xz(r) : null;
      v = true;
    }
    finally
    {
      if (!v)
        Module1.delete((void*)r, 32ul);
    }
    m_impl = t;
  }
  private void Release()
  {
    global::FeatureCatalog* r;
    var t = m_impl;
    if (t != null)
    {
      r = t;
      // ya runs on the object before its block is freed with the same 32-byte size used at
      // allocation.
      Module1.ya(r);
      Module1.delete((void*)r, 32ul);
      m_impl = null;
    }
  }
  private void Destroy()
  {
    Release();
  }
  public static System.String GetInstalledDir(System.String owner, System.String producer)
  {
    // With owner "A" and producer "B", the result is the LocalApplicationData folder, then A, B
    // and Typeregistre. The folder is neither created nor checked, and a null owner or producer
    // makes Path.Combine throw ArgumentNullException.
    var typereg = "Typeregistre";
    return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), owner, producer, typereg);
  }
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
  {
    if (A_0)
    {
      Release();
    }
    else
    {
      Release();
    }
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
}
public unsafe partial class ReaderWrapper : System.IDisposable
{
  protected global::Reader* m_impl;
  private void Destroy()
  {
    aff();
  }
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
  {
    // Both branches call aff, so cleanup is the same whether or not Dispose is called with true.
    if (A_0)
    {
      aff();
    }
    else
    {
      aff();
    }
  }
  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
}
