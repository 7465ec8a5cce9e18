/*
 * Exposes a read-only TopicsType, one of None, BCFTopics or OldTopics, or an alias of one of them.
 */
namespace Cyvovo.Core.UI
{
    public interface ITopicsViewContainer
    {
        TopicsTypeEnum TopicsType { get; }
    }
}
