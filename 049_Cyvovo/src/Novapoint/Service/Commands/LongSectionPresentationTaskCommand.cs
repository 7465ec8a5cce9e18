using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Reads or writes the long section of a long section presentation task.
    /// </summary>
    [Serializable]
    public class LongSectionPresentationTaskCommand : Command
    {
        public LongSectionPresentationTaskCommand()
            : base(CommandIds.LongSectionPresentationTask, new LongSectionPresentationTaskCommandResult())
        {
        }

        /// <summary>
        /// The long section to write.
        /// </summary>
        public LongSectionInfo SectionInfo { get; set; } = new LongSectionInfo();
    }
}
