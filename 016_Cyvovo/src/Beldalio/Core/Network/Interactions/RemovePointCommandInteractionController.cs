using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for RemovePointCommandInteractionController.
  /// </summary>
  public class RemovePointCommandInteractionController : RefLinkEditingInteractionControllerBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public RemovePointCommandInteractionController()
      : base(true)
    {
    }
  }
}
