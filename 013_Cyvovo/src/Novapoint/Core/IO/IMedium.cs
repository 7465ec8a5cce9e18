/*
 * Lets an implementing type expose its medium as a read-write integer.
 */
namespace Cyvovo.Novapoint.Core.IO
{
	public interface IMedium
	{
		int Medium
		{
			get; set;
		}
	}
}
