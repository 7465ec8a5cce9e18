/*
 * Answers a GetNpBinder command by filling its result with the current binder's name and the
 * folder that holds its file. The error code starts as NoProjectLoaded and is replaced only as
 * each check is passed, so an early return leaves the code of the first check that failed.
 * Commands with any other id are ignored.
 */
using log4net;
using System.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetNpBinderCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetNpBinderCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetNpBinderCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {

            m_log.Debug("Executing GetNpBinderCommand");
            // Any other command id returns without touching the result.
            if (cmd.CommandId == CommandIds.GetNpBinder)
            {
                GetNpBinderCommandResult result = cmd.Result as GetNpBinderCommandResult;
                // Set first so that the no-binder return below reports NoProjectLoaded without
                // assigning it again.
                result.ErrorCode = (int)Errors.NoProjectLoaded;

                Binder currentBinder = Novapoint.CurrentBinder;

                // We have no project loaded
                if (null == currentBinder)
                {
                    m_log.Debug("No Binder");
                    return;
                }
                m_log.DebugFormat("BinderPath : {0}", currentBinder.Filename);
                m_log.DebugFormat("BinderName : {0}", currentBinder.Name);
                {
                    // An empty or null file name stops here, before the name and path are filled
                    // in.
                    if (string.IsNullOrEmpty(currentBinder.Filename))
                    {
                        result.ErrorCode = (int)Errors.ProjectHasNoFilePath;
                        m_log.Debug("Error -1200");
                        return;
                    }
                    // A file that does not exist on disk still gets its name and path reported,
                    // but with ProjectFileNotFound instead of NoErrors.
                    if (!File.Exists(currentBinder.Filename))
                    {
                        result.ErrorCode = (int)Errors.ProjectFileNotFound;
                        m_log.Debug("Error -1100");
                    }
                    else
                    {
                        result.ErrorCode = (int)Errors.NoErrors;
                    }

                    result.BinderName = currentBinder.Name;
                    // Only the folder is returned, so a file name of dir\project.xml gives dir.
                    result.BinderPath = Path.GetDirectoryName(currentBinder.Filename);

                    m_log.DebugFormat("ExecuteCommand Found the Binder property: {0}", result.BinderPath);
                }
            }

        }

    }
}
