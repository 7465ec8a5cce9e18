using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for ReverseRefLinkDirectionCommandInteractionController.
  /// </summary>
  public class ReverseRefLinkDirectionCommandInteractionController : RefLinkEditingInteractionControllerBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public ReverseRefLinkDirectionCommandInteractionController()
      : base(true)
    {
    }
  }
}
