namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// Base of the warnings a quantity calculation collects for its report.
	/// </summary>
	public abstract class MessageHandler
	{
	}
}
