/*
 * Holds one avatar's identifier, display name and position as a plain data record.
 */
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars
{
    class Avatar
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Vector3 Position { get; set; }

    }
}
