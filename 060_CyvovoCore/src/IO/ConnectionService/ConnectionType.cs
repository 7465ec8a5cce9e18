namespace Cyvovo.Core.IO.ConnectionService
{
	/// <summary>
	/// Kind of connection provided by a connection service client.
	/// </summary>
	public enum ConnectionType
	{
		/// <summary>
		/// FileSystem is zero, so it is the value of an unset field.
		/// </summary>
		FileSystem,
		WebFeatureService,

		// Files of other versions name some values by other names: those stand for the same value.
		Wfs = WebFeatureService
	}
}
