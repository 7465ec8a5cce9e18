/*
 * Wraps a native raster layer pointer as an IObjectBase, so identity, hashing and ordering all go
 * by the pointer's address. Disposing only clears the stored pointer, after which valid() returns
 * false and IntPtr reads zero.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
  public sealed unsafe partial class RasterLayerRef : IObjectBase, IDisposable
  {
    /// <summary>
    /// Every member below reads this address; it starts null until something assigns it.
    /// </summary>
    private unsafe mwGIS.RasterLayer* _referenced;

    private void DisposeUnManaged()
    {
      ReleaseField();
    }

    /// <summary>
    /// Drops the held native layer reference; the wrapper then reads as not valid.
    /// </summary>
    private void ReleaseField()
    {
      _referenced = null;
    }

    /// <summary>
    /// True while a native layer is referenced.
    /// </summary>
    public bool valid()
    {
      return null != _referenced;
    }

    public IntPtr IntPtr { get => (IntPtr)(void*)_referenced; }

    public unsafe mwGIS.RasterLayer* GetRasterLayerPointer()
    {
      return _referenced;
    }


    /// <summary>
    /// Reads the pointer as a long, so two wrappers holding the same address hash alike, which
    /// matches Equals.
    /// </summary>
    public override int GetHashCode()
    {
      fixed (mwGIS.RasterLayer** pThis = &_referenced)
      {
        return ((long)*(IntPtr*)pThis).GetHashCode();
      }
    }

    /// <summary>
    /// Orders by address read as a signed long; an argument whose runtime type is not exactly
    /// RasterLayerRef throws ArgumentException.
    /// </summary>
    public int CompareTo(IObjectBase irhs)
    {
      if (irhs.GetType() == typeof(RasterLayerRef))
        fixed (mwGIS.RasterLayer** pThis = &_referenced, pRhs = &(irhs as RasterLayerRef)._referenced)
        {
          return ((long)*(IntPtr*)pThis).CompareTo((long)*(IntPtr*)pRhs);
        }

      throw new ArgumentException("object is not a MWRefPtr<" + typeof(RasterLayerRef) + ">");
    }

    /// <summary>
    /// Returns false rather than throwing for null or an argument of another type.
    /// </summary>
    public bool Equals(IObjectBase irhs)
    {
      if (irhs != null && irhs.GetType() == typeof(RasterLayerRef))
        fixed (mwGIS.RasterLayer** pThis = &_referenced, pRhs = &(irhs as RasterLayerRef)._referenced)
        {
          return ((long)*(IntPtr*)pThis).Equals((long)*(IntPtr*)pRhs);
        }
      return false;
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
      DisposeUnManaged();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
