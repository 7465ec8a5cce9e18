using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for InsertPointCommandInteractionController.
  /// </summary>
  public class InsertPointCommandInteractionController : RefLinkEditingInteractionControllerBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public InsertPointCommandInteractionController()
      : base(true)
    {
    }
  }
}
