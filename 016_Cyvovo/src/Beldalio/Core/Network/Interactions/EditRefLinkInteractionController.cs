using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for EditRefLinkInteractionController.
  /// </summary>
  /// <remarks>
  /// Controller for refLink and curve editing
  /// </remarks>
  public class EditRefLinkInteractionController : RefLinkEditingInteractionControllerBase
  {
    #region Constructor/destructor
    /// <summary>
    /// Constructor
    /// </summary>
    public EditRefLinkInteractionController()
      : base(true)
    {
    }  // Constructor
    #endregion
  }
}
