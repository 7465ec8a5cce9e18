namespace Cyvovo.Core.IO.ConnectionService
{
	/// <summary>
	/// A top-level entry of a connection. Location separates local from cloud roots, and Name is
	/// only for display.
	/// </summary>
	public interface IConnectedRoot
    {
		/// <summary>
		/// Id of the connected root
		/// </summary>
        string Id { get; set; }

		/// <summary>
		/// Human readable name of the connected root
		/// </summary>
        string Name { get; set; }

		/// <summary>
		/// Machine readable name stating the identifier of the location - for example local, cloud etc
		/// </summary>
	    string Location { get; set; }
    }
}
