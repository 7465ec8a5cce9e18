namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// A quantity plug-in, known by its ID within its type.
	/// </summary>
	public interface IPlugin
	{
		string GetID();

		PluginType GetPluginType();
	}
}
