/*
 * Handles the batch command for one task GUID. It first matches the command id, then casts the
 * command and its result. It presets a failure code and requires a current binder and an active
 * model. Only then does it hand the response, the model and the GUID to ReadAlignmentHistory. Each
 * early exit leaves its own error code in the response, so the caller can tell a missing binder
 * from a missing model.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Quadri;
using System;
using Cyvovo.Beldalio.Service.Commands.Errors;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public partial class GetTMGReg6BatchCommandStrategy : ServerCommandInvokerStrategy
    {
        private ILog m_log;
        public GetTMGReg6BatchCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTMGReg6BatchCommandStrategy));
        }

        public override void ExecuteCommand(ICommand command)
        {
            int id = CommandIds.GetTMGReg6BatchCommand;

            // Any other command id falls through with the result left untouched.
            if (id == command.CommandId)
            {
                var cmd = (GetTMGReg6BatchCommand)command;
                var response = (GetTMGReg6BatchCommandResult)command.Result;
                if (null != cmd && null != response)
                {
                    // Failed is the default, so it remains the reported code unless a later step
                    // or ReadAlignmentHistory replaces it.
                    response.ErrorCode = CommonCommandReturnParameters.Failed;
                    var binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;
                    if (null == binder)
                    {
                        response.ErrorCode = QuadriCommandReturnParameters.BinderNotFound;
                        return;
                    }
                    var activeQuadriModel = binder.ActiveModel;
                    if (null == activeQuadriModel)
                    {
                        response.ErrorCode = QuadriCommandReturnParameters.NoActiveModel;
                        return;
                    }

                    Guid taskGuid = cmd.TaskGUID;
                    // This overload receives the response itself, so it writes the outcome
                    // directly into it.
                    ReadAlignmentHistory(response, activeQuadriModel, taskGuid);
                }
            }
        }
    }
}
