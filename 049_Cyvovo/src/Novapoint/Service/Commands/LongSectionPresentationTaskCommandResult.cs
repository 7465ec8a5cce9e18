using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a LongSectionPresentationTaskCommand: the long section read.
    /// </summary>
    [Serializable]
    public class LongSectionPresentationTaskCommandResult : CommandResult
    {
        public LongSectionInfo SectionInfo { get; } = new LongSectionInfo();
    }
}
