using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using App=Cyvovo.Novapoint.Core.UI.Rendering.Application;
using Text=Cyvovo.Novapoint.Core.UI.Text;

namespace Cyvovo.Novapoint.Core.PresentAs
{
  internal partial class DwgPresenter : UI.IPresenter, IDisposable
  {
    #region Cleanup
    private void Release()
    {
      dtor();
    }
    private unsafe void dtor()
    {
      // A zero pointer means the table was never obtained, so only non-zero tables are deleted.
      // Text styles, block table records and dimension styles are symbol tables, while raster
      // image definitions are a dictionary, and each is cast to its own type before delete.
      if (m_TextStyles != IntPtr.Zero)
      {
        OdDbSymbolTable* textStyles = (OdDbSymbolTable*)m_TextStyles.ToPointer();
        textStyles->delete(0);
      }
      if (m_RasterImageDefs != IntPtr.Zero)
      {
        OdDbDictionary* rasterImageDefs = (OdDbDictionary*)m_RasterImageDefs.ToPointer();
        rasterImageDefs->delete(0);
      }
      if (m_BlockTableRecords != IntPtr.Zero)
      {
        OdDbSymbolTable* blkTbl = (OdDbSymbolTable*)m_BlockTableRecords.ToPointer();
        blkTbl->delete(0);
      }
      if (m_DimensionStyles != IntPtr.Zero)
      {
        OdDbSymbolTable* aSymTbl = (OdDbSymbolTable*)m_DimensionStyles.ToPointer();
        aSymTbl->delete(0);
      }
      // Keeps this instance reachable until all four native deletes have returned, so the
      // collector cannot reclaim it while its pointer fields are still in use.
      GC.KeepAlive(this);
    }
    #endregion

    #region IPresenter methods
    #region Properties
    public virtual UI.PreviewMode PreviewAs
    {
      get
      {
        return m_PreviewMode;
      }
      set
      {
        m_PreviewMode = value;
      }
    }

    public virtual string DrawingState
    {
      get
      {
        return m_DrawingState;
      }
      set
      {
        m_DrawingState = value;
      }
    }

    public virtual UI.PresenterOption Option
    {
      get
      {
        return m_presenterOption;
      }
      set
      {
        m_presenterOption = value;
      }
    }
    #endregion

    #region Drawing methods

    public virtual void RestoreActiveLayer()
    {
      // Cleared to empty rather than null, which ActiveLayerId treats the same, so later lookups
      // return to the topic layer.
      m_ActiveLayer = "";
    }

    public virtual void DrawPolygon(List<Point3D> points)
    {
    }

    public virtual void DrawHatch(List<Point3D> boundary, UI.HatchSetting setting)
    {
      // A single boundary is drawn through the overload with an empty second list.
      DrawHatch(boundary, new List<List<Point3D>>(), setting);
    }
    #endregion
    #endregion

    #region MapAsDWG methods
    #region Properties
    /// <summary>
    /// Sets the options for presenting.
    /// </summary>
    public PresentAsDwgOptions Options
    {
      set
      {
        m_Options = value;
      }
    }

    /// <summary>
    /// Sets the DwgDatabase to be used for presenting items.
    /// </summary>
    public IntPtr DataBase
    {
      set
      {
        m_Database = value;
      }
    }

    /// <summary>
    /// Sets the topic layer to present objects on.
    /// </summary>
    public string LayerHandle
    {
      set
      {
        m_Layer = value;
      }
    }

    /// <summary>
    /// Gets/Sets the flag to specify if to update layer color during present.
    /// </summary>
    public bool UpdateLayerColor
    {
      // Marshals the bool as one byte in both directions.
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return m_updateLayerColor;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        m_updateLayerColor = value;
      }
    }
    #endregion
    #endregion

    #region Novapoint methods
    /// <summary>
    /// Gets active dwg database
    /// </summary>
    protected unsafe OdDbDatabase* ActiveDatabase()
    {
      return (OdDbDatabase*)m_Database.ToPointer();
    }

    /// <summary>
    /// Gets active layer Id
    /// </summary>
    /// <param name="d">Active layer Id</param>
    protected unsafe OdDbObjectId* ActiveLayerId(OdDbObjectId* d)
    {
      // A null or empty active layer falls back to the topic layer handle, so objects land on
      // m_Layer until an active layer is set.
      if (string.IsNullOrEmpty(m_ActiveLayer))
      {
        GetIdFromHandle(d, m_Layer);
        // The caller provides the id storage in d, which is filled in place and returned for
        // chaining.
        return d;
      }

      GetIdFromHandle(d, m_ActiveLayer);
      return d;
    }

    /// <summary>
    /// Gets mtext horizontal alignment mode from presenting text alignment type.
    /// </summary>
    /// <param name="type">Text alignment type.</param>
    /// <returns>Horizontal text mode.</returns>
    protected OdDb.TextHorzMode GetHorizontalMode(UI.FontStyleAttributes.AlignmentType type)
    {
      switch (type)
      {
        case UI.FontStyleAttributes.AlignmentType.topLeft:
        case UI.FontStyleAttributes.AlignmentType.middleLeft:
        case UI.FontStyleAttributes.AlignmentType.bottomLeft:
        // Text along an arrow or line starts at its left end, like the left-aligned cases.
        case UI.FontStyleAttributes.AlignmentType.textAlongArrow:
        case UI.FontStyleAttributes.AlignmentType.textAlongLine:
          return OdDb.TextHorzMode.kTextLeft;

        case UI.FontStyleAttributes.AlignmentType.topCenter:
        case UI.FontStyleAttributes.AlignmentType.middleCenter:
        case UI.FontStyleAttributes.AlignmentType.bottomCenter:
        // Text along an arc or curve is centred horizontally.
        case UI.FontStyleAttributes.AlignmentType.textAlongArc:
        case UI.FontStyleAttributes.AlignmentType.textAlongCurve:
          return OdDb.TextHorzMode.kTextCenter;

        case UI.FontStyleAttributes.AlignmentType.topRight:
        case UI.FontStyleAttributes.AlignmentType.middleRight:
        case UI.FontStyleAttributes.AlignmentType.bottomRight:
        // Reversed arrow and line text is anchored at its right end.
        case UI.FontStyleAttributes.AlignmentType.textAlongReversedArrow:
        case UI.FontStyleAttributes.AlignmentType.textAlongReversedLine:
          return OdDb.TextHorzMode.kTextRight;
      }

      // Any alignment not listed above falls back to left.
      return OdDb.TextHorzMode.kTextLeft;
    }

