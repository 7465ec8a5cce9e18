/*
 * Produces a DWG file either from a presentation task picked by id or, when the id is zero, from
 * the active graphical window. DoCreateOutputFile chooses the source: a non-zero id goes through
 * GetTaskParameters, which looks up the task definition, its serializer and a drawing rule path in
 * the active model. Otherwise the active window must be one of the supported window types. Plan
 * and 3D sources are converted by MapAsDwg, while cross- and long-section sources are rendered by
 * a RenderManager into a section render target that writes the DWG. When the serializer reports
 * the drawing rule file as temporary, DoCreateOutputFile deletes it after the attempt, and also
 * when the task parameters turn out unusable.
 */
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.PresentAs.ResourceFiles;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Beldalio.UserControls;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Toolkits;
using RibbonResources = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// Creates Dwg file from a presentation task or from the active window
    /// </summary>
    public static class CreateFileHelper
    {
        /// <summary>
        /// A non-zero taskTypeId takes priority over any active window. If that task cannot be
        /// resolved, the method returns false and does not fall back to the window. The boundary
        /// option only reaches the plan and 3D conversions.
        /// </summary>
        public static bool DoCreateOutputFile(int taskTypeId, PresentAsDwgOptions options, FeatureQueryToolOptions boundaryOption, string outputDwg)
        {
            bool result = false;

            GraphicalWindow activeWnd = null;
            QuadriTaskDefinition taskDefinition = null;
            PresentationTaskSerializerBase taskSerializer = null;
            string drawingRulePath = "";
            bool isTemp = false;
            ExportFrom from = ExportFrom.ActiveWindow;
            if (HasValidTaskSelected(taskTypeId))
            {
                if (!GetTaskParameters(taskTypeId, out taskDefinition, out taskSerializer, out drawingRulePath, out isTemp))
                {
                    // A failed lookup may still have produced a temporary rule file, because
                    // GetTaskParameters keeps the ref values that CreateSerializer filled in. If
                    // the model or task lookup failed first, the path stays "" and isTemp stays
                    // false, so nothing is deleted.
                    if (isTemp && !string.IsNullOrWhiteSpace(drawingRulePath))
                    {
                        File.Delete(drawingRulePath);
                    }
                    return false;
                }
                from = ExportFrom.Task;
            }
            else if (HasValidActiveWindow(out activeWnd))
            {
                from = ExportFrom.ActiveWindow;
            }
            else
            {
                ILog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(RibbonResources.NoSelectionNorWindow);

                return false;
            }

            // Only the two successful branches above reach this point, so activeWnd is non-null in
            // the ActiveWindow case and the task outputs are set in the Task case.
            switch (from)
            {
                case ExportFrom.ActiveWindow:
                    result = DoCreateFileFromActiveWindow(activeWnd, options, boundaryOption, outputDwg);
                    break;
                case ExportFrom.Task:
                    result = DoCreateFileFromSelectedTask(taskDefinition, taskSerializer, drawingRulePath, options, boundaryOption, outputDwg);
                    // The temporary rule file is deleted only after conversion, because the
                    // section branches read it from disk while rendering.
                    if (isTemp)
                    {
                        File.Delete(drawingRulePath);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Section windows are passed to the section helpers with no task or baseline, so those
        /// helpers take the section model from the window itself. Any other window gets the
        /// boundary written into the options and is converted by MapAsDwg.
        /// </summary>
        public static bool DoCreateFileFromActiveWindow(GraphicalWindow activeWnd, PresentAsDwgOptions options, FeatureQueryToolOptions boundaryOption, string outputDwg)
        {
            bool result = false;


            if (SectionWindowWrapper.IsCrossSection(activeWnd))
                result = presentCrossSection(activeWnd.RenderManager, activeWnd, null, null, options, outputDwg);
            else if (SectionWindowWrapper.IsLongSection(activeWnd))
                result = presentLongSection(activeWnd.RenderManager, activeWnd, null, options, outputDwg);
            else
            {
                options.SetBoundary(boundaryOption);
                MapAsDwg conv = new MapAsDwg();
                result = conv.DoConvert(activeWnd, outputDwg, options);
            }
            return result;
        }

        /// <summary>
        /// This overload takes no boundary option. It returns false and logs an error for any
        /// window that SectionWindowWrapper.Create wraps, meaning a non-null wrapper. Every other
        /// window is converted with the options exactly as passed.
        /// </summary>
        public static bool DoCreateFileFromActiveWindow(GraphicalWindow activeWnd, PresentAsDwgOptions options, string outputDwg)
        {
            bool result = false;
            var wrapper = SectionWindowWrapper.Create(activeWnd);
            if (wrapper != null)
            {
                ILog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(Cyvovo.Novapoint.Properties.Resources.NoCrossSectionSupport);
            }
            else
            {
                MapAsDwg conv = new MapAsDwg();
                result = conv.DoConvert(activeWnd, outputDwg, options);
            }
            

            return result;
        }

        /// <summary>
        /// Runs the serializer's source selection against the task's model in memory, then
        /// dispatches on TaskTypeTag. Any tag other than the four listed leaves the result false.
        /// Plan and 3D tasks pass the feature set plus all of its connected net elements to
        /// MapAsDwg. Section tasks build a fresh RenderManager from the drawing rule XML.
        /// </summary>
        public static bool DoCreateFileFromSelectedTask(QuadriTaskDefinition taskDefinition, PresentationTaskSerializerBase taskSerializer, string drawingRulePath,
                                                 PresentAsDwgOptions options, FeatureQueryToolOptions boundaryOption, string dwgFile)
        {
            bool result = false;
            QuadriModel model = taskDefinition.Model as QuadriModel;
            QuadriSelection selection = taskSerializer.SourceSelection;
            QuadriFeatureSet featureSet = model.RunQueryInMemory(selection) as QuadriFeatureSet;

            if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION" || taskDefinition.TaskTypeTag == "3D_PRESENTATION")
            {
                options.SetBoundary(boundaryOption);
                MapAsDwg conv = new MapAsDwg();
                QuadriNetElementSet netElements = featureSet.GetAllConnectedNetElements();
                result = conv.DoConvert(drawingRulePath, featureSet, netElements, dwgFile, options);
            }
            else if (taskDefinition.TaskTypeTag == "CROSS_SECTION_PRESENTATION")
            {
                // build DrawingRuleTree ///////////////
                RenderManager renderManager = new RenderManager();
                // The factory registry is attached to the read arguments before ReadFromXML, so
                // the tree is read with this manager's render factories. BuildDrawing then runs on
                // the queried feature set.
                DrawingRuleTreeReadArgs readargs = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Display);
                readargs.FactoryRegistry = renderManager.RenderFactoryRegistry;
                renderManager.DrawingRuleTree.ReadFromXML(drawingRulePath, readargs);
                renderManager.BuildDrawing(featureSet, true);
                // The as-cast yields null for a serializer of another type. presentCrossSection
                // then creates no render target and returns false.
                CrossSectionTaskSerializer crossTaskSerializer = taskSerializer as CrossSectionTaskSerializer;
                result = presentCrossSection(renderManager, null, taskDefinition, crossTaskSerializer, options, dwgFile);
            }
            else if (taskDefinition.TaskTypeTag == "LONG_SECTION_PRESENTATION")
            {
                // build DrawingRuleTree ///////////////
                RenderManager renderManager = new RenderManager();
                DrawingRuleTreeReadArgs readargs = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Display);
                readargs.FactoryRegistry = renderManager.RenderFactoryRegistry;
                renderManager.DrawingRuleTree.ReadFromXML(drawingRulePath, readargs);
                renderManager.BuildDrawing(featureSet, true);
                LongSectionTaskSerializer longTaskSerializer = taskSerializer as LongSectionTaskSerializer;
                // If no baseline comes back, presentLongSection gets neither a window nor a
                // baseline and returns false.
                LongSectionBaseLine blItem = LongSectionRenderTarget.createOrFindSectionBaselineInModel(taskDefinition, longTaskSerializer);
                result = presentLongSection(renderManager, null, blItem, options, dwgFile);
            }

            return result;
        }

        /// <summary>
        /// The render target comes from the window when the window implements ISectionRenderTarget,
        /// and otherwise from the task definition and serializer. A window that does not implement
        /// that interface leaves the target null, and the method returns false without writing
        /// anything.
        /// </summary>
        private static bool presentCrossSection(RenderManager rm, UiWindowBase activeWnd, QuadriTaskDefinition taskDefinition, CrossSectionTaskSerializer taskSerializer, PresentAsDwgOptions options, string dwgFile)
        {
            CrossSectionRenderTarget rt = null;
            // find sectionmodel
            if (activeWnd != null)
            {
                ISectionRenderTarget window = activeWnd as ISectionRenderTarget;
                if (window != null)
                {
                    rt = new CrossSectionRenderTarget();
                    rt.BaseLineItem = window.SectionModel.BaseLineItem;
                    rt.SectionModel = window.SectionModel;
                }
            }
            else if (taskDefinition != null && taskSerializer != null)
            { // from task properties
                rt = new CrossSectionRenderTarget();

                // A failed section model setup aborts before the DWG is initialised.
                if (rt.initSectionModel(taskDefinition, taskSerializer) == false)
                    return false;
            }

            // Initialize DWG
            if (rt != null && rt.Initialize(dwgFile, options))
            {
                // Render DWG

                rt.DrawAllSection = true;
                // Rendering takes two passes. The first runs over all sections with CalculateBox
                // set. The grid is drawn between the passes, and the second pass runs with
                // CalculateBox cleared.
                rt.CalculateBox = true;
        
                rm.Render(rt);

                rt.CalculateBox = false;

                rt.renderGrid();

                rm.Render(rt);

                // Close is reached only when Initialize succeeded, so a target that fails to
                // initialise is never closed here.
                rt.Close();

                // Operation is finished
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the target the same way as presentCrossSection, but renders a single pass with
        /// no grid and no box calculation.
        /// </summary>
        private static bool presentLongSection(RenderManager rm, UiWindowBase activeWnd, LongSectionBaseLine blItem, PresentAsDwgOptions options, string dwgFile)
        {
            LongSectionRenderTarget rt = null;
            if (activeWnd != null)
            {
                ISectionRenderTarget window = activeWnd as ISectionRenderTarget;
                if (window != null)
                {
                    rt = new LongSectionRenderTarget();
                    rt.BaseLineItem = window.SectionModel.BaseLineItem;
                    rt.SectionModel = window.SectionModel;
                }
            }
            else if (blItem != null)
            {
                rt = new LongSectionRenderTarget();
                rt.initSectionModel(blItem);
            }

            // Initialize DWG
            if (rt != null && rt.Initialize(dwgFile, options))
            {
                rm.Render(rt);

                rt.Close();

                // Operation is finished
                return true;
            }


            return false;
        }

        /// <summary>
        /// Any non-zero id, including a negative one, counts as selected. Whether the task exists
        /// is checked later in GetTaskParameters.
        /// </summary>
        public static bool HasValidTaskSelected(int taskTypeId)
        {
            return taskTypeId == 0 ? false : true;
        }

        /// <summary>
        /// The check matches on substrings of the runtime type name. For example, a type named
        /// OSGLongSectionWindow matches, as does any name that contains Window2D. A null window
        /// returns false.
        /// </summary>
        public static bool IsSupportedWnd(GraphicalWindow wnd)
        {
            if (wnd != null)
            {
                string windowType = wnd.GetType().Name;
                return (windowType.Contains("Window2D") ||
                        windowType.Contains("Window3D") ||
                        windowType.Contains("OSGCrossSectionWindow") ||
                        windowType.Contains("OSGLongSectionWindow"));
            }
            return false;
        }

        public static bool HasValidActiveWindow(out GraphicalWindow presentedWnd)
        {
            var windowManager = ApplicationBase.Instance.UI.WindowManager;
            var activeWnd = windowManager.FindActiveWindow();
            // The as-cast gives null for an active window that is not a GraphicalWindow, and
            // IsSupportedWnd rejects that null.
            presentedWnd = activeWnd as GraphicalWindow;
            return IsSupportedWnd(presentedWnd);
        }

        /// <summary>
        /// All outputs are reset first, so early failures leave null, "" and false behind. On a
        /// false return, taskDefinition may still be set. The method returns true only when the
        /// serializer exists, has a source selection and gives a non-blank drawing rule path.
        /// </summary>
        private static bool GetTaskParameters(int viewTaskId, out QuadriTaskDefinition taskDefinition, out PresentationTaskSerializerBase taskSerializer,
                                 out string drawingRulePath, out bool isTemp)
        {
            taskDefinition = null;
            taskSerializer = null;
            drawingRulePath = "";
            isTemp = false;

            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
                return false;

            taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(viewTaskId);
            if (taskDefinition == null)
                return false;

            if (taskDefinition.IsDeleted)
            {
                // A deleted task is logged to the user log, unlike a missing model or task, which
                // fail silently.
                ILog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(RibbonResources.TaskDeleted);
                return false;             
            }

            QuadriSelection selection = null;
            // CreateSerializer fills drawingRulePath and isTemp by reference. Those values survive
            // a false return, which lets the caller remove a temporary rule file.
            taskSerializer = TaskUtils.CreateSerializer(taskDefinition, ref drawingRulePath, ref isTemp);
            if (taskSerializer != null)
                selection = taskSerializer.SourceSelection;

            return selection != null && !string.IsNullOrWhiteSpace(drawingRulePath);
        }
    }               
}
