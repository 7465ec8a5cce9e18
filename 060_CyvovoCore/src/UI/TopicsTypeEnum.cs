namespace Cyvovo.Core.UI
{
    /// <summary>
    /// None is zero and is the default value.
    /// </summary>
    public enum TopicsTypeEnum
    {
        None,
        BCFTopics,
        OldTopics,

        // Files of other versions name some values by other names: those stand for the same value.
        BcfApi = BCFTopics,
        BCFxml = OldTopics
    }
}