    /// <summary>
    /// Gets mtext vertical alignment mode from presenting text alignment type.
    /// </summary>
    /// <param name="type">Text alignment type.</param>
    /// <returns>Vertical text mode.</returns>
    protected OdDb.TextVertMode GetVerticalMode(UI.FontStyleAttributes.AlignmentType type)
    {
      switch (type)
      {
        case UI.FontStyleAttributes.AlignmentType.topLeft:
        case UI.FontStyleAttributes.AlignmentType.topCenter:
        case UI.FontStyleAttributes.AlignmentType.topRight:
          return OdDb.TextVertMode.kTextTop;

        case UI.FontStyleAttributes.AlignmentType.middleLeft:
        case UI.FontStyleAttributes.AlignmentType.middleCenter:
        case UI.FontStyleAttributes.AlignmentType.middleRight:
          return OdDb.TextVertMode.kTextVertMid;

        case UI.FontStyleAttributes.AlignmentType.bottomLeft:
        case UI.FontStyleAttributes.AlignmentType.bottomCenter:
        case UI.FontStyleAttributes.AlignmentType.bottomRight:
          return OdDb.TextVertMode.kTextBottom;
      }

      // The textAlong types have no vertical case, so they sit on the baseline, as does any
      // alignment not listed.
      return OdDb.TextVertMode.kTextBase;
    }

    /// <summary>
    /// Checks if a text style exist in database.
    /// </summary>
    /// <param name="name">Text style name.</param>
    [return: MarshalAs(UnmanagedType.U1)]
    protected unsafe bool IsTextStyleExist(OdString* name)
    {
      // The lookup runs against the cached text style table, not the database itself.
      return IsExist(name, m_TextStyles.ToPointer());
    }

    /// <summary>
    /// Gets text style id.
    /// </summary>
    /// <param name="d">Text style Id.</param>
    /// <param name="name">Text style name.</param>
    protected unsafe OdDbObjectId* GetTextStyleId(OdDbObjectId* d, OdString* name)
    {
      GetObjectId(d, name, m_TextStyles.ToPointer());
      return d;
    }

    /// <summary>
    /// Checks if a dimension style exist in database.
    /// </summary>
    /// <param name="name">Dimension style name.</param>
    [return: MarshalAs(UnmanagedType.U1)]
    protected unsafe bool IsDimensionStyleExist(OdString* name)
    {
      return IsExist(name, m_DimensionStyles.ToPointer());
    }

    /// <summary>
    /// Gets dimension style id.
    /// </summary>
    /// <param name="d">Dimension style Id.</param>
    /// <param name="name">Dimension style name.</param>
    protected unsafe OdDbObjectId* GetDimensionStyleId(OdDbObjectId* d, OdString* name)
    {
      // Fills d in place from the cached dimension style table and returns it.
      GetObjectId(d, name, m_DimensionStyles.ToPointer());
      return d;
    }

    /// <summary>
    /// Checks if a RasterImageDef exist in database.
    /// </summary>
    /// <param name="name">RasterImageDef name.</param>
    [return: MarshalAs(UnmanagedType.U1)]
    protected unsafe bool IsRasterImageDefExist(OdString* name)
    {
      return IsExist(name, m_RasterImageDefs.ToPointer());
    }

    /// <summary>
    /// Gets RasterImageDef id.
    /// </summary>
    /// <param name="d">RasterImageDef Id.</param>
    /// <param name="name">RasterImageDef name.</param>
    protected unsafe OdDbObjectId* GetRasterImageDef(OdDbObjectId* d, OdString* name)
    {
      GetObjectId(d, name, m_RasterImageDefs.ToPointer());
      return d;
    }
    #endregion

    #region Cpp Methods

    #region Private Intenal functions
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
    {
      // The disposing flag is not read, so disposal and finalization release the native tables in
      // the same way.
      dtor();
    }

    public void Dispose()
    {
      Dispose( true );
      // The native tables are already released, so finalization is no longer needed.
      GC.SuppressFinalize( this );
    }
    #endregion

    #endregion

    #region Private Members
    private PresentAsDwgOptions m_Options;
    private UI.PresenterOption m_presenterOption;
    private Color m_Color;
    private UI.PreviewMode m_PreviewMode;
    private string m_DrawingState;
    private double m_LineWeight;
    private string m_Layer;
    private string m_ActiveLayer;
    private IntPtr m_Database;
    private IntPtr m_TextStyles;
    private IntPtr m_RasterImageDefs;
    private IntPtr m_BlockTableRecords;
    private IntPtr m_DimensionStyles;
    private MapAsDwg m_MapAsDwg;
    private bool m_updateLayerColor;
    private bool m_isInWorldUnit;
    #endregion
  }
}
