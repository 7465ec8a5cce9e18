/*
 * Pairs an avatar event kind (added, moved, removed, or several removed) with its parameters as an
 * unparsed string, both fixed at construction.
 */
namespace Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars
{
    enum AvatarEventType
    {
        avatarAdded,
        avatarMoved,
        avatarRemoved,
        avatarsRemoved
    };
    class AvatarEvent
    {
        public AvatarEvent(AvatarEventType eventType, string parameters)
        {
            EventType = eventType;
            Parameters = parameters;
        }

        public AvatarEventType EventType { get; }
        public string Parameters { get; }
    }
}
