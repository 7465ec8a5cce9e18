/*
 * Lets the user draw a new area of interest polygon, or reshape the existing one, on a local,
 * writable QuadriModel and stores it in the model's information. CanActivate and CanEdit decide
 * whether the tool may start, Edit starts it in Edit mode through the tool manager, and Enter
 * picks a create or an edit polygon controller. The controller reports back to
 * OnInteractionResult, which reads the model kept in m_CurrentModel between Enter and Exit, writes
 * the closed 2D polygon and then cancels the tool to end it.
 */
using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Interaction.Geometry;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using System.Linq;
using System.Reflection;

namespace Cyvovo.Novapoint.Tools
{
  public class AreaOfInterestTool : Tool
  {

    private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Target model captured in Enter for the interaction callback; Exit sets it back to null.
    /// </summary>
    private QuadriModel m_CurrentModel;

    /// <inheritdoc />
    public override bool CanActivate(ToolActivationArgs args)
    {
      if (IsActive)
      {
        return false;
      }

      if (args == null)
      {
        return false;
      }

      var quadriModel = args.Target as QuadriModel;
      if (quadriModel == null)
      {
        return false;
      }

      // Only a local model (the category New Model makes; another version names it Main) carries an
      // area of interest here.
      if (quadriModel.Category != QuadriModelCategory.Local)
      {
        return false;
      }

      if (QuadriModel.ReadOnly)
      {
        return false;
      }

      // Normal mode creates a new area, so no existing polygon is needed; Edit mode needs one with
      // at least three vertices to reshape.
      switch (args.ToolMode)
      {
        case ToolMode.Normal:
          return true;

        case ToolMode.Edit:

          Polygon2D aoi = quadriModel.Information.AreaOfInterest;
          return aoi != null && aoi.Count >= 3;

        default:
          return false;
      }
    }

    [ActionMethod("Edit Area of Interest", AllowedToRunMethodName = "CanEdit")]
    public void Edit(object target)
    {
      ToolActivationArgs args = CreateActivationArgs(target);
      args.ToolMode = ToolMode.Edit;

      ToolManager toolManager = ApplicationBase.Instance.ToolManager;

      if (toolManager.CanActivate(this, args))
      {
        toolManager.Activate(this, args);
      }
      else
      {
        m_Log.WarnFormat("Tool '{0}' cannot be activated!", ToolID);
      }
    }

    /// <summary>
    /// Predicate named by the Edit action's AllowedToRunMethodName; it asks the tool manager with
    /// the same Edit-mode args that Edit uses.
    /// </summary>
    public bool CanEdit(object target)
    {
      if (IsActive)
      {
        return false;
      }

      ToolActivationArgs args = CreateActivationArgs(target);
      args.ToolMode = ToolMode.Edit;
      ToolManager toolManager = ApplicationBase.Instance.ToolManager;
      return toolManager.CanActivate(this, args) && !QuadriModel.ReadOnly;
    }

    /// <inheritdoc />
    protected override void Enter()
    {
      base.Enter();

      ToolActivationArgs args = CurrentActivationArgs;

      if (args == null)
      {
        throw new InvalidOperationException("No activation args set.");
      }

      m_CurrentModel = args.Target as QuadriModel;

      if (m_CurrentModel == null)
      {
        throw new InvalidOperationException("No QuadriModel target set.");
      }

      // An existing polygon is lifted to 3D at zero height for the edit controller; for example, a
      // four-vertex area becomes four points with Z = 0.
      if (args.ToolMode == ToolMode.Edit)
      {
        Polygon2D areaOfInterest = m_CurrentModel.Information.AreaOfInterest;

        // Same minimum as CanActivate uses in Edit mode, but here it throws, since the edit
        // controller needs a polygon to work on.
        if (areaOfInterest == null || areaOfInterest.Count < 3)
        {
          throw new InvalidOperationException($"No valid Area Of Interest for model'{m_CurrentModel.Name}");
        }

        var editPolygon = new Polygon3D();
        editPolygon.AddRange(areaOfInterest.Select(p2D => new Point3D(p2D, 0.0)));
        var controller = new EditPolygonController(OnInteractionResult)
        {
          Polygon3D = editPolygon
        };
        ActivateInteractionController(controller);
      }
      else
      {
        var controller = new CreatePolygonController(OnInteractionResult);
        ActivateInteractionController(controller);
      }
    }

    private void OnInteractionResult(InteractionResult interactionResult)
    {
      ToolManager toolManager = ApplicationBase.Instance.ToolManager;

      QuadriModel model = m_CurrentModel;
      if (model == null)
      {
        m_Log.WarnFormat($"No current model found when interaction controller is finished.");
        if (toolManager.ActiveTool == this)
        {
          toolManager.CancelActiveTool();
        }
        return;
      }

      // Results of any other type fall through without changing the model or ending the tool.
      var polygonResult = interactionResult as PolygonResult;

      if (polygonResult != null)
      {
        if (polygonResult.Polygon == null || polygonResult.Polygon.Count < 3)
        {
          m_Log.WarnFormat($"No valid polygon returned from interaction controller");
          if (toolManager.ActiveTool == this)
          {
            toolManager.CancelActiveTool();
          }
          return;
        }

        // Z values are dropped and one extra slot is reserved for the closing point; a four-point
        // open result becomes five points, the last a copy of the first.
        var polygon = new Polygon2D { Capacity = polygonResult.Polygon.Count + 1 };

        polygon.AddRange(polygonResult.Polygon.Select(pt3D => new Point2D(pt3D.X, pt3D.Y)));

        if (!polygon.IsClosed())
        {
          polygon.Add(polygon[0]);
        }

        model.Information.AreaOfInterest =  polygon;
        
        m_Log.InfoFormat("AOI of model '{0}' is set to {1}", model, string.Join("  ", polygon));

        // Only ends the tool while it is still the active one, so a result arriving after another
        // tool took over does not cancel that tool.
        if (toolManager.ActiveTool == this)
        {
          toolManager.CancelActiveTool();
        }
      }
    }
 
    /// <inheritdoc />
    protected override void Exit()
    {
      m_CurrentModel = null;  
      base.Exit();
    }
  }
}
