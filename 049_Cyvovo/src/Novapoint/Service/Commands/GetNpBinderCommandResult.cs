using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetNpBinderCommand.
    /// </summary>
    [Serializable]
    public class GetNpBinderCommandResult : CommandResult
    {
        /// <summary>
        /// The binder name.
        /// </summary>
        public string BinderName { get; set; }

        /// <summary>
        /// The folder the binder file is in.
        /// </summary>
        public string BinderPath { get; set; }
    }
}
