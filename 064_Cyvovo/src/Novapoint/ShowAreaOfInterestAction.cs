/*
 * Action that toggles whether a QuadriModel shows its area of interest. It runs only on a model
 * target whose area polygon has at least three points while the static ReadOnly flag is off, and
 * the permission check also copies the current visibility into Checked so the UI state follows the
 * model.
 */
using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint
{
  public sealed class ShowAreaOfInterestAction : ActionBase
  {
    public ShowAreaOfInterestAction()
      : base(typeof(ShowAreaOfInterestAction).FullName)
    {
    }

    public override void Execute()
    {
      throw new InvalidOperationException("This action only supports Execute with a QuadriModel target.");
    }

    public override void Execute(object target)
    {
      if (target == null)
      {
        throw new ArgumentNullException("target");
      }

      QuadriModel quadriModel = target as QuadriModel;
      if (quadriModel == null)
      {
        throw new ArgumentException("No QuadriModel specified as target", "target");
      }
      quadriModel.AreaOfInterestVisible = !quadriModel.AreaOfInterestVisible;
    }

    public override bool IsAllowedToRun(object target)
    {
      QuadriModel quadriModel = target as QuadriModel;
      if (quadriModel == null)
      {
        return false;
      }
      Polygon2D area = quadriModel.Information.AreaOfInterest;
      // Fewer than three points cannot enclose an area.
      if (area == null || area.Count < 3)
      {
        return false;
      }
      if (QuadriModel.ReadOnly)
      {
        return false;
      }
      // Side effect of the check: keeps the toggle state in line with the model.
      Checked = quadriModel.AreaOfInterestVisible;
      return true;
    }
  }
}
