/*
 * Prepares a DGN level for line rendering. BeginRendering binds to a DgnRenderTarget, has it
 * create a level coloured from the line attributes, and keeps that level in m_level until
 * EndRendering sets it back to null. The primitive and vertex callbacks return without doing
 * anything, and both sub-handler factories return null. Dispose(true) runs the handler teardown,
 * then the base class, then disposes m_level.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
  /// <summary>
  /// Has the same level set-up as the colour-stripe handler, but keeps a single native handle and
  /// has no symbol step after the level is created.
  /// </summary>
  public class DgnLineRenderHandler : LineRenderHandlerBase
  {
    #region reciprocal cleanup
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        // Nested finally blocks make sure base.Dispose and the m_level disposal run even if
        // DestroyHandler throws.
        try
        {
          DestroyHandler();
        }
        finally
        {
          try
          {
            base.Dispose(true);
          }
          finally
          {
            ((IDisposable)m_level).Dispose();
          }
        }
      }
      else
      {
        // With a false argument m_level is not disposed; only FinalizeHandler and the base class
        // run.
        try
        {
          FinalizeHandler();
        }
        finally
        {
          base.Dispose(false);
        }
      }
      return;
    }
    private void FinalizeHandler()
    {
      return;
    }
    private void DestroyHandler()
    {
      FinalizeHandler();
      return;
    }
    #endregion

    protected override SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler()
    {
      SymbolRenderHandlerBase handler;
      handler = null;
      return handler;
    }
    protected override TextRenderHandlerBase createNewInstanceOfTextRenderHandler()
    {
      TextRenderHandlerBase handler;
      handler = null;
      return handler;
    }
    public unsafe override void BeginRendering(IRenderTarget renderTarget)
    {
      object target;
      DgnRenderTarget dgnTarget;
      LevelRecordHandle level;
      OdDgLevelTableRecord* levelRecord;
      Color color;
      target = renderTarget;
      // If renderTarget is not a DgnRenderTarget, m_renderTarget becomes null and the createLevel
      // call below fails on it.
      dgnTarget = target as DgnRenderTarget;
      this.m_renderTarget = dgnTarget;
      level = null;
      color = this.m_LineAttributes.Color;
      this.m_renderTarget.createLevel(ref level, this, color, true);
      try
      {
        levelRecord = level.op_Implicit();
        // The record reaches m_level before the temporary handle is disposed. A failure here
        // disposes the temporary before rethrowing.
        this.m_level.op_Assign(levelRecord);
      }
      catch
      {
        level.Dispose();
        throw;
      }
      level.Dispose();
      level = null;
      return;
    }
    public unsafe override void EndRendering()
    {
      this.m_renderTarget = null;
      // Releases the held level through assign; calling this again while the handle is already
      // null changes nothing.
      this.m_level.op_Assign((OdDgLevelTableRecord*)null);
      return;
    }
    public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
    {
      return;
    }
    public override void vertex2D(double x, double y)
    {
      return;
    }
    public override void vertex3D(double x, double y, double z)
    {
      return;
    }
    public override void vertex3DWithUndefinedZ(double x, double y, double z)
    {
      return;
    }
    public override void vertex4D(double x, double y, double z, double w)
    {
      return;
    }
    public override void index(uint i)
    {
      return;
    }
    public override void endDrawPrimitive()
    {
      return;
    }
    public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
    {
      return;
    }
    public override string Description
    {
      get
      {
        return "Dgn Line render handler";
      }
    }
    protected DgnRenderTarget m_renderTarget;
    protected readonly LevelRecordHandle m_level;
  };
}
