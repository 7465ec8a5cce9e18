namespace Cyvovo.Core.UI
{
    /// <summary>
    /// None is zero and is the default value.
    /// </summary>
    public enum TopicsTypeEnum
    {
        None,
        BCFTopics,
        OldTopics
    }
}
