namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// The kind of quantity report; its name is the ID of the presenter plug-in that writes it.
	/// </summary>
	public enum QuantityReportType
	{
		Excel,
		PDF
	}
}
