/*
 * Answers a GetQuadriModelGuid command by writing the ModelId of the current binder's active model
 * into the result as a string. The checks and error codes follow the same order as the other
 * Quadri model queries: no binder or no active model leaves NoProjectLoaded, and a blank file name
 * gives ProjectHasNoFilePath and returns. A model file missing from disk gives
 * ProjectFileNotFound, but the GUID is still reported. The name, path and GUID are written to the
 * debug log before the file checks run.
 */
using log4net;
using System;
using System.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetQuadriModelGuidCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetQuadriModelGuidCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetQuadriModelGuidCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {

            m_log.Debug("Executing GetQuadriModelGuidCommand");
            // Only GetQuadriModelGuid commands are handled; any other id returns with the result
            // untouched.
            if (cmd.CommandId == CommandIds.GetQuadriModelGuid)
            {
                GetQuadriModelGuidCommandResult result = cmd.Result as GetQuadriModelGuidCommandResult;
                // Preset so that the two early returns below report NoProjectLoaded.
                result.ErrorCode = (int)Errors.NoProjectLoaded;

                Binder currentBinder = Novapoint.CurrentBinder;

                // We have no project loaded
                if (null == currentBinder)
                {
                    m_log.Debug("No Binder");
                    return;
                }

                QuadriModel quadriModel = currentBinder.ActiveModel;
                if (null == quadriModel)
                {
                    m_log.Debug("No QuadriModel");
                    return;
                }

                m_log.DebugFormat("QuadriModelPath : {0}", quadriModel.FileName);
                m_log.DebugFormat("QuadriModelName : {0}", quadriModel.Name);
                // Read here only for the debug log; the value sent back is read again further
                // down.
                Guid modelGuid = quadriModel.ModelId;
                m_log.DebugFormat("QuadriModelGuid : {0}", modelGuid);
                {
                    // A blank file name ends the command before any GUID is written, even though
                    // the model has an id.
                    if (string.IsNullOrEmpty(quadriModel.FileName))
                    {
                        result.ErrorCode = (int)Errors.ProjectHasNoFilePath;
                        m_log.Debug("Error -1200");
                        return;
                    }
                    // The file check only changes the error code; it does not prevent the GUID
                    // from being returned.
                    if (!File.Exists(quadriModel.FileName))
                    {
                        result.ErrorCode = (int)Errors.ProjectFileNotFound;
                        m_log.Debug("Error -1100");
                    }
                    else
                    {
                        result.ErrorCode = (int)Errors.NoErrors;
                    }

                    Guid quadriModelGuid = quadriModel.ModelId;
                    // Guid.ToString() with no format gives the hyphenated 32-digit form, for
                    // example 00000000-0000-0000-0000-000000000000 for Guid.Empty.
                    result.QuadriModelGuid = quadriModelGuid.ToString();
                    
                    m_log.DebugFormat("ExecuteCommand Found the QuadriModel property: {0}", result.QuadriModelGuid);
                }
            }

        }

    }
}
