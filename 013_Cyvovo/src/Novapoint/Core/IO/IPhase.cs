/*
 * Lets an implementing type expose its phase as a read-write string.
 */
namespace Cyvovo.Novapoint.Core.IO
{
	public interface IPhase
	{
		string Phase
		{
			get; set;
		}
	}
}
