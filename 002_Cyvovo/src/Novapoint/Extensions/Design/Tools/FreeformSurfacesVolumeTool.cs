/*
 * Computes volumes between a set of input surfaces and optional lowest and highest reference
 * surfaces, limited by outer boundaries, with optional grouping by conversion rules. Five feature
 * query sub tools hold the selections. Their events copy each query into the options and re-run a
 * verify step, which asks the shared VolumeManager to check the chosen features and writes user
 * log warnings for mesh or boundary problems. Each verify step keeps the feature ids it last
 * checked, so an unchanged selection is not checked again. Confirm is allowed only once at least
 * two input surfaces are usable; it deletes earlier results, runs the computation under a
 * cancelable progress and stores the output query on the task execution.
 */
using Ionic.Zip;
using log4net.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Properties;
using Resources = Cyvovo.Novapoint.Extensions.Design.Properties.Resources;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    using Novapoint = Cyvovo.Novapoint;

    /// <summary>
    ///     <para>
    ///         This tool calculates the volume from a Triangular Irregular Network (TIN), which is a set of selected input surfaces.
    ///     </para>
    ///     <para>
    ///         The volume is calculated between input surfaces and reference surfaces. There two types of reference surfaces could be used: one represents
    ///         the lowest level of the volume, the other is the highest boundary of the volume.
    ///     </para>
    ///     <para>
    ///         Optionally, the result volumes are grouped by conversion rules.
    ///     </para>
    /// </summary>
    public class FreeformSurfacesVolumeTool : AttachedProjectFileToolBase
    {
        #region ErrorCode enum

        /// <summary>
        /// Numeric codes attached to user log messages through UserCodeMessage. The code uses
        /// VolumeTool_FailedToStartProcess for most warnings and VolumeTool_ProcessRunning for
        /// surfaces whose status is ValidMeshRequiredHoleFilled.
        /// </summary>
        public enum ErrorCode
        {
            VolumeTool_ProcessRunning = 1001,
            VolumeTool_FailedToStartProcess = 1002,
            VolumeTool_AlignmentValuesOutsideBoundary = 1003,
            VolumeTool_ExitFromExeError = 1004,
            RoadDesignTool_TaskIsReadOnly = 1008,
        }

        #endregion

        #region FeatureQueryType enum

        /// <summary>
        /// Selects which reference surface a check concerns. Highest is declared first and so has
        /// the value 0, which VerifyHighestLowestSurfaces relies on when it picks the log prefix.
        /// </summary>
        enum FeatureQueryType
        {
            Highest,
            Lowest
        }

        #endregion
        
         /// <summary>
         /// Built from Helper in the constructor and consulted in QueryCancel, but only after the
         /// base class has allowed cancelling.
         /// </summary>
         private readonly ToolTransactionHelper m_ToolTransactionHelper;

        //Helpers
        private static IUserLog m_UserLog;

        /// <summary>
        /// Sub tools that hold each selection. SetupSubTools registers them, and InitializeOptions
        /// and the change handlers copy their queries into Options.
        /// </summary>
        readonly FeatureQueryTool m_InputSurfacesFeatureQueryTool = new FeatureQueryTool("InputSurfaces");
        readonly FeatureQueryTool m_OuterBoundariesFeatureQueryTool = new FeatureQueryTool("OuterBoundaries");
        readonly FeatureQueryTool m_HolesFeatureQueryTool = new FeatureQueryTool("Holes");
        readonly FeatureQueryTool m_LowestSurfaceFeatureQueryTool = new FeatureQueryTool("LowestSurface");
        readonly FeatureQueryTool m_HighestSurfaceFeatureQueryTool = new FeatureQueryTool("HighestSurface");
        /// <summary>
        /// Obtained from VolumeManager.GetInstance in Initial and cleared on re-initialisation and
        /// in Exit. It keeps the verified surfaces and boundaries and performs the computation
        /// during Confirm.
        /// </summary>
        private VolumeManager m_VolumeManager;
        /// <summary>
        /// Path.GetTempFileName creates an empty temp file and returns its path; the name used here
        /// is that path with .csv appended.
        /// </summary>
        string m_ResultFileName = Path.GetTempFileName() + ".csv";
        /// <summary>
        /// Set only by VerifyInputSurfaces, to true when at least two input surfaces are usable;
        /// CanConfirm requires it.
        /// </summary>
        bool m_IsInputValid = false;
        /// <summary>
        /// Re-entry guard shared by the two input surface handlers: while one of them runs, a
        /// nested call to either returns at once.
        /// </summary>
        private bool m_Updating = false;
        /// <summary>
        /// Each m_prev set holds the feature ids last verified for one selection. IsNoChange
        /// compares against it and replaces it, and Initial empties all of them so the next verify
        /// step always runs.
        /// </summary>
        private HashSet<int> m_prevInputSurfaceFeatureIds;
        /// <summary>
        /// Filled by VolumeManager.VerifyAndKeepInputSurfaces with one status per input feature,
        /// and read again in Confirm to log the remaining problems.
        /// </summary>
        private Dictionary<QuadriFeatureItem, SurfacesStatus> m_inputSurfaceStatuses = null;
        private HashSet<int> m_prevLowestSurfaceFeatureIds;
        private HashSet<int> m_prevHighestSurfaceFeatureIds;
        private HashSet<int> m_prevOuterBoundariesFeatureIds;

        /// <summary>
        /// The options object passed to the base class is the one the Options property casts back
        /// to FreeformSurfacesVolumeToolOptions.
        /// </summary>
        public FreeformSurfacesVolumeTool() : base(new FreeformSurfacesVolumeToolOptions())
        {
            m_ToolTransactionHelper = new ToolTransactionHelper(Helper);
        }

        /// <summary>
        /// InitializeOptions and StoreOptions cast the serializer to this type, so this override
        /// must keep returning a FreeformSurfacesVolumeTaskSerializer.
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new FreeformSurfacesVolumeTaskSerializer();
        }

        /// <summary>
        /// Creates the manager and the status and id collections on first use and empties them on
        /// later calls, so the same objects are reused. Emptying the id sets makes every following
        /// verify step treat its selection as changed.
        /// </summary>
        private void Initial()
        {
            if (m_VolumeManager == null)
                m_VolumeManager = VolumeManager.GetInstance();
            else
                m_VolumeManager.Clear();
            if (m_inputSurfaceStatuses == null)
                m_inputSurfaceStatuses = new Dictionary<QuadriFeatureItem, SurfacesStatus>();
            else
                m_inputSurfaceStatuses.Clear();
            if (m_prevInputSurfaceFeatureIds == null)
                m_prevInputSurfaceFeatureIds = new HashSet<int>();
            else
                m_prevInputSurfaceFeatureIds.Clear();
            if (m_prevLowestSurfaceFeatureIds == null)
                m_prevLowestSurfaceFeatureIds = new HashSet<int>();
            else
                m_prevLowestSurfaceFeatureIds.Clear();
            if (m_prevHighestSurfaceFeatureIds == null)
                m_prevHighestSurfaceFeatureIds = new HashSet<int>();
            else
                m_prevHighestSurfaceFeatureIds.Clear();
            if (m_prevOuterBoundariesFeatureIds == null)
                m_prevOuterBoundariesFeatureIds = new HashSet<int>();
            else
                m_prevOuterBoundariesFeatureIds.Clear();
        }

        /// <summary>
        ///  Check the Design serializer and setup parameters if needed.
        /// </summary>
        /// <param name="taskSerializer"></param>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            // Initial runs after the base class and before any options are read, so the verify
            // calls at the end start from empty id caches and check every selection again.
            base.InitializeOptions(taskSerializer);

            Initial();

            FreeformSurfacesVolumeTaskSerializer designTaskSerializer =
                ((FreeformSurfacesVolumeTaskSerializer) taskSerializer);

            // Changes between BeginUpdate and EndUpdate are grouped; the finally block makes sure
            // EndUpdate runs even if reading the serializer throws.
            Options.BeginUpdate();

            try
            {
                // The model is set first because each InitializeFeatureQueryTool call and the
                // verify steps below run against Options.CurrentModel.
                Options.CurrentModel = Helper.EnsureCurrentModel();

                Options.MethodSelectedGridSize = designTaskSerializer.GridSize;
                Options.MethodSurfaceGeometryType = designTaskSerializer.SurfaceGeometryType;

                //Input Surfaces
                InitializeFeatureQueryTool(m_InputSurfacesFeatureQueryTool, Options.CurrentModel,
                    designTaskSerializer.InputSurfacesSelection);
                // Options takes the query as the sub tool holds it after applying the serialized
                // selection, so both refer to the same selection.
                Options.InputSurfacesSelection = m_InputSurfacesFeatureQueryTool.Options.SelectionQuery;

                //Outer Boundaries 
                InitializeFeatureQueryTool(m_OuterBoundariesFeatureQueryTool, Options.CurrentModel,
                    designTaskSerializer.OuterBoundariesSelection);
                Options.OuterBoundarySelection = m_OuterBoundariesFeatureQueryTool.Options.SelectionQuery;

                // Lowest Surface 
                InitializeFeatureQueryTool(m_LowestSurfaceFeatureQueryTool, Options.CurrentModel, designTaskSerializer.LowestSurfaceSelection);
                Options.LowestSurfaceSelection = m_LowestSurfaceFeatureQueryTool.Options.SelectionQuery;

                // Highest Surface 
                InitializeFeatureQueryTool(m_HighestSurfaceFeatureQueryTool, Options.CurrentModel, designTaskSerializer.HighestSurfaceSelection);
                Options.HighestSurfaceSelection = m_HighestSurfaceFeatureQueryTool.Options.SelectionQuery;

                Options.DoStoreGeometry = designTaskSerializer.DoStoreGeometry;

                Options.DoUseConversionRules = designTaskSerializer.DoUseConversion;

                if (Options.DoUseConversionRules)
                {
                    Options.ConversionFileToolOptions.ConversionFileToMakeResult = designTaskSerializer.ConversionFile;
                    // Read only when conversion rules are on; RestoreConversions also sets
                    // Options.GridDisplayBy from the setting file.
                    Options.ConversionEntities = RestoreConversions(designTaskSerializer.ConversionSettingFile);
                }

                // Freshly loaded conversions count as matching the input, so the dirty warning in
                // InputFeatureQueryOptions_Changed can be raised on the first later change.
                Options.IsConversionDirty = false;

                Options.IsReadOnly = ReadOnly;
            }
            finally
            {
                Options.EndUpdate();
            }

            // The verify steps run after EndUpdate, once all selections are in place.
            // VerifyInputSurfaces sets m_IsInputValid and so decides whether Confirm is possible.
            VerifyInputSurfaces();
            VerifyLowestSurfaces();
            VerifyHighestSurfaces();
            VerifyOuterBoundaries();
        }

        /// <summary>
        ///     Put the volume parameters in the design task serializer class.
        /// </summary>
        /// <param name="serializer"></param>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            FreeformSurfacesVolumeTaskSerializer designlTaskSerializer = (FreeformSurfacesVolumeTaskSerializer) serializer;
            base.StoreOptions(serializer);

            designlTaskSerializer.InputSurfacesSelection = Options.InputSurfacesSelection ;
            // A null boundary or reference selection is not written, so the serializer keeps
            // whatever value it already held for it.
            if(Options.OuterBoundarySelection !=null)
                designlTaskSerializer.OuterBoundariesSelection = Options.OuterBoundarySelection;
            if(Options.LowestSurfaceSelection !=null)
                designlTaskSerializer.LowestSurfaceSelection = Options.LowestSurfaceSelection;

            if(Options.HighestSurfaceSelection !=null)
                designlTaskSerializer.HighestSurfaceSelection = Options.HighestSurfaceSelection;

            designlTaskSerializer.GridSize = Options.MethodSelectedGridSize;
            designlTaskSerializer.SurfaceGeometryType = Options.MethodSurfaceGeometryType;


            designlTaskSerializer.DoStoreGeometry = Options.DoStoreGeometry;
            designlTaskSerializer.DoConvertToProxy = Options.DoConvertToProxy;

            designlTaskSerializer.DoUseConversion = Options.DoUseConversionRules;

            // Conversion data is saved only when the rules are on. The entities are written to a
            // temp XML file by CreateConversionSerializerFile, and that file is handed to the
            // serializer together with the conversion file path.
            if (Options.DoUseConversionRules)
            {
                designlTaskSerializer.ApplyConversionSettingFile(CreateConversionSerializerFile());
                designlTaskSerializer.ApplyConversionFile(Options.ConversionFileToolOptions.ConversionFileToMakeResult);
            }
        }

        private Dictionary<string, VolumeConversionEntity> RestoreConversions(string filePath)
        {
            VolumeConversionEntityFileReader reader = new VolumeConversionEntityFileReader();
            // Default display mode. The reader may overwrite it through the ref parameter, and the
            // result is copied into Options.GridDisplayBy.
            DisplayBy tempDisplayBy = DisplayBy.FeatureType;
            Dictionary<string, VolumeConversionEntity> resultEntities = reader.Read(filePath, ref tempDisplayBy);
            Options.GridDisplayBy = tempDisplayBy;
            return resultEntities;
        }

        private string CreateConversionSerializerFile()
        {
            // Fixed path under the Novapoint temp folder, so every store writes to the same file
            // name. The folder is created first if it is missing.
            string file = NovapointConfiguration.TempFolder + "\\VolumeTool\\ConversionSerializer.xml";
            string folder = NovapointConfiguration.TempFolder + "\\VolumeTool";

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            VolumeConversionEntityFileWriter writer = new VolumeConversionEntityFileWriter();
            writer.Write(file, Options.ConversionEntities, Options.GridDisplayBy);

            return file;
        }

        private void InitializeFeatureQueryTool(FeatureQueryTool featureQueryTool, QuadriModel qModel, QuadriSelection qSelection)
        {
            // The model is assigned and the selection applied inside one BeginUpdate and EndUpdate
            // pair, so the sub tool options see both changes as one update.
            featureQueryTool.Options.BeginUpdate();

            featureQueryTool.Options.CurrentModel = qModel;

            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(qSelection, featureQueryTool.Options, qModel,
                Helper.CurrentTaskDefinition);

            featureQueryTool.Options.EndUpdate();
        }

        /// <summary>
        /// Setup this tool with sub tools.
        /// </summary>
        /// <param name="subTools"></param>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            subTools.Add(m_InputSurfacesFeatureQueryTool);
            subTools.Add(m_OuterBoundariesFeatureQueryTool);
            subTools.Add(m_HolesFeatureQueryTool);
            subTools.Add(m_LowestSurfaceFeatureQueryTool);
            subTools.Add(m_HighestSurfaceFeatureQueryTool);
        }

        /// <summary>
        ///     The options for this tool.
        /// </summary>
        public new FreeformSurfacesVolumeToolOptions Options
        {
            // Casts the base options, which the constructor created as
            // FreeformSurfacesVolumeToolOptions.
            get { return (FreeformSurfacesVolumeToolOptions) base.Options; }
        }

        /// <summary>
        /// Setup the current Model into its sub tools.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // Outside edit mode the tool starts fresh: options are reset and the manager, statuses
            // and id caches are emptied. In edit mode the state loaded by InitializeOptions is
            // kept.
            if (!Helper.InEditMode)
            {
                Options.Reset();
                Initial();
            }

            // Read-only state is refreshed on every Enter, whether or not the options were reset.
            Options.IsReadOnly = ReadOnly;

                //Input Surface
                QuadriModel qadriModel = Helper.EnsureCurrentModel();
                Options.CurrentModel = qadriModel;
                m_InputSurfacesFeatureQueryTool.Options.CurrentModel = qadriModel;
                // Handlers are added here and removed in Exit. The two must stay paired, because
                // adding a delegate twice makes it run twice per event.
                m_InputSurfacesFeatureQueryTool.IsActiveChanged += InputFeatureQueryOptions_IsActiveChanged;
                // Only the input surfaces react to option changes as well as activation changes.
                // The other selections are picked up only when their query tool raises
                // IsActiveChanged.
                m_InputSurfacesFeatureQueryTool.Options.Changed += InputFeatureQueryOptions_Changed;

                // Lowest Surface 
                m_LowestSurfaceFeatureQueryTool.Options.CurrentModel = qadriModel;
                m_LowestSurfaceFeatureQueryTool.IsActiveChanged += LowestSurfaceFeatureQueryOptions_Changed;

                // Highest Surface 
                m_HighestSurfaceFeatureQueryTool.Options.CurrentModel = qadriModel;
                m_HighestSurfaceFeatureQueryTool.IsActiveChanged += HighestSurfaceFeatureQueryOptions_Changed;
                
                //Outer Boundary
                m_OuterBoundariesFeatureQueryTool.Options.CurrentModel = qadriModel;
                m_OuterBoundariesFeatureQueryTool.IsActiveChanged += OuterBoundariesFeatureQueryOptions_Changed;
        }

        void InputFeatureQueryOptions_IsActiveChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                // Acts only when the query tool is not active and its query is non-empty;
                // otherwise Options keeps the previous selection.
                if (m_InputSurfacesFeatureQueryTool.IsActive)
                    return;

                if (m_InputSurfacesFeatureQueryTool.Options.SelectionQuery.IsEmpty())
                    return;

                Options.InputSurfacesSelection = m_InputSurfacesFeatureQueryTool.Options.SelectionQuery;

                VerifyInputSurfaces();
                
                // Any accepted change marks the conversion entities as possibly out of date with
                // the new input.
                Options.IsConversionDirty = true;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void VerifyInputSurfaces()
        {
            // Runs the stored selection against the current model. If the ids equal the last
            // verified set, m_IsInputValid keeps its earlier value and nothing is logged again.
            QuadriFeatureSet inputSurfaceFeatures = Options.CurrentModel.RunQuery(Options.InputSurfacesSelection) as QuadriFeatureSet;
            if (IsNoChange(inputSurfaceFeatures, ref m_prevInputSurfaceFeatureIds))
                return;
            m_IsInputValid = false;
            int validSurfacesCounter = 0;
            
            // The manager fills m_inputSurfaceStatuses with one status per surface. The loop
            // counts surfaces that are ValidMesh or ValidMeshRequiredHoleFilled and stops at the
            // second. For statuses valid, broken and hole-filled, the counter reaches 2 on the
            // third entry and the input becomes valid; a single valid surface leaves it false.
            m_VolumeManager.VerifyAndKeepInputSurfaces(ref m_inputSurfaceStatuses, inputSurfaceFeatures);
            foreach (KeyValuePair<QuadriFeatureItem, SurfacesStatus> pait in m_inputSurfaceStatuses)
            {
                if (pait.Value==SurfacesStatus.ValidMesh|| pait.Value == SurfacesStatus.ValidMeshRequiredHoleFilled)
                {
                    validSurfacesCounter++;
                    if(validSurfacesCounter>1)
                    {
                        m_IsInputValid = true;
                        break;
                    }
                }
            }
            
            // With fewer than two usable surfaces a warning is logged and CanConfirm returns
            // false.
            if (!m_IsInputValid)
                UserLog.Warn(UserCodeMessage(Resources.FreeformSurfacesVolume_Mesh_Problem_None_Or_NotEnough_Valid_Surfaces, (int)ErrorCode.VolumeTool_FailedToStartProcess));
        }
        private void VerifyHighestLowestSurfaces(QuadriFeatureSet featureSet,FeatureQueryType type)
        {
            // A fresh status map is made on each call. Unlike the input statuses, these are not
            // kept by the tool and are used only to log problems.
            Dictionary<QuadriFeatureItem, SurfacesStatus> statues = new Dictionary<QuadriFeatureItem, SurfacesStatus>();
            if (type == FeatureQueryType.Highest)
                m_VolumeManager.VerifyAndKeepHighestSurfaces(ref statues, featureSet);
            else
                m_VolumeManager.VerifyAndKeepLowestSurfaces(ref statues, featureSet);
            foreach (KeyValuePair<QuadriFeatureItem, SurfacesStatus> pair in statues)
            {
                // Every status other than ValidMesh is passed on, including
                // ValidMeshRequiredHoleFilled, which GenerateMeshProblemLog reports with the other
                // error code.
                if(pair.Value != SurfacesStatus.ValidMesh)
                    GenerateMeshProblemLog(pair.Key, pair.Value, (int)type==0? "Highest Surface: ":"Lowest Surface: ");
            }            
        }
        private void VerifyLowestSurfaces()
        {
            // As in the input check, an unchanged id set skips the manager call, so activating the
            // same selection again logs nothing.
            QuadriFeatureSet lowFeatures = Options.CurrentModel.RunQuery(Options.LowestSurfaceSelection) as QuadriFeatureSet;
            if (IsNoChange(lowFeatures, ref m_prevLowestSurfaceFeatureIds))
                return;
            VerifyHighestLowestSurfaces(lowFeatures, FeatureQueryType.Lowest);
        }

        private void VerifyHighestSurfaces()
        {
            QuadriFeatureSet highFeatures = Options.CurrentModel.RunQuery(Options.HighestSurfaceSelection) as QuadriFeatureSet;
            if (IsNoChange(highFeatures, ref m_prevHighestSurfaceFeatureIds))
                return;
            VerifyHighestLowestSurfaces(highFeatures, FeatureQueryType.Highest);
        }

        private void VerifyOuterBoundaries()
        {
            // Each boundary status goes to GenerateBoundaryProblemLog, which stays silent for the
            // valid statuses.
            QuadriFeatureSet outerBoundariesSet = Options.CurrentModel.RunQuery(Options.OuterBoundarySelection) as QuadriFeatureSet;
            if (IsNoChange(outerBoundariesSet, ref m_prevOuterBoundariesFeatureIds))
                return;

            Dictionary<QuadriFeatureItem, BoundariesStatus> statues = new Dictionary<QuadriFeatureItem, BoundariesStatus>();
            m_VolumeManager.VerifyAndKeepOuterBoundaries(ref statues, outerBoundariesSet);
            foreach (KeyValuePair<QuadriFeatureItem, BoundariesStatus> pair in statues)
                GenerateBoundaryProblemLog(pair.Key, pair.Value);            
        }

        private void GenerateDirtyInputLog()
        {
            // Raised from InputFeatureQueryOptions_Changed when conversion entities exist and the
            // selection first turns dirty.
            string tempString = "Input Surfaces have been changed and might not match with the Conversion Setting.";

            if (tempString.Length > 0)
                UserLog.Warn(UserCodeMessage(tempString, (int)ErrorCode.VolumeTool_FailedToStartProcess));            
        }

        private void GenerateDuplicatedSurfaceLog(QuadriFeatureItem feature, FeatureQueryType queryType)
        {
            string tempString = "";
            // The feature is written as Name(FeatureId), the pattern the other log helpers use; a
            // feature named Road with id 12 appears as Road(12).
            string nameString = feature.Name + "(" + feature.FeatureId.ToString() + ")";            
            tempString += nameString;
            tempString += " has been removed from Input Surfaces because it's duplicated with ";
            // Highest and Lowest append the matching list name; any other value leaves the
            // sentence ending after "with".
            switch (queryType)
            {
                case FeatureQueryType.Highest:
                    tempString += "Highest Surfaces.";
                    break;
                case FeatureQueryType.Lowest:
                    tempString += "Lowest Surfaces.";
                    break;
                default:
                    break;
            }

            if (tempString.Length > 0)
                UserLog.Warn(UserCodeMessage(tempString, (int)ErrorCode.VolumeTool_FailedToStartProcess));            
        }

        void InputFeatureQueryOptions_Changed(object sender, EventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                // An empty query is ignored, so clearing the selection does not reach Options.
                if (m_InputSurfacesFeatureQueryTool.Options.SelectionQuery.IsEmpty())
                    return;

                // Unlike the IsActiveChanged handler, this one does not run VerifyInputSurfaces;
                // validity is refreshed when the query tool raises IsActiveChanged.
                Options.InputSurfacesSelection = m_InputSurfacesFeatureQueryTool.Options.SelectionQuery;


                // The earlier flag is kept so the warning is logged only on the change from clean
                // to dirty, and only when conversion entities exist. A second edit while already
                // dirty logs nothing.
                bool lPrevDirty = Options.IsConversionDirty;

                Options.IsConversionDirty = true;

                if (Options.ConversionEntities != null)
                {
                    if (Options.ConversionEntities.Count > 0 && !lPrevDirty)
                        GenerateDirtyInputLog();
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        void LowestSurfaceFeatureQueryOptions_Changed(object sender, EventArgs e)
        {
            // Takes the selection as it is, empty or not, and re-verifies it. The highest surface
            // and outer boundary handlers below follow the same pattern.
            Options.LowestSurfaceSelection = m_LowestSurfaceFeatureQueryTool.Options.SelectionQuery;
            VerifyLowestSurfaces();
        }

        void HighestSurfaceFeatureQueryOptions_Changed(object sender, EventArgs e)
        {
            Options.HighestSurfaceSelection = m_HighestSurfaceFeatureQueryTool.Options.SelectionQuery;
            VerifyHighestSurfaces();
        }

        void OuterBoundariesFeatureQueryOptions_Changed(object sender, EventArgs e)
        {
            Options.OuterBoundarySelection = m_OuterBoundariesFeatureQueryTool.Options.SelectionQuery;
            VerifyOuterBoundaries();
        }

        void HolesFeatureQueryOptions_Changed(object sender, EventArgs e)
        {
        }

        private void GenerateTemporaryLog(string queryType)
        {
            string tempString = queryType + " is not calculated in this version.";
            UserLog.Warn(UserCodeMessage(tempString, (int)ErrorCode.VolumeTool_FailedToStartProcess));            
        }

        private void GenerateMeshProblemLog(QuadriFeatureItem feature, SurfacesStatus status, string queryType)
        {
            if (status == SurfacesStatus.ValidMesh) return;
            string tempString = "";
            // The prefix joins the caller's label with Name(FeatureId), for example "Input
            // Surfaces: Road(12)".
            string nameString = queryType + feature.Name + "(" + feature.FeatureId.ToString() + ")";
            // The status is read as a set of bit flags. Each pass tests one single bit 1 << i, for
            // i from 0 up to the numeric value of TwinsError, and skips bits that are not set. A
            // status with two of the listed flags set therefore produces two separate warnings.
            for (int i=0;i<=(int)SurfacesStatus.TwinsError;i++)
            {
                int compareInt = 1 << i;
                int resultint = (int)status;
                resultint = resultint & compareInt;
                if (resultint != compareInt)
                    continue;
                switch(resultint)
                {
                    case (int)SurfacesStatus.ContainsInvertedTriangles:
                        tempString = nameString+ Resources.FreeformSurfacesVolume_Mesh_Problem_Inverted_Triangles;
                        break;
                    case (int)SurfacesStatus.ContainsEdgesMoreThanTwoTriangles:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_Problem_Edges_More_2_Triangles;
                        break;
                    case (int)SurfacesStatus.TrianglesWithRepeatedNodes:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_Problem_Triangles_Repeated_Node;
                        break;
                    case (int)SurfacesStatus.TwinsError:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_Problem_Wrong_Twins;
                        break;
                    case (int)SurfacesStatus.IncompleteBoundaries:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_problem_Overlapped_Areas;
                        break;
                    case (int)SurfacesStatus.SmallHoles:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_problem_Small_Holes;
                        break;
                    case (int)SurfacesStatus.WrongBoundaries:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_Problem_Wrong_Boundaries;
                        break;
                    case (int)SurfacesStatus.MeshesOverlapped:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_Problem_Meshes_Overlap;
                        break;
                    case (int)SurfacesStatus.MeshesAdjacent:
                        tempString = nameString + Resources.FreeformSurfacesVolume_Mesh_Problem_Meshes_Adjacent;
                        break;
                    default: break;
                }
                if (tempString.Length > 0)
                {
                    // The VolumeTool_ProcessRunning code is used only when the status equals
                    // ValidMeshRequiredHoleFilled exactly; any other status keeps
                    // VolumeTool_FailedToStartProcess.
                    int errorCode = (int)ErrorCode.VolumeTool_FailedToStartProcess;
                    if (status==SurfacesStatus.ValidMeshRequiredHoleFilled)
                        errorCode = (int)ErrorCode.VolumeTool_ProcessRunning;
                    UserLog.Warn(UserCodeMessage(tempString, errorCode));
                }
            }
            // For the hole-filled status, once at least one problem message was built, one extra
            // resource warning is added after the list.
            if(status==SurfacesStatus.ValidMeshRequiredHoleFilled && tempString.Length > 0)
                UserLog.Warn(UserCodeMessage(Resources.FreeformSurfacesVolume_Mesh_Problem_Ignored_And_Try_Produce, (int)ErrorCode.VolumeTool_ProcessRunning));
        }
        private void GenerateBoundaryProblemLog(QuadriFeatureItem feature, BoundariesStatus status)
        {
            string tempString = "";
            string nameString = "Outer Boundaries: " + feature.Name + "(" + feature.FeatureId.ToString() + ")";
            // Only the four problem statuses build a message. Both valid statuses and any other
            // value leave tempString empty, so nothing is logged.
            switch(status)
            {
                case BoundariesStatus.Unclosed:
                    tempString = nameString + Resources.FreeformSurfacesVolume_Boundary_Unclosed;
                    break;
                case BoundariesStatus.SelfIntersected:
                    tempString = nameString + Resources.FreeformSurfacesVolume_Boundary_Self_Crossing;
                    break;
                case BoundariesStatus.SplitSurface:
                    tempString = nameString + Resources.FreeformSurfacesVolume_Boundary_SplitSurface;
                    break;
                case BoundariesStatus.BoundaryDefinitionProblem:
                    tempString = nameString + Resources.FreeformSurfacesVolume_Boundary_OtherProblems;
                    break;
                case BoundariesStatus.ValidBoundaries:
                    break;
                case BoundariesStatus.ValidNotClockwise:
                    break;
                default:
                    break;
            }
            if (tempString.Length > 0)
                UserLog.Warn(UserCodeMessage(tempString, (int)ErrorCode.VolumeTool_FailedToStartProcess));            
        }

        protected override void Exit()
        {
            // Removes every handler added in Enter and clears the manager, so a later Enter again
            // ends with one subscription per event.
            base.Exit();
            m_InputSurfacesFeatureQueryTool.Options.Changed -= InputFeatureQueryOptions_Changed;
            m_InputSurfacesFeatureQueryTool.IsActiveChanged -= InputFeatureQueryOptions_IsActiveChanged;

            m_OuterBoundariesFeatureQueryTool.IsActiveChanged -= OuterBoundariesFeatureQueryOptions_Changed;
            m_LowestSurfaceFeatureQueryTool.IsActiveChanged -= LowestSurfaceFeatureQueryOptions_Changed;
            m_HighestSurfaceFeatureQueryTool.IsActiveChanged -= HighestSurfaceFeatureQueryOptions_Changed;

            m_VolumeManager.Clear();
        }

        protected override bool CanConfirm()
        {
            // Confirm needs at least two usable input surfaces, as decided by VerifyInputSurfaces,
            // and a task that is not read-only.
            return m_IsInputValid && !ReadOnly;
        }

        private Novapoint.Core.Modeler.Quantity.ComputeOptions GenerateFreeFormSurfacesOptions()
        {
            Novapoint.Core.Modeler.Quantity.ComputeOptions toReturn = new Novapoint.Core.Modeler.Quantity.ComputeOptions();

            toReturn.CreateFeature = Options.DoStoreGeometry;
            toReturn.UseGridMethod = Options.MethodSurfaceGeometryType == SurfaceGeometryType.Grid;
            // The stored grid size is divided by 100, so a stored value of 50 becomes 0.5 in the
            // compute options.
            toReturn.GridSize = Options.MethodSelectedGridSize / 100d;
            toReturn.ReportFilename = m_ResultFileName;

            return toReturn;
        }

        protected override void Confirm(ref bool doConfirm)
        {
            base.Confirm(ref doConfirm);
            // Problems of the input surfaces are logged again here, from the statuses kept by
            // VerifyInputSurfaces, for every surface not marked ValidMesh.
            foreach (KeyValuePair<QuadriFeatureItem, SurfacesStatus> pair in m_inputSurfaceStatuses)
            {
                if(pair.Value != SurfacesStatus.ValidMesh)
                    GenerateMeshProblemLog(pair.Key, pair.Value, "Input Surfaces: ");
            }
            QuadriModel lModel = Options.CurrentModel;
            // All model changes, from deleting old results to storing new ones, happen between
            // BeginUpdate and EndUpdate; the finally block ends the update even if the computation
            // throws.
            lModel.BeginUpdate();
            try
            {
                QuadriFeatureQuery previousResult = Helper.CurrentTaskResultQuery;
                if (previousResult != null)
                {
                    // Delete result features from earlier tasks
                    QuadriFeatureSet features = Helper.EnsureCurrentModel().Project.GetFeatures(previousResult, true);
                    // Old results are deleted only as a whole: if any of them is read-only, none
                    // are deleted.
                    if (features != null)
                    {
                        if (!features.ContainsAnyReadOnlyFeature(true))
                            features.DeleteFeatures();
                    }
                }

                // Before the computation starts, the manager is set up with the grid method,
                // volume results, the conversion choice, the conversion file and the proxy flag.
                m_VolumeManager.DefineSetUpOption(VolumeMethod.Volume_GridMethod,ResultMethod.VolumeResult,Options.DoUseConversionRules, Options.ConversionFileToolOptions.ConversionFileToMakeResult
                    ,Options.DoConvertToProxy);
                // StartProgress runs CreateVolumes under a progress that can be cancelled, stays
                // on top and asks before cancelling.
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.IsCancelable
                    | ProgressFlags.AlwaysOnTop
                    | ProgressFlags.CancelAsk
                    | ProgressFlags.ManageRunningTasks,
                    progress => CreateVolumes(progress));

                // After the progress ends, the output is stored in the model and its query becomes
                // the task's result query. The next Confirm reads it as
                // Helper.CurrentTaskResultQuery to delete these features.
                QuadriTaskExecution taskExecution = Helper.EnsureTaskExecution(true);
                taskExecution.ResultQuery =m_VolumeManager.StoreOutput(Options.CurrentModel);                
            }
            finally
            {
                lModel.EndUpdate();
            }
        }

        #region ComputeFreeFormSurfaceLogic

        protected bool CreateVolumes(IProgressItem progress)
        {
            // The manager does the computation; a cancellation pending afterwards makes the method
            // return false.
            progress.SetMessage("Create Volumes");
            m_VolumeManager.GetVolume(progress);
            if (progress.CancellationPending)
                return false;
            return true;
        }

        private string GenerateFeatureTypeConversionFile()
        {
            string lProducer = Model.Project.FeatureCatalogue.Owner;
            string lOwner = Model.Project.FeatureCatalogue.Producer;
            int FCId = Model.Project.FeatureCatalogue.PersistentId;
            // Both feature catalogs are built from the same meta model of the current model. Their
            // ids and the conversion entities go to VolumeConversionSetCreator, which writes to a
            // fixed path in the temp folder; that path is returned.
            QuadriMetaModel metaModel = new QuadriMetaModel(Model);
            Cyvovo.Novapoint.Core.IO.ConversionModel.FeatureCatalog inFeatureCatalog = new Novapoint.Core.IO.ConversionModel.FeatureCatalog(metaModel);
            Cyvovo.Novapoint.Core.IO.ConversionModel.FeatureCatalog outFeatureCatalog = new Novapoint.Core.IO.ConversionModel.FeatureCatalog(metaModel);

            string folder = NovapointConfiguration.TempFolder + "\\VolumeTool\\VolumeConversionFile.cf.xml";

            Cyvovo.Novapoint.Extensions.Design.Misc.VolumeConversionSetCreator volumeConversionSetCreator = new VolumeConversionSetCreator();
            volumeConversionSetCreator.Create(folder, Model, Options.ConversionEntities
                , inFeatureCatalog.FeatureCatalogId.ToString(), outFeatureCatalog.FeatureCatalogId.ToString());

            return folder;
        }

        private static void LogInformation(LogInformationWrapper logInfo)
        {
            string tempStr;
            // First maps the log type to text, using the resource message for unknown types; then
            // the level picks Warn, Info or Error. An unknown level logs nothing.
            switch (logInfo.InfoType)
            {
                case LogInformationWrapper.LogType.CorruptedTin:
                    tempStr = "Corrupted TIN";
                    break;
                case LogInformationWrapper.LogType.FctAttributeNotExist:
                    tempStr = "Feature type " + logInfo.Value.ToString() + " not exist";
                    break;
                case LogInformationWrapper.LogType.FctSpatialAttributeNotExist:
                    tempStr = "Spatial attribute type " + logInfo.Value.ToString() + " not exist";
                    break;
                case LogInformationWrapper.LogType.FctFeatureNotExist:
                    tempStr = "Attribute type " + logInfo.Value.ToString() + " not exist";
                    break;
                default:
                    tempStr = Resources.UserLogMessageUnknownError;
                    break;

            }
            switch (logInfo.LogLevel)
            {
                case LogInformationWrapper.Level.Warn:
                    UserLog.Warn(UserCodeMessage(tempStr, (int)ErrorCode.VolumeTool_FailedToStartProcess));
                    break;
                case LogInformationWrapper.Level.Info:
                    UserLog.Info(UserCodeMessage(tempStr, (int)ErrorCode.VolumeTool_FailedToStartProcess));
                    break;
                case LogInformationWrapper.Level.Error:
                    UserLog.Error(UserCodeMessage(tempStr, (int)ErrorCode.VolumeTool_FailedToStartProcess));
                    break;
                default:
                    break;
            }
        }

        public static UserLogItem UserCodeMessage(string message, int errorCode)
        {
            // Wraps a message and numeric code in a UserLogItem; every log call in this class
            // builds its item through here.
            UserLogItem error = new UserLogItem(errorCode, message);
            return error;
        }

        private QuadriFeatureQuery CreateFeatureQuery(List<int> resultFeatureIds)
        {
            // A null list yields an empty query. Otherwise all features in all locations are
            // fetched, and SelectObjectsUtils narrows them to the given ids.
            if (resultFeatureIds == null)
                return new QuadriFeatureQuery();
            QuadriFeatureQuery allDesignLayerFeaturesQuery = new QuadriFeatureQuery();
            allDesignLayerFeaturesQuery.SelectAll = true;
            allDesignLayerFeaturesQuery.SelectAllLocations = true;
            QuadriFeatureSet allFeatures = Model.Project.GetFeatures(allDesignLayerFeaturesQuery, true);
            return SelectObjectsUtils.CreateQueryForFeatures(allFeatures, resultFeatureIds);
        }

        private static List<int> GetAllFeatureIds(List<SegmentVolumes> resultVolumes)
        {
            // Concatenates the ids of all segments in order; duplicates are kept.
            List<int> featureIds = new List<int>();
            foreach (SegmentVolumes volumes in resultVolumes)
                featureIds.AddRange(volumes.VolumeFeatureIds);
            return featureIds;
        }

        #endregion

        protected override bool QueryCancel()
        {
            // The base class can refuse first; only when it agrees does the transaction helper
            // decide.
            if (!base.QueryCancel())
                return false;

            return m_ToolTransactionHelper.QueryCancel(UserLog);
        }

        private static IUserLog UserLog
        {
            // Created on first use and shared by all instances. GetCurrentMethod inside this
            // getter has this class as its declaring type, so the logger is named after it.
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        private bool IsNoChange(QuadriFeatureSet features, ref HashSet<int> previousFeatureIds)
        { 
            // Returns true only when the previous set is non-empty, has the same count and holds
            // the same ids, order ignored: previous {3, 5} and new ids 5, 3 give true. Otherwise
            // the set is replaced by the new ids and false is returned; new ids 3, 5, 7 store {3,
            // 5, 7}. An empty previous set always counts as changed, so an empty selection is
            // verified on every call.
            if(previousFeatureIds.Count>0 && previousFeatureIds.Count == features.GetFeaturesIdList().Count)
            {
                if (previousFeatureIds.SetEquals(features.GetFeaturesIdList()))
                    return true;
            }
            previousFeatureIds.Clear();
            foreach (int idItem in features.GetFeaturesIdList())
                previousFeatureIds.Add(idItem);
            return false;
        }
    }
}
