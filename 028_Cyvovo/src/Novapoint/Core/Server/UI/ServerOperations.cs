/*
 * Runs one server operation at a time through static state. StartProcess stores the header and the
 * worker, hooks the ServerCallback progress, message and validation events, and opens a
 * ProgressDialogBox on its own thread. It then runs the worker on the calling thread and unhooks
 * the events afterwards. Progress and status text are written under a lock and exposed through
 * locked properties, and timing logs and the Windows taskbar state bracket each run.
 * HandleServerAccessException chooses, by each exception's handling kind, whether to log, show a
 * message box, or tell the caller to rethrow.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using QuadriBIMClientAPI.Model;
using Cyvovo.Novapoint.UI.Resources;
using Cyvovo.Core.Log;
using System.Text;
using Cyvovo.Core.Application;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Xml.Serialization;
using log4net;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    public class ServerOperations
    {
        /// <summary>
        /// Handed to the timing log as the expected step count.
        /// </summary>
        private static int m_TotalNumberOfSteps = 0;
        /// <summary>
        /// Percent from 0 to 100. It only rises within a run and is reset to 0 by StartProcess.
        /// </summary>
        private static int m_CurrentProgress = 0;
        private static string m_CurrentStatusMessage;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Guards progress, status message, the two flags and the CurrentProgressDialogBox read.
        /// </summary>
        private static object m_LockObject = new object();

        /// <summary>
        /// Set by StartProcess, so ReportValidationError depends on a StartProcess having run
        /// first.
        /// </summary>
        private static IUserLog m_UserLog;
        private static WorkerDelegate m_WorkToDo;
        /// <summary>
        /// Worker result, or false after a handled ServerAccessException. LogServerOpEnd reads it.
        /// </summary>
        private static bool m_Result;
        private static string m_Header;
        private static string m_HeaderDescription;
        private static int m_TickCount;
        /// <summary>
        /// Assigned on the dialog thread, so it is null until that thread has created the dialog.
        /// </summary>
        private static ProgressDialogBox m_ProgressDialogBox;
        private static Thread m_Thread;
        private static bool m_AbortEnabled;
        private static bool m_ThrowDebugExceptionEnabled;

        /// <summary>
        /// Order: reset the shared state, subscribe the callbacks, start the dialog thread, then
        /// run DoWork synchronously. The finally block unsubscribes even when DoWork throws. The
        /// thread is not joined here.
        /// </summary>
        public static Boolean StartProcess(String header, String headerDescription, Int32 totalNumberOfSteps, WorkerDelegate workToDo)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            m_Log.DebugFormat("Enter ServerOperations.StartProcess [header:{0}]", header);
            m_Header = header;
            m_HeaderDescription = headerDescription;
            m_WorkToDo = workToDo;
            m_CurrentProgress = 0;
            m_CurrentStatusMessage = "";
            m_AbortEnabled = true;
            m_ThrowDebugExceptionEnabled = false;

            m_TotalNumberOfSteps = totalNumberOfSteps;

            SetUpProgressCallbacks();

            try
            {
                m_Thread = new Thread(StartProgressDialogBox);
                m_Thread.Start();

                DoWork();
                return m_Result;
            }
            finally
            {
                TearDownProgressCallbacks();
                m_Log.DebugFormat("Exit ServerOperations.StartProcess [used: {0} ms, header: '{1}']", sw.ElapsedMilliseconds, header);
            }
        }

        /// <summary>
        /// Centers the dialog on the main form. Example: main form at X 100 with width 1000 and
        /// dialog width 400 gives 100 + 500 - 200 = 400. ShowDialog blocks this thread until the
        /// dialog closes.
        /// </summary>
        private static void StartProgressDialogBox()
        {
            m_ProgressDialogBox = new ProgressDialogBox(m_Header, m_HeaderDescription);
            m_ProgressDialogBox.Location = new System.Drawing.Point(ApplicationBase.Instance.MainForm.Location.X +
                ApplicationBase.Instance.MainForm.Size.Width / 2 - m_ProgressDialogBox.Size.Width / 2,
                ApplicationBase.Instance.MainForm.Location.Y + ApplicationBase.Instance.MainForm.Size.Height / 2 - m_ProgressDialogBox.Size.Height / 2);
            m_ProgressDialogBox.ShowDialog();
        }

        private static void DoWork()
        {
            ServerManagerFactory.Instance().progressReset();
            // Starts the bar at 3 so the run shows visible progress before the worker reports any.
            SetProgress(3);

            try
            {
                LogServerOpBegin(m_Header);
                // The return inside try still runs the finally block, which logs the end and
                // forces progress to 100.
                m_Result = m_WorkToDo();
                return;
            }
            catch (ServerAccessException serverAccessException)
            {
                m_Log.Error($"ServerAccessException in DoWork!", serverAccessException);
                // Progress reaches 100 before the handler, which may sleep and show a message box.
                SetProgress(100);
                if (!HandleServerAccessException(serverAccessException))
                {
                    throw;
                }

                m_Result = false;
                return;
            }
            finally
            {
                LogServerOpEnd(m_Header);
                SetProgress(100);
            }
        }

        /// <summary>
        /// Truncates toward zero, clamps to 0..100 and keeps only increases. Example: 42.9 becomes
        /// 42 and is ignored if the current value is 50; -5 becomes 0.
        /// </summary>
        public static void SetProgress(double progress)
        {
            Int32 intProgress = (Int32)progress;
            if (intProgress < 0)
            {
                intProgress = 0;
            }
            if (intProgress > 100)
            {
                intProgress = 100;
            }

            // The comparison runs outside the lock; only the write is locked.
            if (intProgress > m_CurrentProgress)
            {
                lock (m_LockObject)
                {
                    m_CurrentProgress = intProgress;
                }
            }
        }

        public static void SetMessage(string message)
        {
            lock (m_LockObject)
            {
                m_CurrentStatusMessage = message;
            }
        }

        public static void NextSubOperationStarted(String message)
        {
            ServerManagerFactory.Instance().timingLogSubOperationBegin(message);
        }

        public static void CurrentSubOperationCompleted()
        {
            ServerManagerFactory.Instance().timingLogSubOperationEnd();
        }

        /// <summary>
        /// Writes the OracleErrorMessage to the user log set by StartProcess.
        /// </summary>
        public static void ReportValidationError(ValidationError validationError)
        {
            m_UserLog.Error(validationError.OracleErrorMessage);
        }

        /// <summary>
        /// Must be paired with TearDownProgressCallbacks, or these handlers stay attached to the
        /// ServerCallback singleton.
        /// </summary>
        private static void SetUpProgressCallbacks()
        {
            ServerCallback.Instance().SetProgressEvent += SetProgress;
            ServerCallback.Instance().SetMessageEvent += SetMessage;
            ServerCallback.Instance().SetValidationErrorEvent += ReportValidationError;
        }

        private static void TearDownProgressCallbacks()
        {
            ServerCallback.Instance().SetProgressEvent -= SetProgress;
            ServerCallback.Instance().SetMessageEvent -= SetMessage;
            ServerCallback.Instance().SetValidationErrorEvent -= ReportValidationError;
        }

        /// <summary>
        /// Records the start tick and starts the timing log with text of the form "header (Model:
        /// archive/schema. server)". The taskbar is set to indeterminate.
        /// </summary>
        private static void LogServerOpBegin(String operation)
        {
            m_TickCount = System.Environment.TickCount;
            ServerProperties selServerProperties = ServerManagerFactory.Instance().getSelectedServerProperties();
            QuadriBIMClientAPI.Model.Archive archive = ServerManagerFactory.Instance().getArchive();
            String logString = string.Format("{0} (Model: {1}/{2}. {3})", operation, archive.Name, selServerProperties.ModelSchemaName, selServerProperties.ServerName);
            ServerManagerFactory.Instance().timingLogStart(logString, m_TotalNumberOfSteps);
            SetTaskBarState(TaskbarProgressBarState.Indeterminate);
        }

        /// <summary>
        /// Elapsed milliseconds come from the TickCount difference. Example: 1500 ms prints as
        /// "00:00:01.5000000", which ends in "0000" and is cut to "00:00:01.500". The completed or
        /// failed text depends on m_Result.
        /// </summary>
        private static void LogServerOpEnd(String operation)
        {
            int tickCountEnd = System.Environment.TickCount;
            TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, tickCountEnd - m_TickCount);
            String timeSpend = timeSpan.ToString();
            if (timeSpend.EndsWith("0000"))
            {
                timeSpend = timeSpend.Substring(0, timeSpend.Length - 4);
            }
            String logString = String.Format("{0} {1}. {2} {3}", operation,
                m_Result ? Cyvovo.Novapoint.UI.Resources.Resource1.ServerOperationsCompletedMsg : Cyvovo.Novapoint.UI.Resources.Resource1.ServerOperationsFailedMsg,
                Cyvovo.Novapoint.UI.Resources.Resource1.ServerOperationsTimeSpentMsg, timeSpend);

            IUserLog userLog = ApplicationBase.GetUserLogger(typeof(ServerOperations));
            userLog.Info(logString);

            ServerManagerFactory.Instance().timingLogStop();
            SetTaskBarState(TaskbarProgressBarState.NoProgress);
        }

        /// <summary>
        /// Skipped on unsupported platforms or after an earlier failure. The first exception
        /// latches ExceptionFromTaskbarManager, so later calls return at once.
        /// </summary>
        private static void SetTaskBarState(TaskbarProgressBarState state)
        {
            if (!TaskbarManager.IsPlatformSupported)
            {
                return;
            }

            if (ExceptionFromTaskbarManager)
            {
                return;
            }

            try
            {
                TaskbarManager.Instance.SetProgressState(state);
            }
            catch (Exception exception)
            {
                // It should only fail the very first time setProgressState is called. It sets a flag since if it fails once, it will always fail
                m_Log.ErrorFormat("Failed to set task taskbar progress state!", exception);
                ExceptionFromTaskbarManager = true;
            }
        }

        private static bool ExceptionFromTaskbarManager { get; set; }

        /// <summary>
        /// Returns true when the exception counts as handled: null, an Expected NVDB type, a fatal
        /// error written to the user log, or any case that ends in a message box. Only
        /// FatalApplicationErrorDoNotLogException returns false, which the callers in this document
        /// answer by rethrowing. Before that, progress is forced to 100 and the calling thread
        /// sleeps 1.5 s.
        /// </summary>
        public static bool HandleServerAccessException(ServerAccessException serverAccessException)
        {
            // Some NVDB errors are "expected" and do not require showing message box. NvdbExceptionType: Expected.
            if (serverAccessException == null)
            {
                return true;
            }
            if (NvdbExceptionType.Expected == serverAccessException.nvdbExceptionType)
            {
                return true;
            }

            var logText = BuildServerAccessExceptionText(serverAccessException);
            m_Log.Debug($"HandleServerAccessException [{serverAccessException.exceptionHandling}]", serverAccessException);

            SetProgress(100);

            System.Threading.Thread.Sleep(1500);

            var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (serverAccessException.exceptionHandling == ExceptionHandling.FatalApplicationError)
            {
                // Fatal result... log fatal error
                userLog.Fatal(logText, serverAccessException);
                return true;
            }

            if (serverAccessException.exceptionHandling == ExceptionHandling.FatalApplicationErrorDoNotLogException)
            {
                // Fatal result, but no logging
                return false;
            }

            // The verbatim "\n" is a literal backslash followed by n, turned into real line
            // breaks.
            var boxMessage = serverAccessException.Message.Replace(@"\n", Environment.NewLine);
            var icon = MessageBoxIcon.Error;

            switch (serverAccessException.exceptionHandling)
            {
                case ExceptionHandling.Error:
                    icon = MessageBoxIcon.Error;
                    break;

                case ExceptionHandling.Warning:
                    icon = MessageBoxIcon.Warning;
                    break;

                case ExceptionHandling.Information:
                    icon = MessageBoxIcon.Information;
                    break;

                case ExceptionHandling.WarningCanContinue:
                    icon = MessageBoxIcon.Warning;
                    break;

                case ExceptionHandling.Expected:
                    icon = MessageBoxIcon.None;
                    break;
                default:
                    icon = MessageBoxIcon.Error;
                    break;
            }

            // ParentForm is the progress dialog while one exists, otherwise the main form.
            MessageBox.Show(ParentForm, boxMessage, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, icon);

            return true;
        }

        /// <summary>
        /// The exception message, followed by the "NCore.DetailedMessage" entry from Data when
        /// present, with trailing whitespace trimmed.
        /// </summary>
        private static string BuildServerAccessExceptionText(ServerAccessException serverAccessException)
        {
            var sb = new StringBuilder();

            sb.AppendLine(serverAccessException.Message);

            if (serverAccessException.Data.Contains("NCore.DetailedMessage"))
            {
                string detailedMessage = serverAccessException.Data["NCore.DetailedMessage"] as string;

                sb.AppendLine(detailedMessage);
            }

            return sb.ToString().TrimEnd();
        }

        public static int CurrentProgress
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_CurrentProgress;
                }
            }
        }

        public static string CurrentStatusMessage
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_CurrentStatusMessage;
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read from the currently selected server properties and archive.
        /// </summary>
        public static string CurrentURL
        {
            get
            {
                ServerProperties selServerProperties = ServerManagerFactory.Instance().getSelectedServerProperties();
                Archive archive = ServerManagerFactory.Instance().getArchive();
                QuadriProjectURL quadriProjectURL = new QuadriProjectURL(selServerProperties, archive);
                return quadriProjectURL.ToString();
            }
        }

        /// <summary>
        /// False when no dialog exists yet.
        /// </summary>
        public static bool Interrupted
        {
            get
            {
                if (m_ProgressDialogBox == null)
                {
                    return false;
                }
                return m_ProgressDialogBox.Interrupted;
            }
        }

        /// <summary>
        /// Acts only when ShowDeveloperInfo is set: it either kills the process or throws the
        /// exception chosen in the dialog.
        /// </summary>
        public static void CheckForDebugExceptions()
        {
            if (!Novapoint.ShowDeveloperInfo) return;
            if (m_ProgressDialogBox != null)
            {
                if (m_ProgressDialogBox.DebugDoKill)
                {
                    Process.GetCurrentProcess().Kill();
                }
                else if (m_ProgressDialogBox.DebugExceptionToThrow != null)
                {
                    throw m_ProgressDialogBox.DebugExceptionToThrow;
                }
            }
        }

        /// <summary>
        /// None when no dialog exists.
        /// </summary>
        public static TransactionMetaData.TransactionStageEnum DebugTransactionStage
        {
            get
            {
                if (m_ProgressDialogBox == null)
                {
                    return TransactionMetaData.TransactionStageEnum.None;
                }
                return m_ProgressDialogBox.DebugTransactionStage;
            }
        }

        /// <summary>
        /// StartProcess resets this to true; ThrowDebugExceptionEnabled is reset to false.
        /// </summary>
        public static bool AbortEnabled
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_AbortEnabled;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    m_AbortEnabled = value;
                }
            }
        }

        public static bool ThrowDebugExceptionEnabled
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_ThrowDebugExceptionEnabled;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    m_ThrowDebugExceptionEnabled = value;
                }
            }
        }

        public static ProgressDialogBox CurrentProgressDialogBox
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_ProgressDialogBox;
                }
            }
        }

        public static Form ParentForm
        {
            get
            {
                if (m_ProgressDialogBox == null)
                {
                    return ApplicationBase.Instance.MainForm;
                }
                return m_ProgressDialogBox;
            }
        }
    }

    class ServerOperationCanceled : Exception
    {
        public ServerOperationCanceled() : base()
        {
        }
    }
}
