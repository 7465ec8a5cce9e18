/*
 * Lets an implementing type expose its generic properties as one read-write string.
 */
namespace Cyvovo.Novapoint.Core.IO
{
	public interface IGenericAttribute
	{
		string GenericProperties
		{
			get; set;
		}
	}
}
