/*
 * Handles the single command whose Key carries a task GUID string before an '@'. Type-checked
 * casts mean a command or result of the wrong type is silently ignored, as is a key without '@'.
 * After the key is parsed, the code presets Failed and requires the current binder and its active
 * model. It then switches the code to QUADRI_DATABASE_NOT_FOUND and passes the command, the model
 * and the GUID string on to ReadAlignmentHistory.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Service.Quadri;
using System;
using Cyvovo.Beldalio.Service.Commands.Errors;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public partial class GetTMGReg6CommandStrategy : ServerCommandInvokerStrategy
    {
        private ILog m_log;
        public GetTMGReg6CommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTMGReg6CommandStrategy));
        }

        public override void ExecuteCommand(ICommand command)
        {
            var cmd = command as GetTMGReg6Command;
            if (null != cmd)
            {
                var response = command.Result as GetTMGReg6CommandResult;
                if(null != response)
                {
                    var taskuid = cmd.Key;
                    
                    // Only the first '@' counts; with no '@' the response is left unchanged.
                    int index = taskuid.IndexOf("@");
                    if( index>=0)
                    {
                        // Trailing spaces before the '@' are dropped, so a key "abc  @x" yields
                        // "abc".
                        string taskGuidString = taskuid.Substring(0, index).TrimEnd(' ');
                        m_log.Debug("Executing GetTMGReg6Command for " + taskGuidString + " key " + taskuid);
                        response.ErrorCode = CommonCommandReturnParameters.Failed;
                        var binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;
                        // Unlike NoActiveModel, a missing binder gets no specific code and stays
                        // reported as Failed.
                        if (null != binder)
                        {
                            var activeQuadriModel = binder.ActiveModel;
                            if (null == activeQuadriModel)
                            {
                                response.ErrorCode = QuadriCommandReturnParameters.NoActiveModel;
                                return;
                            }

                            // Set before the read, so this code is what remains if
                            // ReadAlignmentHistory does not replace it.
                            response.ErrorCode = TMGReg6Exc.QUADRI_DATABASE_NOT_FOUND;
                            
                            ReadAlignmentHistory(cmd, activeQuadriModel, taskGuidString);
                        }
                    }
                }
            }
        }
    }
}
