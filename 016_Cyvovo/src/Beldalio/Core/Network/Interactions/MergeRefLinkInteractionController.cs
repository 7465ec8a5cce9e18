/*
 * Decides whether the merge reference-link command may be offered. CanActivate allows it only
 * while the current FSM is the network context-menu FSM and the selection holds at least one
 * reference link or reference link part.
 */
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for MergeRefLinkInteractionController.
  /// </summary>
  public class MergeRefLinkInteractionController : RefLinkEditingInteractionControllerBase
  {
    #region Constructor/destructor
    /// <summary>
    /// Constructor
    /// </summary>
    public MergeRefLinkInteractionController()
      : base(true)
    {
    }
    #endregion

    #region Operations

    /// <summary>
    /// Can activate the controller?
    /// </summary>
    /// <returns>True if controller can be activated, false otherwise.</returns>
    public override bool CanActivate()
    {
        bool canActivate = false;
        NetworkContextMenuFSM.FSM currentFSM = ApplicationBase.Instance.FsmManager.Current as NetworkContextMenuFSM.FSM;
        if (currentFSM != null)
        {
            // One selected item of either type is enough. Other selected items are ignored, so a
            // mixed selection still allows activation.
            if (SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriRefLink>().Any() ||
                SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriRefLinkPart>().Any())
            {
                canActivate = true;
            }
        }

        return canActivate;
    }
    #endregion
  }
}
