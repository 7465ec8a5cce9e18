/*
 * Runs a Quadri DCM preview task. CanConfirm needs a writable task, a Url and a preview query.
 * Confirm gives the options a cache id if they lack one and limits the preview query to the
 * current model's area of interest, or to the rectangle of its bounding box. It then downloads the
 * model through QuadriDcmPreviewModelManager and writes the options into the task serializer only
 * if the download succeeds. Enter sets the current model, and InitializeOptions fills the options
 * from a saved serializer.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class QuadriDcmPreviewTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Constructs a <see cref="QuadriDcmPreviewTool"/>.
        /// </summary>
        public QuadriDcmPreviewTool() : base(new QuadriDcmPreviewToolOptions())
        {
            // Field initializers run before the constructor body, so m_ModelManager is already set
            // when the provider receives it.
            var calculationResultProvider = new QuadriDcmPreviewTaskResultProvider(m_ModelManager);
            TaskPerformerRegistry taskPerformerRegistry =
                (TaskPerformerRegistry) ServiceManager.Instance.GetService(
                    typeof(TaskPerformerRegistry));
            if (taskPerformerRegistry != null)
                taskPerformerRegistry.Register(calculationResultProvider);
        }

        public override TaskPerformerVerb Verb => TaskPerformerVerb.Run;

        private QuadriDcmPreviewToolOptions Options => (QuadriDcmPreviewToolOptions) base.Options;

        protected override bool CanConfirm()
        {
            // A read-only task can never be confirmed.
            if (TaskBeingPerformed != null && TaskBeingPerformed.ReadOnly)
                return false;

            if (Options != null)
            {
                if (string.IsNullOrEmpty(Options.Url) || Options.PreviewQuery == null)
                    return false;

                return true;
            }

            return false;
        }

        protected override void Confirm(ref bool doConfirm)
        {
            //Give cache id if it doesn't exist
            if (string.IsNullOrEmpty(Options.CacheId))
                Options.CacheId = Guid.NewGuid().ToString();

            //We update the preview query with the location query.
            if (!UpdateLocationQueryOnSelection(Options))
            {
                // Cancels the confirm when no area could be formed, so the query is not
                // downloaded.
                doConfirm = false;
                return;
            }

            //We download the model
            doConfirm = m_ModelManager.DownloadModel(Options);
            // After a failed download the task serializer is left untouched, but the cache id
            // assigned above stays on the options.
            if (!doConfirm)
                return;

            //No issues with downloading or finding the result, try and save the data
            SaveTask();
        }

        private void SaveTask()
        {
            Helper.EnsureTaskExecution(true);
            // EnsureTaskExecution runs before the serializer is read and cast.
            var taskSerializer = (QuadriDcmPreviewTaskSerializer) Helper.TaskSerializer;
            
            taskSerializer.Url = Options.Url;
            taskSerializer.CacheId = Options.CacheId;
            taskSerializer.PreviewQuery = Options.PreviewQuery;
            taskSerializer.QuadriVersion = Options.QuadriVersion;
        }

        /// <summary>
        /// Creates the user logger on first use; the static field is shared by all instances.
        /// </summary>
        private static IUserLog UserLog => m_UserLog ?? (m_UserLog = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new QuadriDcmPreviewTaskSerializer();
        }

        protected override void Enter()
        {
            base.Enter();

            Options.CurrentModel = Helper.EnsureCurrentModel();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            if (taskSerializer == null)
                throw new ArgumentNullException(nameof(taskSerializer));

            var cutTaskSerializer = (QuadriDcmPreviewTaskSerializer) taskSerializer;
            Options.InitializeFromSerializer(cutTaskSerializer, Helper.EnsureCurrentModel());
        }

        private Polygon2D CreateExpandedAoI(QuadriModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            Polygon2D aoi = model.Information.AreaOfInterest;

            if (aoi != null)
                return aoi;

            BoundingBox3D bounds = model.BoundingBox;
            if (bounds == null)
            {
                UserLog.Fatal(Resources.NoAoiOrBoundary);
                // Logs a fatal user message and returns null, which makes Confirm cancel.
                return null;
            }

            // Otherwise the XY corners of the 3D bounds form the area and Z is dropped. For
            // example, min (100,200,5) and max (300,400,50) give (100,200), (300,200), (300,400),
            // (100,400).
            return new Polygon2D
            {
                new Point2D(bounds.MinPoint.X, bounds.MinPoint.Y),
                new Point2D(bounds.MaxPoint.X, bounds.MinPoint.Y),
                new Point2D(bounds.MaxPoint.X, bounds.MaxPoint.Y),
                new Point2D(bounds.MinPoint.X, bounds.MaxPoint.Y)
            };
        }

        private BoundingBox3D FindBoundingBox(QuadriModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));

            // Server models take their box from the 2D bounds of the area of interest; other
            // models use their own bounding box.
            if (model.IsFromServer())
            {
                BoundingBox2D bounds = model.Information.AreaOfInterest.GetBounds();
                Point3D minPoint = new Point3D(bounds.MinPoint);
                Point3D maxPoint = new Point3D(bounds.MaxPoint);
                return new BoundingBox3D(minPoint, maxPoint);
            }

            return model.BoundingBox;
        }

        /// <summary>
        /// Updates the location query with the model's area of interest and makes sure it is 100% positive inclution
        /// </summary>
        /// <param name="options">The tool options</param>
        private bool UpdateLocationQueryOnSelection(QuadriDcmPreviewToolOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            QuadriModel model = options.CurrentModel;
            if (model == null)
                throw new InvalidOperationException("CurrentModel not set");

            QuadriSelection queryToUpdate = options.PreviewQuery;
            Polygon2D area = CreateExpandedAoI(model);
            if (area == null)
                return false;

            CoordinateSystemID currentCrs = model.Project.CRS;

            queryToUpdate.BeginUpdate();
            // The try/finally ensures EndUpdate runs even if changing the shapes throws.
            try
            {
                // Update location query
                QuadriLocationShapeCollection locationShapes = queryToUpdate.FeatureQuery.LocationShapes;
                // Any earlier location shapes are replaced by a single including shape.
                locationShapes.Clear();
                var boundingGeometry = new QuadriLocationFreeShape(area, currentCrs) { Exclude = false };
                locationShapes.Add(boundingGeometry);
                // With SelectAllLocations off, the added shape restricts which locations the query
                // selects.
                queryToUpdate.FeatureQuery.SelectAllLocations = false;
            }
            finally
            {
                queryToUpdate.EndUpdate();
            }

            return true;
        }

        protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
        {

        }

        /// <summary>
        /// One manager per tool, also handed to the result provider in the constructor.
        /// </summary>
        private readonly QuadriDcmPreviewModelManager m_ModelManager = new QuadriDcmPreviewModelManager(Cyvovo.Core.Application.ApplicationBase.DataManager);


        private static IUserLog m_UserLog;
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
