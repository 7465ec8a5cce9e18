/*
 * Identifies a connected user by a single string id.
 */
namespace Cyvovo.Core.IO.ConnectionService
{
    public interface IConnectUser
    {
        string UserId { get; }
    }
}
