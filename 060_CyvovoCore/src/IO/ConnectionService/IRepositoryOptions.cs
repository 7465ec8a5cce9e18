namespace Cyvovo.Core.IO.ConnectionService
{
	/// <summary>
	/// Only the chosen repository's id travels between client and caller.
	/// </summary>
	public interface IRepositoryOptions
	{
		/// <summary>
		/// Id of the selected repository
		/// </summary>
		string SelectedRepositoryId { get; set; }
	}
}
