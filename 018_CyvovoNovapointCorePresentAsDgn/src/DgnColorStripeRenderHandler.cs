/*
 * Renders colour-stripe attributes into a DGN target by preparing native state rather than
 * emitting geometry. BeginRendering has the target create a level with the stripe colour, stores
 * it in m_level and then calls createColorStripeSymbol. EndRendering drops the target and sets
 * each native handle back to null. The vertex and primitive callbacks return at once.
 * Dispose(true) tears down the handler, the base class and the three handle fields in turn.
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
  public partial class DgnColorStripeRenderHandler : ColorStripeRenderHandlerBase
  {
    #region reciprocal cleanup
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        // Each step sits in the finally of the one before, so the base disposal and every handle
        // disposal still run if an earlier step throws. The order is handler, base, m_dep2Symbol,
        // m_symbolPattern, then m_level.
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
            try
            {
              ((IDisposable)m_dep2Symbol).Dispose();
            }
            finally
            {
              try
              {
                ((IDisposable)m_symbolPattern).Dispose();
              }
              finally
              {
                ((IDisposable)m_level).Dispose();
              }
            }
          }
        }
      }
      else
      {
        // The false branch never touches the handle fields; only FinalizeHandler and the base
        // class run.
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
    protected DgnRenderTarget m_renderTarget;
    protected readonly LevelRecordHandle m_level;
    protected readonly PatternLinkageHandle m_symbolPattern;
    protected readonly DepLinkageIdHandle m_dep2Symbol;
    public unsafe override void BeginRendering(IRenderTarget renderTarget)
    {
      object target;
      DgnRenderTarget dgnTarget;
      LevelRecordHandle level;
      OdDgLevelTableRecord* levelRecord;
      Color color;
      target = renderTarget;
      // renderTarget must be a DgnRenderTarget: otherwise the as-cast gives null and the
      // createLevel call below dereferences it.
      dgnTarget = target as DgnRenderTarget;
      this.m_renderTarget = dgnTarget;
      level = null;
      color = base.m_ColorStripeAttributes.Color;
      this.m_renderTarget.createLevel(ref level, this, color, true);
      try
      {
        levelRecord = level.op_Implicit();
        // The record is copied into m_level, which calls internalAddRef on it, before the
        // temporary handle is disposed. If this step fails, the catch disposes the temporary and
        // rethrows.
        this.m_level.op_Assign(levelRecord);
      }
      catch
      {
        level.Dispose();
        throw;
      }
      level.Dispose();
      level = null;
      // Runs only after m_level already holds the newly created level.
      this.createColorStripeSymbol();
      return;
    }
    public unsafe override void EndRendering()
    {
      this.m_renderTarget = null;
      // Assigning null releases whatever each handle holds and leaves it null. A handle that is
      // already null is left as is, because assign skips equal pointers.
      this.m_level.op_Assign((OdDgLevelTableRecord*)null);
      this.m_symbolPattern.op_Assign((OdDgPatternLinkage*)null);
      this.m_dep2Symbol.op_Assign((OdDgDepLinkageElementId*)null);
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
        return "Dgn ColorStripe render handler";
      }
    }
  };
}
