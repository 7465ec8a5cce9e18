using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Opens a binder file as the current binder.
    /// </summary>
    [Serializable]
    public class LoadNpBinderCommand : Command
    {
        public LoadNpBinderCommand()
            : base(CommandIds.LoadNpBinder, new LoadNpBinderCommandResult())
        {
        }

        /// <summary>
        /// The id this command is sent with.
        /// </summary>
        public const int COMMAND_ID = CommandIds.LoadNpBinder;

        /// <summary>
        /// The binder file to open.
        /// </summary>
        public string BinderFile { get; set; }
    }
}
