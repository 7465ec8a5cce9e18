using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// A basic program command (open a task or model, close or activate a view) with its parameter.
    /// </summary>
    [Serializable]
    public class NovapointBaseCmdCommand : Command
    {
        public NovapointBaseCmdCommand()
            : base(CommandIds.NovapointBaseCmd, new NovapointBaseCmdCommandResult())
        {
        }

        /// <summary>
        /// The parameter: a task id, view name, model file or "*".
        /// </summary>
        public string CmdParams { get; set; }
    }
}
