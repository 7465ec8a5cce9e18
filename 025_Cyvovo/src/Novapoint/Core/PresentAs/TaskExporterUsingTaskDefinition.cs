/*
 * Exports a presentation task to a TrimBIM file, optionally with a PNG thumbnail, and reports the
 * produced paths in a result object. ExportTRIMBIM first builds a selection from the stored task.
 * When locational clipping is requested, it clips the source features into a temporary model and
 * switches the selection to that model. It then packs every setting into a Work item that runs
 * under the application progress manager. Work applies the task's queries, picks a drawing rule,
 * optionally renders an off-screen snapshot, and finally renders all display data into a
 * TrimBIMRenderTarget. The temporary model is destroyed when ExportTRIMBIM leaves, after the
 * progress run has returned.
 */
using System;
using log4net;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Novapoint.Core.IO.TaskSerializers;
using Novapoint.Core.QuadriModel;
using Untils = Cyvovo.Novapoint.Toolkits.Utilities;
using Cyvovo.Core;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.Application;
using Cyvovo.Novapoint.Core.Configuration;
using Cyvovo.Novapoint.Core.CommonTools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.PresentationTools.TaskPerformers;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Core.UI.Resource;
using Cyvovo.Novapoint.Toolkits;
using Novapoint.Core.Configuration;
using Brimeto.Technology.TrimBim;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Output of ExportTRIMBIM; which paths are filled depends on the options chosen and on how far
    /// the work got.
    /// </summary>
    public class PresentationTaskExporterResult
    {
        /// <summary>
        /// Set to the requested output path after the progress run, whether or not that run
        /// succeeded.
        /// </summary>
        public string TRIMBIMFilePath { get; set; }

        /// <summary>
        /// Filled only when a thumbnail was requested and its image export ran to the end without a
        /// cancellation check stopping it.
        /// </summary>
        public string ScreenshotPath { get; set; }

        /// <summary>
        /// Copied from the task's path once rendering into the TrimBIM target has returned.
        /// </summary>
        public string NovapointTaskPath { get; set; }

        /// <summary>
        /// The boolean outcome of the progress manager's run of the export work.
        /// </summary>
        public bool Success { get; set; }
    }

    /// <summary>
    /// Holds the storage helper used for model and thumbnail paths, together with the rendering
    /// helpers that the nested Work class calls back into.
    /// </summary>
    public class PresentationTaskHelper
    {
        #region Const

        /// <summary>
        /// Width and height, in pixels, of the off-screen renderer used for thumbnails.
        /// </summary>
        private const int FIXED_SIZE = 256;

        #endregion

        #region Ctor

        public PresentationTaskHelper(TrimbimFileStorageHelper trimbimFileStorageHelper)
        {
            TrimbimFileStorageHelper = trimbimFileStorageHelper;
        }

        #endregion

        #region Public properties

        public float ExporterVersion { get; private set; }

        #endregion

        #region Non-public properties

        /// <summary>
        /// Parameterless construction is private, so every usable instance comes from the public
        /// constructor with a storage helper.
        /// </summary>
        private PresentationTaskHelper()
        {
        }

        private TrimbimFileStorageHelper TrimbimFileStorageHelper { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Runs the export and returns its result, or null when a locational clip meets an excluded
        /// LineString shape or a reference section whose net element cannot be found. The layer,
        /// attribute, classification and origin settings are passed unchanged to the TrimBIM
        /// target.
        /// </summary>
        public PresentationTaskExporterResult ExportTRIMBIM(
            string outputFilePath,
            NovapointPresentationTask presentationTask,
            bool locationalClip,
            bool exportAttributes,
            bool useCustomOrigin,
            Point3D origin,
            bool exportClassificationData,
            bool useTaskNameAsLayerPrefix,
            string layerPrefix,
            bool createThumbnail)
        {
            Console.WriteLine("ExportTRIMBIM " + outputFilePath + ".");
            PresentationTaskExporterResult result = new PresentationTaskExporterResult();
            // The serializer unpacks the stored task definition; its source selection, drawing
            // rule, sight and resolution settings are read throughout the export.
            VRPresentationTaskSerializer taskSerializer = new VRPresentationTaskSerializer();
            taskSerializer.InitializeNormal(presentationTask.Task);

            // Passed empty into Work, where PresentationOpenerBase.ApplyData receives it before
            // anything renders from it.
            List<SourceDisplayDataPair> queries = new List<SourceDisplayDataPair>();
            QuadriSelection selection = new QuadriSelection();
            selection.Assign(taskSerializer.SourceSelection);
            // The net element query mirrors the selection's feature query and must be rebuilt
            // whenever the selection is replaced, as happens after clipping.
            QuadriNetElementQuery netwQ = new QuadriNetElementQuery(selection.ModelId);
            netwQ.Assign(selection.FeatureQuery);
            QuadriModel newModel = null;
            DataManager dataMgr = Cyvovo.Core.Application.ApplicationBase.DataManager as DataManager;
            // Collects the attribute ids returned by every clip; it stays null without clipping
            // and is handed to the TrimBIM target as its object id mapping.
            QuadriFeatureIdList allIdList = null;
            if (locationalClip)
            {
                QuadriModel orginModel = presentationTask.Task.Model;
                QuadriFeatureQuery srcFeatureQuery = taskSerializer.SourceSelection.FeatureQuery;
                QuadriFeatureSet srcFeatureSet = dataMgr.RunQuery(selection) as QuadriFeatureSet;
                // Clipping happens only when the query finds features and the task defines
                // location shapes; otherwise the original selection is exported unchanged.
                if (srcFeatureSet.Count > 0 && srcFeatureQuery.LocationShapes.Count > 0)
                {
                    // The temporary model takes its project arguments from the source features'
                    // model and is registered with the data manager so queries can run against it.
                    newModel = QuadriModel.CreateTemporary(new Guid().ToString(), ModelHelper.GetProjectArgsFromModel(srcFeatureSet.Model));
                    dataMgr.AddModel(newModel);
                    // The batch update stays open across every shape and is closed once the loop
                    // ends.
                    newModel.BeginBatchUpdate();
                    foreach (QuadriLocationShapeBase sh in srcFeatureQuery.LocationShapes)
                    {
                        // Shape types other than these two cases pass through without any
                        // clipping.
                        switch (sh.ShapeType)
                        {
                            case LocationShapeType.LineString:
                                {
                                    // An excluded LineString ends the whole export with null,
                                    // before any Work item exists.
                                    if (sh.Exclude)
                                    {//currently just solve one outer LineString and its hole
                                        return null;
                                    }
                                    // The LineString's points become a 2D polygon, and the source
                                    // features are clipped to that region.
                                    Polygon2D region = new Polygon2D();
                                    region.AddRange(sh.LineStringShape);
                                    QuadriFeatureIdList returnedAttribIdsList_1 = new QuadriFeatureIdList();
                                    QuadriFeatureSet clipedFeatureSet_1 = newModel.Project.GetEmptyFeatureSet();
                                    SpatialClipperWrapper.ClipFeatureSet(srcFeatureSet, region, clipedFeatureSet_1, returnedAttribIdsList_1);

                                    // The first clip's id list is reused as the accumulator; later
                                    // clips append their ids to it.
                                    if (null == allIdList)
                                    {
                                        allIdList = returnedAttribIdsList_1;
                                    }
                                    else
                                    {
                                        allIdList.AddRange(returnedAttribIdsList_1);
                                    }
                                    break;
                                }
                            case LocationShapeType.LocationRef_Section: //0x2
                                {
                                    // A reference section is clipped along the alignment built
                                    // from its net element; an empty or missing net element set,
                                    // or a null first item, ends the export with null.
                                    QuadriLocationRefLinkSection section = (QuadriLocationRefLinkSection)sh;
                                    List<int> list = new List<int>() { section.NetElementId };

                                    var netSet = orginModel.Project.GetNetElementSetFromIds(orginModel, list);
                                    if (null == netSet || netSet.Count == 0) { return null; }
                                    var refLink = (QuadriRefLink)netSet.GetItem(0);
                                    if (null == refLink) { return null; }

                                    QuadriFeatureIdList returnedAttribIdsList_1 = new QuadriFeatureIdList();
                                    QuadriAlignment Ali = QuadriAlignment.Create(refLink);
                                    QuadriFeatureSet clipedFeatureSet_1 = newModel.Project.GetEmptyFeatureSet();
                                    SpatialClipperWrapper.ClipFeatureSet(srcFeatureSet, Ali, section, clipedFeatureSet_1, returnedAttribIdsList_1);
                                    if (null == allIdList)
                                    {
                                        allIdList = returnedAttribIdsList_1;
                                    }
                                    else
                                    {
                                        allIdList.AddRange(returnedAttribIdsList_1);
                                    }
                                    break;
                                }
                        }
                    }
                    newModel.EndBatchUpdate();

                    // Selects everything in the temporary model; the switch happens only if it
                    // holds features, so a clip that yields nothing keeps the original selection
                    // while allIdList still reaches the target.
                    QuadriSelection newSelPipe = newModel.CreateSelection();
                    newSelPipe.FeatureQuery.SelectAll = true;
                    if (dataMgr.RunQuery(newSelPipe).Count > 0)
                    {
                        selection = newSelPipe;
                        netwQ = new QuadriNetElementQuery(selection.ModelId);
                        netwQ.Assign(selection.FeatureQuery);
                    }
                }
            }

            // The finally block destroys the temporary model once StartProgress returns or throws,
            // so the work must not need that model afterwards.
            try
            {
                Work work = new Work(
                    presentationTask,
                    queries,
                    selection,
                    netwQ,
                    this,
                    taskSerializer,
                    allIdList,
                    useCustomOrigin,
                    origin,
                    exportAttributes,
                    useTaskNameAsLayerPrefix,
                    layerPrefix,
                    exportClassificationData,
                    outputFilePath,
                    createThumbnail,
                    result);

                // The progress run calls work.Execute with the close and start-button flags, and
                // its boolean outcome becomes Success.
                result.Success = Cyvovo.Core.Application.ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Close | ProgressFlags.StartButton, new WorkerDelegate(work.Execute));

                result.TRIMBIMFilePath = outputFilePath;
                return result;
            }
            finally
            {
                if (null != newModel)
                {
                    dataMgr.DestroyModel(newModel);
                }
            }
        }

        #region Non-public methods

        /// <summary>
        /// Carries every export setting into the progress run and also acts as its own progress
        /// item, writing messages to the console and ignoring step counts.
        /// </summary>
        private class Work : IProgressItem
        {
            #region Non-public members

            private bool exportClassificationData;

            #endregion

            public Work(NovapointPresentationTask presentationTask, List<SourceDisplayDataPair> queries, QuadriSelection selection, QuadriNetElementQuery netwQ, PresentationTaskHelper presentationTaskHelper, VRPresentationTaskSerializer taskSerializer, QuadriFeatureIdList allIdList, bool useCustomOrigin, Point3D origin, bool exportAttributes, bool useTaskNameAsLayerPrefix, string layerPrefix, bool exportClassificationData, string outputFilePath, bool createThumbnail, PresentationTaskExporterResult result)
            {
                this.presentationTask = presentationTask;
                this.cancel = false;
                this.queries = queries;
                this.selection = selection;
                this.netwQ = netwQ;
                this.presentationTaskHelper = presentationTaskHelper;
                this.taskSerializer = taskSerializer;
                this.allIdList = allIdList;
                this.useCustomOrigin = useCustomOrigin;
                this.origin = origin;
                this.exportAttributes = exportAttributes;
                this.useTaskNameAsLayerPrefix = useTaskNameAsLayerPrefix;
                this.layerPrefix = layerPrefix;
                this.exportClassificationData = exportClassificationData;
                this.outputFilePath = outputFilePath;
                this.createThumbnail = createThumbnail;
                this.result = result;
            }

            #region IProgressItem Members

            /// <summary>
            /// Always false, so when Execute() passes the item itself, none of the cancellation
            /// checks in Execute stop the work.
            /// </summary>
            public bool CancellationPending
            {
                get
                {
                    return false;
                }
            }

            #endregion

            public bool Execute()
            {
                return Execute(this);
            }

            /// <summary>
            /// The order matters: task data is applied first, then the drawing rule is chosen, then
            /// either the thumbnail renderer or a plain RenderManager supplies the render manager
            /// that draws into the TrimBIM target. Returns false when a cancellation check or the
            /// occlusion filter stops it.
            /// </summary>
            public bool Execute(IProgressItem progressItem)
            {
                progressItem.SetMessage(Resources.Preparing);
                PresentationOpenerBase.ApplyData(presentationTask.Task, queries, selection, netwQ, taskSerializer.EDSTask);

                progressItem.SetMessage(Resources.PreparingProcessingDrawingRule);
                presentationTaskHelper.TrimbimFileStorageHelper.CreateTRIMBIMModelFilePath(presentationTask);
                string drawingRuleFile = string.Empty;
                // A task that saved its whole drawing rule uses it directly; otherwise the
                // rendering-task rule is looked up by its relative name among the rule folders of
                // the task's model.
                if (taskSerializer.SaveWholeDrawingRule)
                    drawingRuleFile = taskSerializer.DrawingRule;
                else
                    drawingRuleFile = NovapointConfiguration.FindOrFirstDrawingRule(DrawingRuleType.RenderingTask,
                        taskSerializer.DrawingRuleRelativeName,
                        ProjectRuleTaskHelper.GetProjectRuleFolders(presentationTask.Task?.Model)).FileName.ToString();
                Cyvovo.Core.UI.ObjectRenderSystem.RenderManager renderMgr = null;
                // Thumbnail path: render the display data off screen once, capture it as a PNG,
                // and reuse that renderer's render manager for the TrimBIM export.
                if (createThumbnail)
                {
                    string screenshotPath = presentationTaskHelper.TrimbimFileStorageHelper.CreateThumbnailFilePath(presentationTask);
                    RendererOptions.ControlCreator cc = (rm, data) => new Osg3DOffScreenControl(rm, data);
                    if (progressItem.CancellationPending)
                    {
                        return false;
                    }
                    RendererOptions opt = new RendererOptions(cc, DrawingRuleType.RenderingTask, Color.White);
                    Renderer renderer = presentationTaskHelper.CreateRenderer(drawingRuleFile, queries, opt);
                    // The terrain extent check runs only in this branch, and it throws before any
                    // image is taken when a terrain target is too large.
                    presentationTaskHelper.EnsureEDSTaskIsResonable(queries);
                    if (progressItem.CancellationPending)
                    {
                        return false;
                    }
                    // White is both the background colour and the colour made transparent, so the
                    // empty background comes out transparent in the PNG.
                    var imgExporter = new OsgImageExporter(renderer.Control);
                    imgExporter.CaptureTarget = Cyvovo.Core.UI.GraphicalWindow.ScreenCaptureTarget.FullApplicationWindow;
                    imgExporter.MakeTransparent = true;
                    imgExporter.MakeTransparentColor = Color.White;
                    imgExporter.MimeType = "image/png";
                    // Zooming to extents first leaves a usable view even when the saved sight
                    // below cannot be read.
                    renderer.Control.ZoomExtents();

                    // A saved sight replaces the zoomed view; malformed or missing XML is logged
                    // as a warning and the zoomed view is kept.
                    try
                    {
                        var doc = new XmlDocument();
                        doc.LoadXml(taskSerializer.SightXmlData);
                        XmlElement element = doc.DocumentElement;
                        renderer.Control.ReadSightFromXML(element);
                    }
                    catch (Exception e)
                    {
                        ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Warn("SightXmlData not valid: " + e);
                    }

                    if (progressItem.CancellationPending)
                    {
                        return false;
                    }
                    renderer.Control.PerformDraw();
                    progressItem.SetMessage(Resources.PreparingGeneratingThumbnail);
                    if (progressItem.CancellationPending)
                    {
                        return false;
                    }
                    imgExporter.Export(screenshotPath);
                    if (progressItem.CancellationPending)
                    {
                        return false;
                    }
                    result.ScreenshotPath = screenshotPath;
                    // The thumbnail renderer's render manager already holds the drawing rule and
                    // data, so it is reused instead of building a new one.
                    renderMgr = renderer.RenderMgr;
                }
                else
                {
                    // Without a thumbnail no renderer control is created; the render manager is
                    // set up directly from the drawing rule and the refreshed display data.
                    PresentationTaskHelper.EnsureDisplayData(queries);
                    renderMgr = new Cyvovo.Core.UI.ObjectRenderSystem.RenderManager();
                    Renderer.SetupRenderManager(renderMgr, drawingRuleFile, queries, DrawingRuleType.RenderingTask);

                    Cyvovo.Core.UI.ObjectRenderSystem.RenderManager.BuildDrawingDefault(renderMgr, queries);
                }

                TrimBIMRenderTarget trimbim = new TrimBIMRenderTarget();

                // Null when no clipping took place.
                trimbim.ObjectIdMapping = allIdList;
                trimbim.UseCustomOrigin = useCustomOrigin;
                trimbim.CustomOrigin = new Tekla.Common.Geometry.Vector3(origin.X, origin.Y, origin.Z);
                progressItem.SetMessage(Resources.PreparingGeneratingOccluder);
                // Building the occlusion filter may itself be canceled through the progress item;
                // that case is checked before rendering starts.
                trimbim.OcclusionRenderFilter = OcclusionRenderFilter.CreateOcclusionRenderFilter(taskSerializer, progressItem);
                // Lets the target stop rendering whenever the progress item reports a pending
                // cancellation.
                trimbim.CancelRendering = new MyCancelRendering(progressItem);
                trimbim.TerrainTexturePixelSize = taskSerializer.WebImageResolution;
                trimbim.TerrainTexturePixelSizeMode = taskSerializer.WebImageResolutionConcept;
                trimbim.ExportAttributes = exportAttributes;
                trimbim.UseTaskNameAsLayerPrefix = useTaskNameAsLayerPrefix;
                trimbim.LayerPrefix = layerPrefix;
                trimbim.ExportClassificationData = exportClassificationData;

                if (null != trimbim.OcclusionRenderFilter && trimbim.OcclusionRenderFilter.IsCanceled)
                {
                    return false;
                }

                trimbim.FilePath = outputFilePath;
                trimbim.DrawingRuleTree = renderMgr.DrawingRuleTree.Root as DrawingRuleTreeNode;
                progressItem.SetMessage(Resources.Rendering);
                // cancel is passed by reference, so the render manager works with this field as
                // its cancel flag.
                renderMgr.Render(trimbim, ref cancel, progressItem);
                result.NovapointTaskPath = presentationTask.Task.Path;

                // Reports failure if cancellation is pending at the end, even though rendering has
                // already returned.
                return !progressItem.CancellationPending;
            }

            #region IProgress Members

            /// <summary>
            /// Only messages and cancel warnings are written to the console; the step and
            /// subprocess members below do nothing.
            /// </summary>
            public void SetMessage(string text)
            {
                Console.WriteLine(text);
            }

            public void SetCancelWarningText(string text)
            {
                Console.WriteLine(text);
            }

            public void StartProcess(long steps)
            {
            }

            public void StartProcess(long steps, int endPercentage)
            {
            }

            public void StartSubprocess(int endPercentage)
            {
            }

            public void EndSubprocess()
            {
            }

            public void EndSubprocess(ref bool cancel)
            {
            }

            public void PerformStep()
            {
            }

            public void PerformStep(ref bool cancel)
            {
            }

            public void PerformStep(long value)
            {
            }

            public void PerformStep(long value, ref bool cancel)
            {
            }

            #endregion

            #region Non-public members

            private NovapointPresentationTask presentationTask;
            private bool cancel;
            private List<SourceDisplayDataPair> queries;
            private QuadriSelection selection;
            private QuadriNetElementQuery netwQ;
            private PresentationTaskHelper presentationTaskHelper;
            private VRPresentationTaskSerializer taskSerializer;
            private QuadriFeatureIdList allIdList;
            private bool useCustomOrigin;
            private Point3D origin;
            private bool exportAttributes;
            private bool useTaskNameAsLayerPrefix;
            private string layerPrefix;
            private string outputFilePath;
            private bool createThumbnail;
            private PresentationTaskExporterResult result;

            #endregion
        }

        /// <summary>
        /// Reports cancellation when the flag was set explicitly or when the wrapped progress item
        /// has a cancellation pending; with a null progress item, only the explicit flag counts.
        /// </summary>
        private class MyCancelRendering : CancelRendering
        {
            public MyCancelRendering(IProgressItem progress)
            {
                m_Progress = progress;
            }

            #region CancelRendering Members

            public override bool IsCanceled
            {
                get { return canceled ? true : m_Progress == null ? false : m_Progress.CancellationPending; }
                set { canceled = value; }
            }

            #endregion

            private IProgressItem m_Progress;
            private bool canceled;
        }

        /// <summary>
        /// Throws when a terrain's target extent is too large. The point count at 10 m spacing
        /// times 4 bytes per point, in mebibytes truncated to a whole number, must not exceed 5. A
        /// 12,600 m square gives 1,587,600 points and 6,350,400 bytes, which is 6.06 and truncates
        /// to 6, so it throws; a 12,000 m square gives 5.49, which truncates to 5 and passes. Only
        /// terrain models are checked.
        /// </summary>
        private void EnsureEDSTaskIsResonable(List<SourceDisplayDataPair> queries)
        {
            foreach (SourceDisplayDataPair pair in queries)
            {
                TerrainModel terr = pair.Source.ObjectSet.Model as TerrainModel;
                if (null != terr)
                {
                    IQuery q = terr.TargetQuery;
                    Cyvovo.Core.Math.Vec3D area = Cyvovo.Core.Application.ApplicationBase.DataManager.RunQuery(q).BoundingBox.Size;

                    double resolution = 0.5; // 0.5 meter
                    int bytesPerPoint = 4;
                    // This figure at 0.5 m spacing only appears in the message; only the 10 m
                    // figure is compared with the limit.
                    uint bytes = (uint)(area.X / resolution * (area.Y / resolution) * bytesPerPoint / 1024.0 / 1024.0);

                    resolution = 10; // 10 meter
                    uint bytes2 = (uint)(area.X / resolution * (area.Y / resolution) * bytesPerPoint / 1024.0 / 1024.0);

                    int limitSizeBytes = 5;
                    if (bytes2 > limitSizeBytes)
                    {
                        throw new TrimBIMCannotBeExportedException(string.Format(Resources.ExtentOfEDSTaskIsTooBig, (int)area.X, (int)area.Y, bytes, bytes2, limitSizeBytes));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first encoder whose MIME type matches exactly; without a match it returns
        /// the last PNG encoder seen, or null if there is none.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo FindImageFormat(string mineType)
        {
            System.Drawing.Imaging.ImageCodecInfo ret = null;
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.MimeType == mineType)
                {
                    return codec;
                }

                if (codec.FormatID == System.Drawing.Imaging.ImageFormat.Png.Guid)
                {
                    ret = codec;
                }
            }

            return ret; // Png is always a winner
        }

        /// <summary>
        /// Builds a FIXED_SIZE square off-screen renderer for the refreshed display data, with the
        /// HUD and navigation animations turned off, zoomed to everything and drawn once, ready for
        /// image capture.
        /// </summary>
        private Cyvovo.Novapoint.Core.UI.OSG.Renderer CreateRenderer(string drawingRuleFile, List<SourceDisplayDataPair> displayData, RendererOptions opt)
        {
            EnsureDisplayData(displayData);

            Cyvovo.Novapoint.Core.UI.OSG.Renderer renderer = new Cyvovo.Novapoint.Core.UI.OSG.Renderer(drawingRuleFile,
                displayData,
                FIXED_SIZE,
                FIXED_SIZE,
                opt);
            renderer.Control.StopTimer();
            renderer.Control.DirtyFrame();
            renderer.Control.OsgRenderTarget.EnableHUD = false;
            renderer.Control.EnableNavigationAnimations = false;
            renderer.Control.ZoomAll();
            renderer.Control.Refresh();
            renderer.Control.PerformDraw();

            return renderer;
        }

        /// <summary>
        /// Refreshes each pair in order, first the source, then its display query, then the
        /// display, so each step works on data updated by the one before.
        /// </summary>
        private static void EnsureDisplayData(List<SourceDisplayDataPair> displayData)
        {
            foreach (var sddpair in displayData)
            {
                sddpair.Source.ForceUpdate();
                sddpair.EnsureDisplayQuery();
                sddpair.Display.ForceUpdate();
                sddpair.Display.EnsureData();
            }
        }
        #endregion
        #endregion
    }
}
