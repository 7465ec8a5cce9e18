using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.Interaction
{
	/// <summary>
	/// The delegate to be used when an interaction has finished/aborted.
	/// </summary>
	public delegate void InteractionFinishedDelegate (InteractionController sender);

	/// <summary>
	/// The delegate for receiving interaction results.
	/// </summary>
	public delegate void InteractionResultDelegate (InteractionResult interactionResult);
}
