namespace Cyvovo.Core.IO.ConnectionService
{
    /// <summary>
    /// Carries both Id and VersionId, so pick the one the receiving call expects.
    /// </summary>
    public interface IConnectedPath
    {
		/// <summary>
		/// Id of the connected path
		/// </summary>
        string Id { get; set; }

		/// <summary>
		/// Version Id of the connected path
		/// </summary>
		string VersionId { get; set; }
		
		/// <summary>
		/// Name bringing the human readable name of the connected path
		/// </summary>
		string Name { get; set; }
    }
}
