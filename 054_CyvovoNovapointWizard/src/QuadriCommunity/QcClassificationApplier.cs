/*
 * Declares a classification applier that adds nothing beyond its DataApplier base.
 */
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Wizard.QuadriCommunity
{
	public class QcClassificationApplier : DataApplier
	{
	}
}
