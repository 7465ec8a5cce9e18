/*
 * Describes the TinSurfaceDesign task: eight input properties for building or modifying a TIN
 * surface, seven of them feature queries and one a boolean. The property definitions are created
 * by field initializers, so they exist as soon as the object is constructed, and
 * InitializeDefinition only collects them into a TaskTypeDefinition. Each query input is exposed
 * twice, once as an obsolete QuadriFeatureQuery accessor and once as a QuadriSelection accessor,
 * and both are keyed by the same definition object. Members are protected, so subclasses can reuse
 * the keys and definitions.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Task Serializer for the Tin Surface specific tasks (Creation, surface modification)
  /// </summary>
  public class TinSurfaceTaskSerializer : SurfacePatchTaskSerializer
  {
    protected readonly string NAME = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TinSurfaceTaskSerializer_NAME;
    protected readonly string DESCRIPTION = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TinSurfaceTaskSerializer_DESCRIPTION;

    // Tag attribute used to identify task in the properties file
    protected const string TAG = "TinSurfaceDesign";

    // Task properties
    protected const string BREAKLINES_PROPERTY = "VHA Input.FeatureQuery.Breaklines";
    /// <summary>
    /// Each key is passed as the first argument of one definition below; changing a string changes
    /// the name given to that definition.
    /// </summary>
    protected const string CONTOURLINES_PROPERTY = "Input.FeatureQuery.ContourLines";
    protected const string EXCLUDELINES_PROPERTY = "Input.FeatureQuery.ExcludeLines";
    protected const string INNERBOUNDARY_PROPERTY = "Input.FeatureQuery.InnerBoundary";
    protected const string NONDESTRUCTIVE_PROPERTY = "Input.Boundaries.NonDestructive";
    protected const string OUTERBOUNDARY_PROPERTY = "Input.FeatureQuery.OuterBoundary";
    protected const string POINTS_PROPERTY = "Input.FeatureQuery.Points";
    protected const string SWAPEDGES_PROPERTY = "SWAPEDGES";

    /// <summary>
    /// Instance field initializers run before the base constructor, so all eight definitions exist
    /// before InitializeDefinition can be called, even if a base constructor calls it. Each
    /// serializer instance holds its own definition objects.
    /// </summary>
    protected TaskPropertyDefinition m_BoundariesNonDestructivePropertyDef = new TaskPropertyDefinition(
      NONDESTRUCTIVE_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.NONDESTRUCTIVE_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.NONDESTRUCTIVE_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

    protected TaskPropertyDefinition m_BreakLinesPropertyDef = new TaskPropertyDefinition(
      BREAKLINES_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.BREAKLINES_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.BREAKLINES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    protected TaskPropertyDefinition m_ContourLinesPropertyDef = new TaskPropertyDefinition(
      CONTOURLINES_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CONTOURLINES_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CONTOURLINES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    protected TaskPropertyDefinition m_ExcludeLinesPropertyDef = new TaskPropertyDefinition(
      EXCLUDELINES_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.EXCLUDELINES_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.EXCLUDELINES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    protected TaskPropertyDefinition m_InnerBoundariesPropertyDef = new TaskPropertyDefinition(
      INNERBOUNDARY_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.INNERBOUNDARY_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.INNERBOUNDARY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    protected TaskPropertyDefinition m_OuterBoundariesPropertyDef = new TaskPropertyDefinition(
      OUTERBOUNDARY_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTERBOUNDARY_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTERBOUNDARY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    /// <summary>
    /// The points input uses caption and description resources specific to the TIN surface task
    /// rather than shared point resources.
    /// </summary>
    protected TaskPropertyDefinition m_PointsPropertyDef = new TaskPropertyDefinition(
      POINTS_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.POINTS_TIN_SURFACE_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.POINTS_TIN_SURFACE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    /// <summary>
    /// Declared with NormalInputQuery, like the line and boundary inputs, so swap edges are given
    /// as a feature selection.
    /// </summary>
    protected TaskPropertyDefinition m_SwapEdgesPropertyDef = new TaskPropertyDefinition(
      SWAPEDGES_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.SWAPEDGES_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.SWAPEDGES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

    #region protected/internal methods
    /// <summary>
    /// Initalizes task definition
    /// </summary>
    protected override TaskTypeDefinition InitializeDefinition()
    {
      // A capacity of 8 matches the eight definitions added below; the add order is the order
      // handed to TaskTypeDefinition.
      var properties = new List<TaskPropertyDefinition>(8);
      properties.Add(m_PointsPropertyDef);
      properties.Add(m_BreakLinesPropertyDef);
      properties.Add(m_ContourLinesPropertyDef);
      properties.Add(m_ExcludeLinesPropertyDef);
      properties.Add(m_OuterBoundariesPropertyDef);
      properties.Add(m_InnerBoundariesPropertyDef);
      // This is the only non-query input; it is read through GetBooleanProperty rather than the
      // selection accessors.
      properties.Add(m_BoundariesNonDestructivePropertyDef);
      properties.Add(m_SwapEdgesPropertyDef);

      // TAG identifies the task type; the name and description passed here are fixed literals.
      return new TaskTypeDefinition(TAG,
                                    "TinSurface",
                                    "Task of designing a TinSurface", properties);
    }

    #endregion protected/internal methods

    #region public properties

    /// <summary>
    /// Non destructive boundaries. Confine the tin surface to the area within these boundaries, but preserve existing
    /// triangles.
    /// </summary>
    public bool BoundariesNonDestructive
    {
      get
      {
        bool? f = GetBooleanProperty(m_BoundariesNonDestructivePropertyDef);
        // A missing value reads as true, so boundaries are non-destructive by default; only an
        // explicit false, stored by the setter, turns this off.
        return f.HasValue ? f.Value : true;
      }
      // The setter always stores a value, so after any assignment the getter no longer falls back
      // to the default of true.
      set { SetBooleanProperty(m_BoundariesNonDestructivePropertyDef, value); }
    }

    /// <summary>
    /// Break lines
    /// </summary>
    [Obsolete("Use BreakLineSelection instead")]
    public QuadriFeatureQuery BreakLines
    {
      // Both this obsolete QuadriFeatureQuery accessor and BreakLineSelection pass
      // m_BreakLinesPropertyDef, so they address the same task property through two different base
      // class accessors.
      get { return GetSelectionProperty(m_BreakLinesPropertyDef); }
      set { SetSelectionProperty(m_BreakLinesPropertyDef, value); }
    }

    /// <summary>
    /// Break lines
    /// </summary>
    public QuadriSelection BreakLineSelection
    {
      get { return GetSelection(m_BreakLinesPropertyDef); }
      set { SetSelection(m_BreakLinesPropertyDef, value); }
    }


    /// <summary>
    /// Contour lines
    /// </summary>
    [Obsolete("Use ContourLineSelection instead")]
    public QuadriFeatureQuery ContourLines
    {
      // Shares m_ContourLinesPropertyDef with ContourLineSelection.
      get { return GetSelectionProperty(m_ContourLinesPropertyDef); }
      set { SetSelectionProperty(m_ContourLinesPropertyDef, value); }
    }

    /// <summary>
    /// Contour lines
    /// </summary>
    public QuadriSelection ContourLineSelection
    {
      get { return GetSelection(m_ContourLinesPropertyDef); }
      set { SetSelection(m_ContourLinesPropertyDef, value); }
    }

    /// <summary>
    /// Exclude lines
    /// </summary>
    [Obsolete("Use ExcludeLine instead")]
    public QuadriFeatureQuery ExcludeLines
    {
      // Shares m_ExcludeLinesPropertyDef with ExcludeLineSelection.
      get { return GetSelectionProperty(m_ExcludeLinesPropertyDef); }
      set { SetSelectionProperty(m_ExcludeLinesPropertyDef, value); }
    }

    /// <summary>
    /// Exclude lines
    /// </summary>
    public QuadriSelection ExcludeLineSelection
    {
      get { return GetSelection(m_ExcludeLinesPropertyDef); }
      set { SetSelection(m_ExcludeLinesPropertyDef, value); }
    }



    /// <summary>
    /// The inner boundaries, or holes, of the surface.
    /// </summary>
    [Obsolete("Use InnerBoundarySelection instead")]
    public QuadriFeatureQuery InnerBoundaries
    {
      // Shares m_InnerBoundariesPropertyDef with InnerBoundarySelection.
      get { return GetSelectionProperty(m_InnerBoundariesPropertyDef); }
      set { SetSelectionProperty(m_InnerBoundariesPropertyDef, value); }
    }

    /// <summary>
    /// The inner boundaries, or holes, of the surface.
    /// </summary>
    public QuadriSelection InnerBoundarySelection
    {
      get { return GetSelection(m_InnerBoundariesPropertyDef); }
      set { SetSelection(m_InnerBoundariesPropertyDef, value); }
    }

    /// <summary>
    /// The outer boundary of the surface.
    /// </summary>
    [Obsolete("Use OuterBoundarySelection instead")]
    public QuadriFeatureQuery OuterBoundaries
    {
      // Shares m_OuterBoundariesPropertyDef with OuterBoundarySelection.
      get { return GetSelectionProperty(m_OuterBoundariesPropertyDef); }
      set { SetSelectionProperty(m_OuterBoundariesPropertyDef, value); }
    }

    /// <summary>
    /// The outer boundary of the surface.
    /// </summary>
    public QuadriSelection OuterBoundarySelection
    {
      get { return GetSelection(m_OuterBoundariesPropertyDef); }
      set { SetSelection(m_OuterBoundariesPropertyDef, value); }
    }

    /// <summary>
    /// The points that will be triangulated to create the tin
    /// </summary>
    [Obsolete("Use PointSelection instead")]
    public QuadriFeatureQuery Points
    {
      // Shares m_PointsPropertyDef with PointSelection.
      get { return GetSelectionProperty(m_PointsPropertyDef); }
      set { SetSelectionProperty(m_PointsPropertyDef, value); }
    }

    /// <summary>
    /// The points that will be triangulated to create the tin
    /// </summary>
    public QuadriSelection PointSelection
    {
      // Returns whatever GetSelection yields for the points definition; unlike
      // BoundariesNonDestructive, this file applies no default when nothing is stored.
      get { return GetSelection(m_PointsPropertyDef); }
      set { SetSelection(m_PointsPropertyDef, value); }
    }

    /// <summary>
    /// Swap edges
    /// </summary>
    [Obsolete("Use SwapEdgeSelection instead")]
    public QuadriFeatureQuery SwapEdges
    {
      // Shares m_SwapEdgesPropertyDef with SwapEdgeSelection.
      get { return GetSelectionProperty(m_SwapEdgesPropertyDef); }
      set { SetSelectionProperty(m_SwapEdgesPropertyDef, value); }
    }

    /// <summary>
    /// Swap edges
    /// </summary>
    public QuadriSelection SwapEdgeSelection
    {
      get { return GetSelection(m_SwapEdgesPropertyDef); }
      set { SetSelection(m_SwapEdgesPropertyDef, value); }
    }
    #endregion public properties
  }
}
