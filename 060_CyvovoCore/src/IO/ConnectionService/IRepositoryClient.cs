/*
 * Sets repository options on a client and gets its current repository selection.
 */
namespace Cyvovo.Core.IO.ConnectionService
{
	public interface IRepositoryClient
	{
		void SetRepositoryOptions (IRepositoryOptions options);

		IRepositoryOptions GetRepositorySelection ();
	}
}
