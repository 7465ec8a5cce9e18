using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// Summary description for DrawCurveRefLinkInteractionController.
	/// </summary>
	/// <remarks>
	/// Controller for curved line drawing
	/// </remarks>
	public class DrawCurveRefLinkInteractionController : DrawRefLinkInteractionController
	{
		#region Constructor/destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DrawCurveRefLinkInteractionController()
		{
		}  // Constructor
		#endregion
    }  // class DrawCurveRefLinkInteractionController
}
