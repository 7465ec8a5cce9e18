using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for a file to be imported into the active model, read by the adapter of its format.
    /// </summary>
    [Serializable]
    public class ImportFromFileCommand : Command
    {
        public ImportFromFileCommand()
            : base(CommandIds.ImportFromFile, new CommandResult())
        {
        }

        /// <summary>
        /// The file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The format's file extension; empty for the file name's extension.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// The version of the format; empty for the adapter's default.
        /// </summary>
        public string FormatVersion { get; set; }
    }
}
