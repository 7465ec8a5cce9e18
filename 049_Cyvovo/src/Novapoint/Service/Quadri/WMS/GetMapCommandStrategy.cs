/*
 * Renders a map image for a GetMap request from a plan presentation task in the active Quadri
 * model. ExecuteCommand runs a fixed series of checks, each with its own negative error code from
 * -1 to -8: a running instance, a binder, an active model with a project, a matching CRS id, the
 * named task, its selection and its graphical-window drawing rule. It then runs the selection
 * query in memory and passes the feature set and the rule file to DrawMap, which writes the bitmap
 * into the command's result. An exception thrown while drawing is logged and reported as -10000.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Remoting.Lifetime;
using System.Diagnostics;
using Cyvovo.Core;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri.WMS
{
    public class GetMapCommandStrategy : ServerCommandInvokerStrategy
    {
        #region Members

        /// <summary>
        /// Logger for this strategy, set in the constructor.
        /// </summary>
        protected ILog m_log;

        #endregion

        #region Constructors

        public GetMapCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetMapCommandStrategy));
        }

        #endregion

        #region Public methods

        public override void ExecuteCommand(ICommand cmd)
        {
            // Any other command id is ignored and the result is left untouched.
            if (cmd.CommandId == CommandIds.GetMap)
            {
                GetMapCommand receivedCommand = cmd as GetMapCommand;
                GetMapCommandResult result = cmd.Result as GetMapCommandResult;

                m_log.Debug("Executing GetMapCommand");
                #region Error checking

                Novapoint np = Novapoint.Instance;
                if (null == np)
                {
                    // The checks run in order and stop at the first failure, so the code names the
                    // first missing piece: -1 instance, -2 binder, -3 model.
                    result.ErrorCode = -1;
                    return;
                }

                Binder binder = Novapoint.CurrentBinder;
                if (null == binder)
                {
                    result.ErrorCode = -2;
                    return;
                }

                var quadriModel = binder.ActiveModel;
                if (null == quadriModel)
                {
                    result.ErrorCode = -3;
                    return;
                }

                IntPtr ptr = quadriModel.Project.ProjectPtr;
                if (null == quadriModel.Project)
                {
                    result.ErrorCode = -4;
                    return;
                }
                // The requested CRS id must equal the project's projected CRS id exactly; the
                // command does no reprojection.
                if (quadriModel.Project.CRS.ProjectedCrsId != receivedCommand.CrsId)
                {
                    result.ErrorCode = -5;
                    return;
                }

                // Fails with -6 unless a direct child task of the model root has the
                // PLAN_PRESENTATION tag and exactly this name.
                QuadriTaskDefinition planPresentationTask = FindTask(quadriModel, receivedCommand.TaskName);
                if (null == planPresentationTask)
                {
                    result.ErrorCode = -6;
                    return;
                }

                // The task's selection is read from its property named SELECTION.
                QuadriSelection correctedSelection = planPresentationTask.Properties.GetSelection("SELECTION");
                if (null == correctedSelection)
                {
                    result.ErrorCode = -7;
                    return;
                }
                // The query runs in memory on the task's own selection, so what is drawn depends
                // only on the task and not on the command.
                QuadriFeatureSet featureSet = quadriModel.RunQueryInMemory(correctedSelection) as QuadriFeatureSet;

                #endregion
                #region Get Graphical Window
                
               
                // A task without this drawing-rule property fails with -8 before any rule lookup
                // is made.
                if (!planPresentationTask.Properties.ContainsStringProperty("Input.DrawingRuleFile.GraphicalWindow"))
                {
                    result.ErrorCode = -8;
                    return;
                }
                string grWindowFile = planPresentationTask.Properties.get_StringProperties("Input.DrawingRuleFile.GraphicalWindow");
                // Find the drawing rule item with the given 
                DrawingRuleItem ri = NovapointConfiguration.FindDrawingRule(DrawingRuleType.GraphicalWindow, grWindowFile);
                // Could not find, just pick the first one we find
                if (null == ri)
                {
                    // When the named rule cannot be found, the first graphical-window rule in the
                    // configuration is used instead.
                    List<DrawingRuleItem> allDrawingRules = NovapointConfiguration.GetAllDrawingRules(DrawingRuleType.GraphicalWindow, null, true);
                    if (null != allDrawingRules && allDrawingRules.Count > 0)
                    {
                        ri = allDrawingRules[0];
                    }

                    if (null == ri)
                    {
                            // Having no rule at all gives the same -8 as a task without the
                            // property.
                            result.ErrorCode = -8;
                            return;
                    }
                }
                #endregion

                try
                {

                    // The task's last execution time is read here; if that throws, the catch below
                    // returns -10000.
                    DateTime exportTime = planPresentationTask.LastExecution.Time;
                    DrawMap(receivedCommand, featureSet, correctedSelection.FeatureQuery, ri.FileName.FullName, exportTime);

                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, not the stack trace.
                    m_log.Error(ex.Message);
                    result.ErrorCode = -10000;
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Searches only the direct sub-task types of the root and returns the first
        /// PLAN_PRESENTATION task with a matching name (case-sensitive), or null.
        /// </summary>
        protected QuadriTaskDefinition FindTask(QuadriModel model, string taskName)
        {
            foreach(ITaskType tt in model.TaskRoot.SubTaskTypes)
            {
                QuadriTaskDefinition task = tt as QuadriTaskDefinition;
                if (null != task && task.TaskTypeTag == "PLAN_PRESENTATION" && task.Name == taskName)
                {
                    return task;
                }
            }

            return null;
        }

        protected void DrawMap(GetMapCommand getMapCmd, QuadriFeatureSet featureSet, IQuery query, 
            string drawingRuleFile, DateTime exeTime)
        {
            // The result object is taken from the command itself, so the image written here is the
            // one returned to the caller.
            GetMapCommandResult result = getMapCmd.Result as GetMapCommandResult;
            BoundingBox3D bboxFeatures = featureSet.BoundingBox;
            
            // A plain background image is returned when the requested box does not overlap the
            // feature bounds, or when the request's width or height is more than 0.001 of the
            // features' extent. For example, a request 100 wide over features 50000 wide gives
            // 0.002, which takes this branch.
            if (bboxFeatures.MaxPoint.X <= getMapCmd.MinX || bboxFeatures.MaxPoint.Y <= getMapCmd.MinY || 
                bboxFeatures.MinPoint.X >= getMapCmd.MaxX || bboxFeatures.MinPoint.Y >= getMapCmd.MaxY || 
                Math.Max((getMapCmd.MaxX-getMapCmd.MinX)/bboxFeatures.Size.X, (getMapCmd.MaxY-getMapCmd.MinY)/bboxFeatures.Size.Y) > 0.001)
            {
                // The blank bitmap uses the requested size and is filled only with the background
                // color.
                Bitmap img = new Bitmap(getMapCmd.ImgWidth, getMapCmd.ImgHeight);
                result.Image = img;
                using (Graphics g = Graphics.FromImage(img))
                {
                    Color bgColor = getMapCmd.BgColor;
                    g.Clear(bgColor);
                }
            }
            else
            {
                List<SourceDisplayDataPair> drawList = new List<SourceDisplayDataPair>();
                // The query and its feature set are wrapped together as the single source that the
                // pyramid image builder draws with the rule file.
                QueryObjectSetPair cmbd = new QueryObjectSetPair(query, featureSet);
                drawList.Add(new SourceDisplayDataPair(cmbd));
                BuildPyramidImage builder = new BuildPyramidImage(drawList, drawingRuleFile);
                Point3D maxPoint = new Point3D(getMapCmd.MaxX, getMapCmd.MaxY, 0.0);
                Point3D minPoint = new Point3D(getMapCmd.MinX, getMapCmd.MinY, 0.0);
                // The map box is built from the request's bounds with Z set to 0, so only the X
                // and Y extent matter.
                BoundingBox3D mapBB = new BoundingBox3D(minPoint, maxPoint);
                result.Image = builder.CreateMap(getMapCmd.ImgWidth, getMapCmd.ImgHeight, mapBB);
            }

            // make background transparent if requested
            if (getMapCmd.Transparent)
            {
                Color bgColor = getMapCmd.BgColor;
                // This runs on both branches, so a blank tile becomes fully transparent when
                // transparency is requested.
                result.Image.MakeTransparent(bgColor);
            }
        }

        /// <summary>
        /// Static, so a single table is shared by every instance of this strategy.
        /// </summary>
        protected static Hashtable m_renderMgrCached = new Hashtable();

        /// <summary>
        /// Render manager subclass that holds a last build time and a wrapped RenderManager, which
        /// starts as null.
        /// </summary>
        protected class CachedRenderManager : RenderManager
        {
            DateTime m_lastTimeBuild;

            RenderManager m_renderMgr = null;
        }

        #endregion


    }
}
