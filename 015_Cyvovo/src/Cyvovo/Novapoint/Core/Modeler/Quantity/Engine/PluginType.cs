namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// What a quantity plug-in does: computes a column, presents the result as a report, or
	/// reads the quantity definitions of a template.
	/// </summary>
	public enum PluginType
	{
		Calculation,
		Presenter,
		Template
	}
}
