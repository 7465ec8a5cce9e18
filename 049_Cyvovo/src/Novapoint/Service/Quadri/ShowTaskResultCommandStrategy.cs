/*
 * Shows the stored result of a task in a window. It finds the task definition in the active model
 * and builds a window definition keyed by the task GUID. It then picks a drawing rule, and reuses
 * a matching window or opens a new one. ExecuteCommand writes a negative ErrorCode at the first
 * step that fails. After a successful run, the first DrawingComplete event starts a background
 * wait of about one second. The zoom to the result's bounding box is then sent back to the
 * window's thread. m_graphicalWindow and m_lastTaskExecution carry state from ExecuteCommand to
 * that later zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Application;
using QN = Cyvovo.Novapoint;
using System.ComponentModel;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class ShowTaskResultCommandStrategy : ServerCommandInvokerStrategy
    {
        // get a reference to the logger
        protected log4net.ILog m_log;
        public ShowTaskResultCommandStrategy()
        {
            m_log = log4net.LogManager.GetLogger(typeof(ShowTaskResultCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {
            if ((int)CommandIds.ShowTaskResult == cmd.CommandId)
            {
                var result = cmd.Result as ShowTaskResultCommandResult;
                m_log.DebugFormat("Executing ShowTaskResultCommand for task {0} windowType:{1} drawingrule:{2}",
                    ((ShowTaskResultCommand)cmd).TaskGUID, ((ShowTaskResultCommand)cmd).WindowType, ((ShowTaskResultCommand)cmd).DrawingRuleName);

                
                // 1. Get task definition
                QuadriTaskDefinition taskDefinition = null;

                // The helpers report errors with distinct codes. GetTaskDefinition gives -1 to -4,
                // a missing result gives -6, CreateWindowDefinition gives -5, and GetDrawingRule
                // gives -8 or -9. GetOrCreateWindow gives -7, so the caller can tell which step
                // failed.
                result.ErrorCode = this.GetTaskDefinition(ref taskDefinition, ((ShowTaskResultCommand)cmd).TaskGUID);
                if (result.ErrorCode < 0)
                    return;
                if (!taskDefinition.HasResult)
                {
                    result.ErrorCode = -6;
                    return;
                }
                // 2. Instantiate a windowDefinition

                m_lastTaskExecution = taskDefinition.LastExecution;

                UiWindowDefinition windowDefinition = null;
                result.ErrorCode = this.CreateWindowDefinition(ref windowDefinition,
                                            ((ShowTaskResultCommand)cmd).WindowType, 
                                            ((ShowTaskResultCommand)cmd).TaskGUID);
                if (result.ErrorCode < 0)
                    return;
                // 3. Get the right drawingrule from string <windowType, drawingRuleName,>
                DrawingRuleItem drawingRule = null;
                result.ErrorCode = this.GetDrawingRule(ref drawingRule, ((ShowTaskResultCommand)cmd).WindowType, ((ShowTaskResultCommand)cmd).DrawingRuleName);
                if (result.ErrorCode < 0)
                    return;




                // Display in a UiWindowBase
                UiWindowBase windowBase = null;
                // GetOrCreateWindow returns 1 for a reused window, 0 for a new one, and a negative
                // code on failure.
                int windowOwnerType = this.GetOrCreateWindow(ref windowBase, windowDefinition, taskDefinition, drawingRule);
                if ( windowOwnerType < 0 ) 
                {
                    result.ErrorCode = windowOwnerType;
                    return;
                }

                // Keep this window
                m_graphicalWindow = windowBase as GraphicalWindow;
                
                // register the drawing rule
                if ( 1 == windowOwnerType )
                {
                    var pair = new Cyvovo.Core.IO.SourceDisplayDataPair(new Cyvovo.Core.IO.QueryObjectSetPair(taskDefinition.LastExecution.ResultQuery));
                    m_graphicalWindow.Data.Clear();
                    m_graphicalWindow.Data.Add(pair);
                    m_graphicalWindow.CurrentDrawingRule = drawingRule;
                }


                // add zoom handler on drawno
                m_graphicalWindow.RenderManager.DrawingComplete += OnDrawComplete;

                m_graphicalWindow.RefreshView();
                m_log.Debug("ExecuteCommand ShowTaskResultCommandStrategy Successfully ENDED");
            }
        }

        /// <summary>
        /// Returns 0 and sets drawingRule on success. It returns -9 if windowType does not parse as
        /// a DrawingRuleType (case is ignored) and -8 if no rule matches. Names are matched as
        /// substrings of the rule file's full path, and the first match in the list wins. For
        /// example, "Road" matches both ...\Road.xml and ...\RoadEdge.xml, and whichever comes
        /// first is chosen. The -8 check relies on the caller passing drawingRule in as null.
        /// </summary>
        public int GetDrawingRule(ref DrawingRuleItem drawingRule, string windowType, string drawingRuleName)
        {
            // 1. get the right drawingruletype
            DrawingRuleType drawingRuleType = DrawingRuleType.GraphicalModel;
            if (false == Enum.TryParse<DrawingRuleType>(windowType, true, out drawingRuleType))
            {
                return -9;
            }

            List<DrawingRuleItem> rules = NovapointConfiguration.GetAllDrawingRules(drawingRuleType, null, true);
            foreach (DrawingRuleItem item in rules)
            {
                if (item.FileName.FullName.Contains(drawingRuleName))
                {
                    drawingRule = item;
                    break;
                }
            }
            if ( null == drawingRule )
                return -8;
            return 0;
        }

        /// <summary>
        /// Every definition whose type name contains windowTypeString is checked, and the last
        /// match wins. The new definition's ID is the task GUID string. GetOrCreateWindow compares
        /// against this ID when looking for an existing window.
        /// </summary>
        public int CreateWindowDefinition(ref UiWindowDefinition windowDefinition, string windowTypeString, Guid taskGUID ) 
        {
            
            Type t = null;
            foreach (UiWindowDefinition def in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (def.WindowType.Name.Contains(windowTypeString))
                    t = def.WindowType;
            }
            if ( null == t)
                return -5;
            windowDefinition = new UiWindowDefinition(taskGUID.ToString(), t);
            return 0;
        }
        /// <summary>
        /// Walks from the Novapoint instance to CurrentBinder, then ActiveModel, then the task
        /// index. It returns -1, -2, -3 or -4 at the first missing link and 0 when the task is
        /// found.
        /// </summary>
        public int GetTaskDefinition(ref QuadriTaskDefinition taskDefinition, Guid taskGUID )
        {

            if (null == Novapoint.Instance)
            {
                m_log.Debug("Cyvovo::Novapoint::Novapoint::Instance is nullptr");
                
                return -1;
            }

            // 1 get the current Binder
            Binder binder = Novapoint.CurrentBinder;
            if ( null == binder)
            {
                m_log.Debug("Novapoint::Instance->CurrentBinder is nullptr");
                return -2;
            }

            // 2 Get the current model
            QuadriModel model = binder.ActiveModel;
            if (null == model)
            {
                m_log.Debug("CurrentBinder->ActiveModel is nullptr");
                return -3;
            }

            // 3. Find the task definition
            QuadriTaskDefinition foundTaskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(taskGUID);

            // This is assigned before the null check, so on -4 the ref argument is set to null.
            taskDefinition = foundTaskDefinition;

            if (null == foundTaskDefinition)
            {
                m_log.Debug("Can not find a task with selected GUID");
                return -4;
            }

            return 0;
        }

        /// <summary>
        /// An existing window is reused only if three things all match: its exact type, its ID, and
        /// a title that contains the task name. Otherwise a new window is opened on the task's last
        /// result query. It is given the task name as its title and the definition ID, so a later
        /// call with the same task finds it instead of opening another window.
        /// </summary>
        public int GetOrCreateWindow(ref UiWindowBase windowBase, UiWindowDefinition windowDefinition, 
                                    QuadriTaskDefinition taskDefinition, DrawingRuleItem drawingRule   )
        {
            UiWindowBase window;
            foreach (UiWindowBase win in ApplicationBase.Instance.UI.WindowManager.Windows)
            {
                window = win as UiWindowBase;
                if (window.GetType() == windowDefinition.WindowType
                    && window.ID == windowDefinition.ID
                    && window.Text.Contains(taskDefinition.Name))
                {
                    windowBase = window;
                    return 1;
                }
            }

            window = NovapointCreator.Instance.OpenNewWindow(windowDefinition, taskDefinition.LastExecution.ResultQuery, taskDefinition.Name);

            windowBase = window;

            if (null == window)
            {
                return -7;
            }

            windowBase.Text = taskDefinition.Name;
            GraphicalWindow graphicalWindow = windowBase as GraphicalWindow;
            if (null != graphicalWindow)
            {
                graphicalWindow.CurrentDrawingRule = drawingRule;
            }

            windowBase.ID = windowDefinition.ID;
    

            return 0; // made a new window
        }


        /// <summary>
        /// Runs on the window's thread through BeginInvoke. It reruns the stored result query so
        /// that the extent reflects the current model data.
        /// </summary>
        public void ZoomToTaskResult()
        {
            var taskResult = m_lastTaskExecution.Model.RunQuery(m_lastTaskExecution.ResultQuery);

            m_graphicalWindow.ZoomToExtent(taskResult.BoundingBox);

        }

        /// <summary>
        /// The handler unsubscribes itself here, so later redraws do not zoom again. The wait runs
        /// on a BackgroundWorker so that the thread raising DrawingComplete is not held up for a
        /// second.
        /// </summary>
        private void OnDrawComplete(object obj, EventArgs e)
        {
            // thread it
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += WaitALittleThenZoomToTaskResult;
            bw.RunWorkerAsync();
            // remove handler
            m_graphicalWindow.RenderManager.DrawingComplete -= OnDrawComplete;
        }

        /// <summary>
        /// This busy-waits by yielding until at least one whole second has passed (span.Seconds
        /// &gt;= 1). It then uses BeginInvoke because the zoom must run on the window's own thread,
        /// not on this worker thread.
        /// </summary>
        private void WaitALittleThenZoomToTaskResult(object sender, DoWorkEventArgs e)
        {
            // Wait here because we don't know if scene has finished drawing
            DateTime sleepStart = DateTime.Now;
            DateTime sleepEnd = DateTime.Now;
            // sleep for at least one second
            TimeSpan span = sleepEnd.Subtract(sleepStart);
            if ( span.Seconds < 1 )
            {
                do  // Loop as long as the time interval is less than one second
                {
                    // Yield execution so that other threads can do work
                    System.Threading.Thread.Yield();
                    sleepEnd = DateTime.Now;

                    // Determine the new time interval
                    span = sleepEnd.Subtract(sleepStart);
                }
                while (span.Seconds < 1);
            }
            // zoom to TaskResult
            ZoomToTaskResultDelegate del = new ZoomToTaskResultDelegate(this.ZoomToTaskResult);
            m_graphicalWindow.BeginInvoke(del);
        }
        private Cyvovo.Core.UI.GraphicalWindow m_graphicalWindow;
        private QuadriTaskExecution m_lastTaskExecution;
    }
}
