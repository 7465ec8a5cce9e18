/*
 * Answers a GetQuadriModel command with the name and containing folder of the active model in the
 * current binder. It checks in a fixed order: a binder must be loaded, it must have an active
 * model, and the model's file name must be set. The first two failures both leave the preset
 * NoProjectLoaded code. A model file that does not exist on disk is still reported, but with
 * ProjectFileNotFound.
 */
using log4net;
using System.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetQuadriModelCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetQuadriModelCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetQuadriModelCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {

            m_log.Debug("Executing GetQuadriModelCommand");
            // Other command ids fall through and leave the result unchanged.
            if (cmd.CommandId == CommandIds.GetQuadriModel)
            {
                GetQuadriModelCommandResult result = cmd.Result as GetQuadriModelCommandResult;
                // Preset so that both the no-binder and the no-active-model returns report
                // NoProjectLoaded.
                result.ErrorCode = (int)Errors.NoProjectLoaded;

                Binder currentBinder = Novapoint.CurrentBinder;

                // We have no project loaded
                if (null == currentBinder)
                {
                    m_log.Debug("No Binder");
                    return;
                }
                QuadriModel quadriModel = currentBinder.ActiveModel;
                // Having a binder without an active model gives the same error code as having no
                // binder.
                if (null == quadriModel)
                {
                    m_log.Debug("No QuadriModel");
                    return;
                }
                m_log.DebugFormat("QuadriModelPath : {0}", quadriModel.FileName);
                m_log.DebugFormat("QuadriModelName : {0}", quadriModel.Name);
                {
                    // A blank file name returns with ProjectHasNoFilePath before any name or path
                    // is written.
                    if (string.IsNullOrEmpty(quadriModel.FileName))
                    {
                        result.ErrorCode = (int)Errors.ProjectHasNoFilePath;
                        m_log.Debug("Error -1200");
                        return;
                    }
                    // No early return here, so a missing file still fills in the name and path
                    // below.
                    if (!File.Exists(quadriModel.FileName))
                    {
                        result.ErrorCode = (int)Errors.ProjectFileNotFound;
                        m_log.Debug("Error -1100");
                    }
                    else
                    {
                        result.ErrorCode = (int)Errors.NoErrors;
                    }

                    // The FileInfo is built only from the string, so this works even when the file
                    // does not exist.
                    FileInfo fileInfo = new FileInfo(quadriModel.FileName);
                    result.QuadriModelName = quadriModel.Name;
                    // The folder's full path, so a file name of dir\model.xml gives dir as an
                    // absolute path.
                    result.QuadriModelPath = fileInfo.Directory.FullName;

                    m_log.DebugFormat("Found the QuadriModel property: {0}", result.QuadriModelPath);
                }
            }

        }

    }
}
