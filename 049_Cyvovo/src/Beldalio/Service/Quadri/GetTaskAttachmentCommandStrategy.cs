/*
 * Resolves a file path for an attachment of a task definition and returns it in the command
 * result. It matches the command id and presets an empty path with a connection-failed code. Then
 * it walks from the current binder to the active model and looks up the task definition by GUID.
 * Finally it resolves the attachment by name, or the default attachment when no name is given. A
 * found path marks success and is reshaped by PathAndExtensionFlag into the full path, the path
 * without extension, or the bare file name. An empty resolved path reports TaskAttachmentNotFound.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using System;
using System.IO;
using Cyvovo.Beldalio.Service.Quadri;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskAttachmentCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTaskAttachmentCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskAttachmentCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {
            if (CommandIds.GetTaskAttachmentCommand == cmd.CommandId)
            {
                string path;
                var res = cmd.Result as GetTaskAttachmentCommandResult;
                Guid taskId = ((GetTaskAttachmentCommand)cmd).TaskGUID;
                m_log.DebugFormat("Executing GetTaskAttachmentCommand for TaskId:{0} AttachmentName:{1} PathAndExtensionFlag:{2}",
                                   taskId, ((GetTaskAttachmentCommand)cmd).AttachmentName, ((GetTaskAttachmentCommand)cmd).PathAndExtensionFlag);
                // Cleared up front so every failure path returns an empty path rather than stale
                // data.
                res.AttachmentFile = "";
                // Set it to connection failed at this stage -1200 error code
                res.ErrorCode = Cyvovo.Beldalio.Service.Commands.Errors.QuadriCommandReturnParameters.WebConnectionFailed;
                // If the binder, the active model or the task definition is missing, the preset
                // connection-failed code and empty path are what the caller gets.
                var binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;
                if (binder != null) 
                {
                    var quadriModel = binder.ActiveModel;
                    if (quadriModel != null)
                    {
                        // A null result means the active model has no task with this GUID.
                        var taskDefinition = HelperMethods.GetTaskDefinitionById(((GetTaskAttachmentCommand)cmd).TaskGUID, quadriModel);
                        if (null != taskDefinition)
                        {
                            path = GetAttachmentPathFromTaskDefinition(taskDefinition, ((GetTaskAttachmentCommand)cmd).AttachmentName);
                            // Null and empty paths are both treated as not found, with
                            // AttachmentFile still empty.
                            if (string.IsNullOrEmpty(path))
                            {
                                res.ErrorCode = Cyvovo.Beldalio.Service.Commands.Errors.QuadriCommandReturnParameters.TaskAttachmentNotFound;
                                m_log.Debug("Attachment not found");
                            }
                            else
                            {
                                // Success is set before the flag is examined, so a flag value
                                // matching no case below returns the full path unchanged.
                                res.ErrorCode = Cyvovo.Beldalio.Service.Commands.Errors.CommonCommandReturnParameters.Success;
                                long pathAndExtensionFlag = ((GetTaskAttachmentCommand)cmd).PathAndExtensionFlag;
                                switch (pathAndExtensionFlag)
                                {
                                    case GetTaskAttachmentCommand.PathWithExtension:
                                        break;
                                    case GetTaskAttachmentCommand.PathWithoutExtension:
                                        {
                                            // Remove extension
                                            path = System.IO.Path.ChangeExtension(path, "");
                                            // ChangeExtension with "" keeps the dot, so
                                            // "C:\\a\\plan.dwg" becomes "C:\\a\\plan." and the
                                            // last character is removed to give "C:\\a\\plan"; a
                                            // path with no extension gains a dot and loses it
                                            // again.
                                            if (!string.IsNullOrEmpty(path))
                                            {
                                                path = path.Remove(path.Length - 1);
                                            }

                                            break;
                                        }
                                    case GetTaskAttachmentCommand.FilenameWithoutExtension:
                                        {
                                            // Drops both the directory and the extension:
                                            // "C:\\a\\plan.dwg" becomes "plan".
                                            path = System.IO.Path.GetFileNameWithoutExtension(path);
                                            break;
                                        }
                                }

                                res.AttachmentFile = path;
                                m_log.DebugFormat("Found the Attachment path: {0}", res.AttachmentFile);
                            }
                        }
                        
                    }
                }
            }
        }
        

        /// <summary>
        /// A null, empty or whitespace-only name selects the helper overload without a name,
        /// otherwise the attachment is looked up by that name.
        /// </summary>
        private string GetAttachmentPathFromTaskDefinition(QuadriTaskDefinition taskDefinition, string propName)
        {
            string path;
            if (string.IsNullOrWhiteSpace(propName))
            {
                path = HelperMethods.GetAttachmentPathFromTaskDefinition(taskDefinition);
            }
            else
                path = HelperMethods.GetAttachmentPathFromTaskDefinition(taskDefinition, propName);

            return path;
        }

    }

}
