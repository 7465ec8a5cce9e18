/*
 * Runs the command-line steps that follow startup. If the given project file exists and is
 * recognised as a model file, it opens the model and makes it the binder's active model. It then
 * runs the listed batch tasks, shares to or receives from the server, and publishes through the
 * EasyAccess extension. Last, it can save, delete the session file and kill the process. Each step
 * reads its own options from the NovapointCommandLineInterpreter and returns quietly when they are
 * blank. Errors go to log4net and to standard error with a '!' prefix, and server and publish work
 * is reached through actions found by full type name or through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using GenericTaskSerializer = Cyvovo.Beldalio.Core.GenericTaskSerializer;

namespace Cyvovo.Novapoint
{
    class CommandLinePostProcessing
    {
        /// <summary>
        /// The private constructor makes this field the only instance, and the class keeps no state
        /// between calls.
        /// </summary>
        public static CommandLinePostProcessing Instance = new CommandLinePostProcessing();

        private CommandLinePostProcessing()
        { }

        /// <summary>
        /// Runs the whole sequence once for the parsed command line, in a fixed order: batch tasks,
        /// then share or receive, then publish, then the exit handling. Because the process is
        /// killed last, nothing after an exit action runs.
        /// </summary>
        public void Do(NovapointCommandLineInterpreter npCommandline)
        {
            // A missing project file ends the method without any message, and none of the steps
            // below run.
            if (File.Exists(npCommandline.ProjectFilename))
            {
                FileHandlingPolicies fhp = new FileHandlingPolicies(ServiceManager.Instance);
                FileHandlingToolkit fht = fhp.FileToolkit;
                // A file that the toolkit does not recognise as a model file is also ignored
                // without output.
                if (fht.IsQuadriModelFile(npCommandline.ProjectFilename))
                {
                    QuadriModel qm = fhp.OpenQuadriModelFileAndAddToBinder(npCommandline.ProjectFilename);
                    // This assignment happens before the null check, so ActiveModel is assigned
                    // even when the open returned null.
                    Novapoint.EnsureCurrentBinder().ActiveModel = qm;

                    if (qm != null)
                    {
                        RunMultiTask(qm, npCommandline);

                        // ServerOp is compared case-sensitively with exactly "share" and
                        // "receive". Any other value skips the server step without a message.
                        if (npCommandline.ServerOp != null)
                        {
                            if (npCommandline.ServerOp == "share")
                            {
                                ShareToServer(qm, npCommandline);
                            }
                            else if (npCommandline.ServerOp == "receive")
                            {
                                ReceiveFromServer(qm);
                            }
                        }

                        // Publishing happens only when an EasyAccess project id and a presentation
                        // task are given on the command line.
                        PublishToEasyAccess(qm, npCommandline);

                        // Any exit action other than None ends the process. Only SaveChangeAndExit
                        // saves the model first, and other values exit without saving.
                        if (npCommandline.ExitAction != ExitApplicationAction.None)
                        {
                            if (npCommandline.ExitAction == ExitApplicationAction.SaveChangeAndExit)
                            {
                                qm.Save();
                            }
                            //
                            // Delete session file
                            // 
                            string sessionFilePath = ApplicationBase.Instance.Configuration.ApplicationLogPath +
                                                     "\\" +
                                                     Application.ProductName +
                                                     ".Session";
                            // The path joins the configured log folder, the product name and the
                            // ".Session" extension. For example, folder C:\Logs and product App
                            // give C:\Logs\App.Session.
                            if (File.Exists(sessionFilePath))
                            {
                                ILog log_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                // A failed delete is only logged, so the process is still killed
                                // below.
                                try
                                {
                                    File.Delete(sessionFilePath);
                                    log_.InfoFormat("Session file '" + sessionFilePath + "' deleted.");
                                }
                                catch (Exception ex)
                                {
                                    log_.Error("Failed to delete session file '" + sessionFilePath + "'.", ex);
                                }
                            }

                            // Kill ends the process at once without a normal shutdown, so no code
                            // after this call runs, including the caller's.
                            Process.GetCurrentProcess().Kill();
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// Share tasks on the current server
        /// </summary>
        /// <param name="model"></param>
        /// <param name="npCommandline"></param>
        private void ShareToServer(QuadriModel model, NovapointCommandLineInterpreter npCommandline)
        {
            ILog log_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // ShareTasks holds task ids separated by ';'. Empty entries are dropped, so "id1;;id2"
            // gives two entries.
            string taskIds = npCommandline.ShareTasks;
            List<object> shareParams = new List<object>();
            // With no ids the list starts empty, but the share action still runs below with only
            // the description.
            if (!String.IsNullOrWhiteSpace(taskIds))
            {
                string[] taskIdsArray = taskIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                QuadriTaskTree tree = model.TaskTree;
                foreach (string str in taskIdsArray)
                {
                    Guid taskId;
                    QuadriTaskDefinition def=null;
                    // An entry that is not a valid Guid leaves def null and is reported like an
                    // unknown id. Unlike RunMultiTask, bad entries are skipped and the rest are
                    // still shared.
                    if (Guid.TryParse(str, out taskId))
                    {
                        def = tree.TaskIndex.FindTaskDefinition(taskId);
                    }
                    if (def == null)
                    {
                        string message = String.Format("Cannot find the task with id: {0}", str);
                        log_.ErrorFormat(message);
                        Console.Error.WriteLine("!" + message);
                    }
                    else
                    {
                        shareParams.Add(def);
                    }
                }
            }
            // The action is looked up by its full type name as a string, so renaming that class
            // breaks only this lookup, and only at runtime.
            ActionBase sharedAction = Novapoint.Instance.ActionManager.Find("Cyvovo.Novapoint.Core.Server.UI.ServerActions.ShareSelectedSilentlyAction");
            if (sharedAction != null)
            {
                string description = npCommandline.ShareDescription;
                // The description is appended after all resolved definitions, so the action gets a
                // list whose last element is the description.
                shareParams.Add(description);
                sharedAction.Execute(shareParams);
            }
            else
            {
                string message = String.Format("Cannot find share action");
                log_.ErrorFormat(message);
                Console.Error.WriteLine("!" + message);
            }
        }

        /// <summary>
        /// Receive project from the server
        /// </summary>
        /// <param name="model"></param>
        private void ReceiveFromServer(QuadriModel model)
        {
            ILog log_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // The action is found by full type name like the share action, but it is given the
            // model itself rather than a parameter list.
            ActionBase receiveAction = Novapoint.Instance.ActionManager.Find("Cyvovo.Novapoint.Core.Server.UI.ServerActions.ReceiveSilentlyAction");
            if (receiveAction != null)
            {
                receiveAction.Execute(model);
            }
            else
            {
                string message = String.Format("Cannot find receive action");
                log_.ErrorFormat(message);
                Console.Error.WriteLine("!" + message);
            }
        }

        /// <summary>
        /// To run multi tasks
        /// </summary>
        /// <param name="model"></param>
        private void RunMultiTask(QuadriModel model, NovapointCommandLineInterpreter npCommandline)
        {
            //
            // Get task id to exeecute
            //
            string ids = npCommandline.BatchTaskParams;
            if (String.IsNullOrWhiteSpace(ids))
            {
                return;
            }

            ILog log_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // Ids are separated by ';' and their tasks run in the order given.
            var splitIds = ids.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (splitIds != null)
            {
                foreach (var sid in splitIds)
                {
                    Guid id;
                    // An invalid Guid stops the whole batch, including later ids, and is logged
                    // but not written to standard error.
                    if (!Guid.TryParse(sid, out id))
                    {
                        log_.ErrorFormat("{0} is not a valid Guid", sid);
                        return;
                    }
                    //
                    // Find task definition
                    //
                    QuadriTaskDefinition taskDef = model.TaskRoot.TaskIndex.FindTaskDefinition(id);
                    // An unknown id also stops the batch, and tasks earlier in the list have
                    // already run.
                    if (taskDef == null)
                    {
                        string message = String.Format("Cannot find the task with id: {0}", id);
                        log_.ErrorFormat(message);
                        Console.Error.WriteLine("!" + message);
                        return;
                    }
                    //
                    // Can perform the task
                    //
                    if (TaskActions.CanPerformTask(taskDef, TaskPerformerVerb.AutorunTask))
                    {
                        TaskActions.PerformTask(taskDef, TaskPerformerVerb.AutorunTask);
                    }
                    else
                    {
                        string message = String.Format("Cannot perform the task with id: {0}", id);
                        log_.ErrorFormat(message);
                        Console.Error.WriteLine("!" + message);
                    }
                }
            }

        }

        /// <summary>
        /// To run task
        /// </summary>
        /// <param name="model"></param>
        private void RunTask(QuadriModel model, NovapointCommandLineInterpreter npCommandline)
        {
            //
            // Get task id and set properties if have to execute
            //
            string idParams = npCommandline.BatchTaskParams;
            if (String.IsNullOrWhiteSpace(idParams))
            {
                return;
            }

            ILog log_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            String idAsString = null;
            String taskParams = null;
            // The option holds one task id, optionally followed by ';' and a property string.
            // "GUID;A=1|B=x" gives the id "GUID" and the params "A=1|B=x". "GUID;" gives no
            // params, because the index then equals the length.
            int index = idParams.IndexOf(';');
            if (index < 0)
            {
                idAsString = idParams;
            }
            else
            {
                idAsString = idParams.Substring(0, index);
                ++index;
                if (index < idParams.Length)
                {
                    taskParams = idParams.Substring(index);
                }
            }
            Guid id;
            // An invalid id is logged but not written to standard error.
            if (!Guid.TryParse(idAsString, out id))
            {
                log_.ErrorFormat("{0} is not a valid Guid", idAsString);
                return;
            }
            //
            // Find task definition
            //
            QuadriTaskDefinition taskDef = model.TaskRoot.TaskIndex.FindTaskDefinition(id);
            if (taskDef == null)
            {
                string message = String.Format("Cannot find the task with id: {0}", id);
                log_.ErrorFormat(message);
                Console.Error.WriteLine("!" + message);
                return;
            }
            //
            // Set properties if there is
            //
            if (!String.IsNullOrWhiteSpace(taskParams))
            {
                if (SetTaskParams(taskDef, taskParams) == false)
                {
                    log_.Error("There is a error while setting task's property");
                    return;
                }
            }
            //
            // Can perform the task
            //
            if (TaskActions.CanPerformTask(taskDef, TaskPerformerVerb.AutorunTask))
            {
                TaskActions.PerformTask(taskDef, TaskPerformerVerb.AutorunTask);
            }
            else
            {
                string message = String.Format("Cannot perform the task with id: {0}", id);
                log_.ErrorFormat(message);
                Console.Error.WriteLine("!" + message);
            }
        }

        /// <summary>
        ///  Set task properties
        /// </summary>
        /// <param name="taskDef"></param>
        /// <param name="taskParams"></param>
        /// <returns></returns>
        private bool SetTaskParams(QuadriTaskDefinition taskDef, string taskParams)
        {
            ILog log_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            GenericTaskSerializer serializer = null;
            try
            {
                // Property pairs are separated by '|', and empty pairs are dropped.
                String[] propertyArray = taskParams.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                //
                // Create serializer
                // 
                serializer = new GenericTaskSerializer(taskDef.TaskTypeTag);
                // The serializer starts from the task's last execution when there is one, and
                // otherwise from the definition itself.
                if (taskDef.LastExecution != null)
                {
                    serializer.Initialize(taskDef.LastExecution);
                }
                else
                {
                    serializer.Initialize(taskDef);
                }

                foreach (String p in propertyArray)
                {
                    // Text before the first '=' is the name and everything after it is the value,
                    // so "Path=a=b" sets Path to "a=b". An entry without '=' is skipped silently.
                    int index = p.IndexOf('=');
                    if (index >= 0)
                    {
                        String name = p.Substring(0, index);
                        String val = p.Substring(index+1);
                        // Pairs with a blank name or value are skipped, so a property cannot be
                        // set to an empty value this way.
                        if (!String.IsNullOrWhiteSpace(name) && !String.IsNullOrWhiteSpace(val))
                        {
                            // The first property that cannot be set stops the loop and returns
                            // false, after earlier properties have already been passed to the
                            // serializer.
                            if (!SetTaskParameter(serializer, name, val))
                            {
                                log_.ErrorFormat("Cannot set task's property {0} to {1}", name, val);
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while parsing or setting is logged and reported to the caller as
                // false.
                log_.Error(e.Message, e);
                return false;
            }
            finally
            {
                // Once the serializer was created, Uninitialize runs on every exit path, including
                // the early false return and the exception path.
                if (serializer != null)
                {
                    serializer.Uninitialize();
                }
            }
            return true;
        }
        /// <summary>
        /// Finds the first property definition whose name matches exactly (case-sensitive) and sets
        /// it by its data type. Only String and StringList are handled, and any other type or a
        /// missing name returns false. StringList values are split on ';' with empties removed, so
        /// "a;;b" becomes [a, b]. This works inside RunTask's option because only the first ';'
        /// there separates the id.
        /// </summary>
        private bool SetTaskParameter(GenericTaskSerializer gts, String name, String val)
        {
            foreach (TaskPropertyDefinition tpd in gts.Definition.Properties)
            {
                if (tpd.Name == name)
                {
                    switch (tpd.Datatype)
                    {
                        case TaskPropertyType.String:
                            {
                                gts.SetStringProperty(tpd, val);
                                return true;
                            }
                        case TaskPropertyType.StringList:
                            {
                                String[] itemArray = val.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                gts.SetStringListProperty(tpd, new List<String>(itemArray));
                                return true;
                            }
                    }
                    // Leaves the loop after the first name match, so a later property with the
                    // same name is never tried.
                    break;
                }
            }
            return false;
        }
        private void PublishToEasyAccess(QuadriModel model, NovapointCommandLineInterpreter npCommandline)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            string outputOptionsId = npCommandline.Public2EasyAccessOption;
            string projectId = npCommandline.EasyAccessProjectId;
            string username = npCommandline.VdcUserName;
            string password = npCommandline.VdcPassword;

            //
            // Check parameters
            //
            if (string.IsNullOrWhiteSpace(projectId) || string.IsNullOrWhiteSpace(npCommandline.Public2EasyAccessPresentationTask))
            {
                return;
            }
            Guid taskId;
            if(!Guid.TryParse(npCommandline.Public2EasyAccessPresentationTask, out taskId))
            {
                Console.Error.WriteLine("!" + npCommandline.Public2EasyAccessPresentationTask + "is not a Guid");
                return;
            }

            // Type.GetType with an assembly-qualified name returns null when the type cannot be
            // found, and that case is reported as the extension not being loaded.
            Type originalType = Type.GetType("Cyvovo.Novapoint.Extensions.EasyAccess.EasyAccessActions, Novapoint.EasyAccess");
            if (null == originalType)
            {
                Console.Error.WriteLine("!Please load EasyAccess extension");
                return;
            }

            // Only a public static method with this exact name is accepted, and its absence is
            // reported as an outdated extension.
            MethodInfo originalMethod = originalType.GetMethod("PublishToEasyAccessSilenlly",  BindingFlags.Static|BindingFlags.Public);
            if (null == originalMethod)
            {
                Console.Error.WriteLine("!The extension need to be updated");
                return;
            }


            // Progress reports go to standard error without the '!' prefix, so (40, "Uploading")
            // prints "Uploading: 40%".
            Action<int, string> progressLogger = (percentage, text) =>
            {
                Console.Error.WriteLine($"{text}: {percentage}%");
            };
            // The cast and the argument array expect a method that returns Task<string> and takes
            // these seven arguments in this order. A different signature throws here.
            var task = (System.Threading.Tasks.Task<string>)originalMethod.Invoke(null, new object[] { 
                model, outputOptionsId, taskId, projectId, username, password, progressLogger });
            // Pumps Windows messages until the task finishes instead of blocking the thread in a
            // plain wait, so UI-thread work keeps being processed meanwhile.
            while (!task.IsCompleted)
            {
                Application.DoEvents();
            }
            // Reading Result on a faulted task rethrows its exception wrapped in an
            // AggregateException. A non-null result is reported as a '!' message, and null means
            // nothing to report.
            string result = task.Result;
            if (result!=null)
            {
                Console.Error.WriteLine("!" + result);
            }
        }
    }
}
