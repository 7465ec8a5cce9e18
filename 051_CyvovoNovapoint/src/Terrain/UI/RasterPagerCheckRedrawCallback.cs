/*
 * Holds native pointers to a raster pager, a tracked node and a load callback; disposing clears
 * the pager pointer and frees the callback through Module1.delete.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Terrain.UI
{
  public class RasterPagerCheckRedrawCallback : OsgCheckRedrawCallback, IDisposable
  {
    #region Public
    public unsafe mwCache.cr* _rasterPager;
    public unsafe osg.Node* _nodeToTrack;
    public unsafe TerrainRequestLoaded* _requestLoadedCallback;
    public uint _frameCounter;
    public string _prefixMsg;
    #endregion

    unsafe private void ReleaseResources()
    {
      // The pager pointer is only set to null here, while the callback pointer is passed to
      // Module1.delete.
      _rasterPager = null;
      Module1.delete(_requestLoadedCallback, 4);
      ReleaseUnmanagedResources();
    }
    void ReleaseUnmanagedResources()
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      // Only Dispose(true) releases the callback; the false path runs just
      // ReleaseUnmanagedResources.
      if (A_0)
        ReleaseResources();
      else
        ReleaseUnmanagedResources();
    }

    public sealed override void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
