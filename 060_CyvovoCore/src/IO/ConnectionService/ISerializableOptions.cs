/*
 * Carries a set of options as one settable serialized string.
 */
namespace Cyvovo.Core.IO.ConnectionService
{
	public interface ISerializableOptions
    {
		string SerializedOptions { get; set; }
	}
}
