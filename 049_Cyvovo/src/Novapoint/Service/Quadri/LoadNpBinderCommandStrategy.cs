/*
 * Loads a binder on request and reports the outcome as an error code in the command's result. Only
 * a LoadNpBinderCommand is handled; for any other command id nothing is done and the result is
 * untouched. Loading is refused while a binder is already current. An empty path opens the binder
 * through the interactive action, and a given path opens that file.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class LoadNpBinderCommandStrategy : ServerCommandInvokerStrategy
    {
        protected log4net.ILog m_log;

        public LoadNpBinderCommandStrategy()
            : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(LoadNpBinderCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {
            m_log.Debug("Executing LoadNpBinderCommand");
            if(cmd.CommandId == LoadNpBinderCommand.COMMAND_ID)
            {
                LoadNpBinderCommand a_cmd = (cmd as LoadNpBinderCommand);
                LoadNpBinderCommandResult a_res = (a_cmd.Result as LoadNpBinderCommandResult);
                // Error codes: -1 means the open failed, -2 means a binder was already current,
                // and 0 means success. The failure value is set first so every early exit reports
                // an error.
                a_res.ErrorCode = -1;
                if(null != Novapoint.CurrentBinder)
                {
                    a_res.ErrorCode = -2;
                    return;
                }
                bool openResult = true;
                // A null or empty BinderFile selects the interactive open instead of a file path.
                if(string.IsNullOrEmpty(a_cmd.BinderFile))
                {
                    m_log.Debug("Load binder using OpenFileDialog");
                    openResult = BinderActions.OpenBinderQuadriModelOrFile();
                }
                else
                {
                    m_log.DebugFormat("Load binder using {0}", a_cmd.BinderFile);
                    openResult = BinderActions.OpenBinder(a_cmd.BinderFile);
                }
                if(openResult)
                {
                    a_res.ErrorCode = 0;
                }

            }
        }


    }
}
