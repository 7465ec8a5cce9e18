/*
 * Gives each command type its own integer id, which the command's constructor passes to the
 * Command base so that CommandId tells received commands apart.
 */
namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The ids commands are sent with.
    /// </summary>
    public static class CommandIds
    {
        /// <summary>
        /// Ids run from 1 to 19 without gaps or repeats; a new command needs a value unused here,
        /// or two command types would share one CommandId.
        /// </summary>
        public const int GetQuadriModelGuid = 1;
        public const int GetQuadriModel = 2;
        public const int GetNpBinder = 3;
        public const int LoadNpBinder = 4;
        public const int TaskHasCalcBasis = 5;
        public const int SetRoadModelCommand = 6;
        public const int SetTerrainModelCommand = 7;
        public const int GetRoadModelCommand = 8;
        public const int FindTasksOfAttachmentCommand = 9;
        public const int CopyQueryCommand = 10;
        public const int GetMap = 11;
        public const int NovapointBaseCmd = 12;
        public const int GetTaskAttachmentCommand = 13;
        public const int GetTerrainModelCommand = 14;
        public const int DesignShapeFeatures = 15;
        public const int ShowTaskResult = 16;
        public const int ImportFromFile = 17;
        public const int LongSectionPresentationTask = 18;
        public const int HandleTaskDefinitionStringListProperty = 19;
    }
}
