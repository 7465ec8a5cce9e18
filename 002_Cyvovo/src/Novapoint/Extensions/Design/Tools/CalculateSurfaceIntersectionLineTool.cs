/*
 * Lets the user pick two sets of surfaces, checks them for mesh problems and writes the
 * intersection lines between the two sets into the model as features. Two feature query sub-tools
 * hold the selections. Whenever one changes, or its sub-tool is deactivated, the set is verified
 * through the instance from SurfaceIntersectionLineHandler.GetInstance(). Only surfaces with
 * status OK or FailedAndTryIgnoreMeshProblems stay in the selection; problems on the others are
 * logged, and every candidate is fed to that side's priority control. Confirm passes the
 * user-defined overlap orders to the handler, generates the lines inside a model update, and then
 * sets phase, medium and generic properties on the resulting features. InitializeOptions and
 * StoreOptions move the settings to and from the task serializer, with the generic attributes
 * stored as an XML file in a temporary directory that Exit deletes.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Log;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using System.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Beldalio.Core.Modeler.Quantity;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    using Novapoint = Cyvovo.Novapoint;

    /// <summary>
    /// The CalculateSurfaceIntersectionLine Tool Class
    /// The tool calculates the intersection lines between two selections of surfaces
    /// and stores the resulting features in the model.
    /// </summary>
    public class CalculateSurfaceIntersectionLineTool : AttachedProjectFileToolBase
    {
        #region Private fields

        /// <summary>
        /// ErrorCode Enum
        /// </summary>
        private enum ErrorCode
        {
            /// <summary>
            /// External VolumeProcess was already running.
            /// </summary>
            VolumeTool_ProcessRunning = 1001,
            /// <summary>
            /// Failed to start VolumeProcess.exe.
            /// </summary>
            VolumeTool_FailedToStartProcess = 1002,
            /// <summary>
            /// External VolumeProcess returned an exit code stating excluded values outside boundaries.
            /// </summary>
            VolumeTool_AlignmentValuesOutsideBoundary = 1003,
            /// <summary>
            /// External VolumeProcess did not exit cleanly and returned an exit code.
            /// </summary>
            VolumeTool_ExitFromExeError = 1004,
            /// <summary>
            /// The query can not get the TaskDefinition to which this tool belongs,
            /// or the task is locked (read only), thus can not be edited from this tool.
            /// </summary>
            RoadDesignTool_TaskIsReadOnly = 1008,
        }

        /// <summary>
        /// instance of UserLog for logging, which corresponds to the current class
        /// </summary>
        private static IUserLog m_UserLog;
        /// <summary>
        /// Query Tools for first input surfaces
        /// </summary>
        private readonly FeatureQueryTool m_FirstInputSurfaceQueryTool = new FeatureQueryTool("FirstInputSurfaceSelection");
        /// <summary>
        /// Query Tools for second input surfaces
        /// </summary>
        private readonly FeatureQueryTool m_SecondInputSurfaceQueryTool = new FeatureQueryTool("SecondInputSurfaceSelection");

        /// <summary>
        /// Temporary directory location
        /// </summary>
        private string m_TemporaryDirectory = NovapointConfiguration.TempFolder + @"\VolumeCreatorTool";
        /// <summary>
        /// Set once in the constructor and used both for verifying each input set and, in Confirm,
        /// for SetInputSurfaces, then GenerateIntersectionLines, then CreateOutputQuery, in that
        /// order.
        /// </summary>
        private SurfaceIntersectionLineHandler m_IntersectionLineHandler = null;
        #endregion

        #region Construction and finalization
        /// <summary>
        /// Constructor
        /// </summary>
        public CalculateSurfaceIntersectionLineTool() : base(new CalculateSurfaceIntersectionLineToolOptions())
        {
            m_IntersectionLineHandler = SurfaceIntersectionLineHandler.GetInstance();
        }
        #endregion

        #region Confirm member functions

        /// <summary>
        /// Check if the CalculateSurfaceIntersectionLine Tool could be confirmed
        /// </summary>
        /// <returns>true/false</returns>
        protected override bool CanConfirm()
        {
            // Both selections must contain at least one feature instance; if either is empty the
            // tool cannot be confirmed. The instance lists are fetched anew on each call.
            return (Options.FirstInputSurfaceSelection.FeatureQuery.GetFeatureInstances().Count > 0) &&
            (Options.SecondInputSurfaceSelection.FeatureQuery.GetFeatureInstances().Count > 0);
        }

        /// <summary>
        /// Confirmation of operation summarizing calls the other related methods.
        /// </summary>
        /// <param name="doConfirm">value when operation is confirmed</param>
        protected override void Confirm(ref bool doConfirm)
        {
            // The base confirmation runs first, before any intersection lines are produced.
            base.Confirm(ref doConfirm);

            // If the priority options hold no user-defined order, an empty list is passed to the
            // handler rather than null.
            List<int> firstUserDefinedOrder = new List<int>();
            if (Options.FirstInputPriorityOptions.UserDefinedOrderForOverlappingInstances != null)
                firstUserDefinedOrder = Options.FirstInputPriorityOptions.UserDefinedOrderForOverlappingInstances.ConvertAll(f => f.FeatureId);

            List<int> secondUserDefinedOrder = new List<int>();
            if (Options.SecondInputPriorityOptions.UserDefinedOrderForOverlappingInstances != null)
                secondUserDefinedOrder = Options.SecondInputPriorityOptions.UserDefinedOrderForOverlappingInstances.ConvertAll(f => f.FeatureId);

            // The handler takes only the feature ids of each side's overlap order; e.g. an order
            // of features with ids 12 and 7 becomes the list [12, 7].
            m_IntersectionLineHandler.SetInputSurfaces(firstUserDefinedOrder,
                                secondUserDefinedOrder);
            var model = this.Options.CurrentModel;

            // The model update is ended in the finally block, so the model leaves update mode even
            // when generation or query creation throws.
            model.BeginUpdate();
            QuadriTaskExecution taskExecution;
            try
            {
                // Writes the intersection features into the project using the chosen feature type;
                // the handler works from the inputs set just above.
                m_IntersectionLineHandler.GenerateIntersectionLines(this.Options.SelectedFeatureType,
                                                                      model.Project);

                // The output query becomes the task execution's result query. It is also the
                // source of the result ids read below.
                taskExecution = this.Helper.EnsureTaskExecution(true);
                taskExecution.ResultQuery = m_IntersectionLineHandler.CreateOutputQuery(model);
            }
            finally
            {
                model.EndUpdate();
            }
            // This point is reached only if the try block completed, so taskExecution has always
            // been assigned here.
            List<int> resultIds = taskExecution.ResultQuery.GetFeatureInstances();
            var resultFeatureSet = Model.Project.GetEmptyFeatureSet();
            foreach (var resultId in resultIds)
            {
                var resultFeature = Model.Project.GetFeatureItemFromId(resultId);
                resultFeatureSet.AddItem(resultFeature);

                // Each result feature gets the phase from the options before medium and generic
                // properties are applied to the whole set.
                SetFatureItemPhase(ref resultFeature, Options.Phase);
            }
            // Passes true for hasMedium, so the medium is always applied here; 119172 is the value
            // used in its place when Options.Medium is 0.
            SetMedium(resultFeatureSet, true,
                             Options.Medium,
                             119172);
            // Generic properties are applied only when options for them exist; see
            // SetGenericProperties.
            SetGenericProperties(resultFeatureSet, this.Options.GenericAttributeOptions);
        }

        private void SetFatureItemPhase(ref QuadriFeatureItem feature, string phase)
        {
            // An empty phase is replaced by the description of
            // QuadriPhaseAttributeEnumType.NotIncluded; any other value, null included, is
            // assigned unchanged.
            if (phase == "")
                feature.Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.NotIncluded);
            else
                feature.Phase = phase;
        }
     
        /// <summary>
        /// Applies one medium to every feature in the set through MediumWrapper, or does nothing
        /// when hasMedium is false.
        /// </summary>
        private void SetMedium(QuadriFeatureSet resultFeatureSet, bool hasMedium, int medium, int defaultMedium)
        {
            if (hasMedium)
            {
                var mediumWrapper = new MediumWrapper();

                /*Filter out old tasks (wich didn't have medium)
                 * in this case a message will be shown in the log, and the medium will be set to not registered 
                 */
                if (medium == 0)
                {
                    // A medium of 0 marks a task stored without a medium; an info line is logged
                    // and defaultMedium is used instead.
                    ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info(Resources.Info_OldTaskDidNotContainMediumHenceWasSetToNotRegistered);
                    mediumWrapper.SetMedium(resultFeatureSet, defaultMedium);
                }
                else
                {
                    mediumWrapper.SetMedium(resultFeatureSet, medium);
                }
            }
        }



        /// <summary>
        /// A null options object leaves the features without generic properties and raises no
        /// error.
        /// </summary>
        private void SetGenericProperties(QuadriFeatureSet resultFeatureSet, GenericAttributeOptions genericAttributeOptions)
        {
            if (genericAttributeOptions != null)
            {
                GenericPropertiesCreator.CreateGenericProperties(resultFeatureSet, genericAttributeOptions);
            }
        }

        #endregion

        /// <summary>
        /// Supplies the serializer type that InitializeOptions and StoreOptions cast their argument
        /// to; a serializer of any other type would make those casts throw InvalidCastException.
        /// </summary>
        protected override Novapoint.Core.TaskSerializerBase CreateTaskSerializer()
        {
            return new Cyvovo.Novapoint.Core.IO.CalculateSurfaceIntersectionLineTaskSerializer();
        }

        #region Attached Tool member functions

        /// <summary>
        /// Gets the options for the CalculateSurfaceIntersectionLine Tool
        /// </summary>
        public CalculateSurfaceIntersectionLineToolOptions Options
        {
            // Narrows the base options to this tool's options type; the constructor passes an
            // instance of that type to the base class.
            get { return (CalculateSurfaceIntersectionLineToolOptions)base.Options; }
        }

        /// <summary>
        /// Attached Tool Enter method
        /// </summary>
        protected override void Enter()
        {
            base.Enter();

            // Outside edit mode the options start from their reset state; in edit mode the values
            // loaded by InitializeOptions are kept.
            if (!Helper.InEditMode)
            {
                this.Options.Reset();
            }
            // Both query sub-tools and the tool's own options are pointed at the same current
            // model, so queries and verification all run against one model.
            var qModel = this.Helper.EnsureCurrentModel();
            m_FirstInputSurfaceQueryTool.Options.CurrentModel = qModel;
            m_SecondInputSurfaceQueryTool.Options.CurrentModel = qModel;
            this.Options.CurrentModel = qModel;

            // These handlers verify a selection as it changes; Exit removes the two Changed
            // subscriptions.
            m_FirstInputSurfaceQueryTool.Options.Changed += FirstInputSurfaceQuery_Changed;
            m_SecondInputSurfaceQueryTool.Options.Changed += SecondSurfaceQuery_Changed;

            // These handlers run verification when a query sub-tool is deactivated, which covers
            // dynamic queries that skip verification on each change.
            m_FirstInputSurfaceQueryTool.IsActiveChanged += FirstInputSurfaceQueryActive_Changed;
            m_SecondInputSurfaceQueryTool.IsActiveChanged += SecondSurfaceQueryActive_Changed;
        }

        /// <summary>
        /// Verifies the second set only once its query sub-tool has become inactive, not when it is
        /// activated.
        /// </summary>
        void SecondSurfaceQueryActive_Changed(object sender, EventArgs e)
        {
            if (!m_SecondInputSurfaceQueryTool.IsActive)
            {
                VerifySecondSurfaces();
            }
        }

        /// <summary>
        /// Same rule as for the second set: verification runs when the first query sub-tool becomes
        /// inactive.
        /// </summary>
        void FirstInputSurfaceQueryActive_Changed(object sender, EventArgs e)
        {
            if (!m_FirstInputSurfaceQueryTool.IsActive)
            {
                VerifyFirstSurfaces();
            }
        }

        /// <summary>
        /// Keeps ids of surfaces whose status is exactly OK or exactly
        /// FailedAndTryIgnoreMeshProblems and logs a mesh-problem report for each other surface.
        /// With three candidates marked OK, InvertedTriangles and OK, the result holds the first
        /// and third ids and one report is written for the second.
        /// </summary>
        private List<int> GetValidSurfaceFeatureIds(Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus> surfaceStatuses, string logSurfaceCaption)
        {
            List<int> validFeatureIds = new List<int>();
            foreach (var curSurface in surfaceStatuses)
            {
                var status = curSurface.Value;
                if (status == IntersectionSurfaceStatus.OK || status == IntersectionSurfaceStatus.FailedAndTryIgnoreMeshProblems)
                {
                    validFeatureIds.Add(curSurface.Key.FeatureId);
                    continue;
                }

                // logSurfaceCaption labels which input the surface belongs to in the log message.
                GenerateMeshProblemLog(curSurface.Key, status, logSurfaceCaption);
            }
            return validFeatureIds;
        }

        private void VerifySecondSurfaces()
        {
            // Runs the second query sub-tool's selection query against the current model; a result
            // that is not a QuadriFeatureSet becomes null through the as cast.
            QuadriFeatureSet secondFeatureSet = this.Options.CurrentModel.RunQuery(m_SecondInputSurfaceQueryTool.Options.SelectionQuery) as QuadriFeatureSet;
            Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus> candidates = new Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus>();
            // The out parameter replaces the dictionary created on the line above; the handler
            // fills it with a status for each candidate surface.
            m_IntersectionLineHandler.VerifySecondInputSurfaces(out candidates, secondFeatureSet);
            List<int> validSurfaceIds = GetValidSurfaceFeatureIds(candidates, "Input Surface 2");
            // The tool's selection is narrowed to the surfaces that passed verification.
            // CanConfirm checks this list.
            this.Options.SecondInputSurfaceSelection.FeatureQuery.SetFeatureInstances(validSurfaceIds);

            // Unlike the selection, the priority input receives all candidates, including those
            // that failed verification.
            QuadriFeatureSet phesibleIntersectionFeatures = Model.Project.GetEmptyFeatureSet();
            foreach (var feature in candidates)
            {
                phesibleIntersectionFeatures.AddItem(feature.Key);
            }

            this.Options.SecondInputPriorityOptions.InputFeatures = phesibleIntersectionFeatures;
            // Rebuilds the second priority control from the input features just assigned.
            ArrangeSecondPriority();
        }

        void SecondSurfaceQuery_Changed(object sender, EventArgs e)
        {
            // With a dynamic query, verification waits until the sub-tool is deactivated;
            // otherwise it runs on every change.
            if (!m_SecondInputSurfaceQueryTool.UseDynamicQuery)
                VerifySecondSurfaces();
        }


        /// <summary>
        /// Mirrors VerifySecondSurfaces for the first input: runs the query, verifies through the
        /// handler, narrows the selection to valid ids, and feeds all candidates to the first
        /// priority control.
        /// </summary>
        private void VerifyFirstSurfaces()
        {
            QuadriFeatureSet firstFeatureSet = this.Options.CurrentModel.RunQuery(m_FirstInputSurfaceQueryTool.Options.SelectionQuery) as QuadriFeatureSet;
            Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus> candidates = new Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus>();
            // The handler fills the out dictionary with one status for each candidate surface; the
            // dictionary created above is discarded.
            m_IntersectionLineHandler.VerifyFirstInputSurfaces(out candidates, firstFeatureSet);
            List<int> validSurfaceIds = GetValidSurfaceFeatureIds(candidates, "Input Surface 1");
            this.Options.FirstInputSurfaceSelection.FeatureQuery.SetFeatureInstances(validSurfaceIds);

            QuadriFeatureSet phesibleIntersectionFeatures = Model.Project.GetEmptyFeatureSet();
            foreach (var feature in candidates)
            {
                phesibleIntersectionFeatures.AddItem(feature.Key);
            }

            // All candidate features, valid or not, become the input of the first priority
            // options.
            this.Options.FirstInputPriorityOptions.InputFeatures = phesibleIntersectionFeatures;
            ArrangeFirstPriority();
        }

        void FirstInputSurfaceQuery_Changed(object sender, EventArgs e)
        {
            // Verification is skipped here for dynamic queries;
            // FirstInputSurfaceQueryActive_Changed covers that case.
            if (!m_FirstInputSurfaceQueryTool.UseDynamicQuery)
                VerifyFirstSurfaces();
        }

        /// <summary>
        /// Loads the first input's priority data from its input features, with no additional
        /// features, and then refreshes the first priority control.
        /// </summary>
        private void ArrangeFirstPriority()
        {
            var additionalListOfFeatures = new List<Guid>();

            var priorityControlHelper = new PriorityControlHelper();
            priorityControlHelper.SetPrioritationInput(this.Options.FirstInputPriorityOptions.InputFeatures,
                                                       this.Options.FirstInputPriorityOptions,
                                                       this.Options.CurrentModel,
                                                       additionalListOfFeatures);

            // ensure that the priority control exists
            if (this.Options.FirstInputPriorityControl == null)
            {
                // The control is created once, on the first call, and then reused by later
                // verifications.
                this.Options.FirstInputPriorityControl = new Cyvovo.Novapoint.Core.Tools.PriorityControl(this.Options.FirstInputPriorityOptions, this.Options.CurrentModel, Cyvovo.Novapoint.Core.Tools.PriorityControl.PriorityUITableType.Surface, true);
            }

            // The control's list is cleared, then organised by accuracy, then written back to the
            // priority options, in that order.
            this.Options.FirstInputPriorityControl.ClearListAndDisableControl();

            this.Options.FirstInputPriorityControl.OrganizeByAccuracy();
            this.Options.FirstInputPriorityControl.UpdateToOptions();
        }

        /// <summary>
        /// Same steps as ArrangeFirstPriority, applied to the second input's priority options and
        /// control.
        /// </summary>
        private void ArrangeSecondPriority()
        {
            var additionalListOfFeatures = new List<Guid>();

            var priorityControlHelper = new PriorityControlHelper();
            priorityControlHelper.SetPrioritationInput(this.Options.SecondInputPriorityOptions.InputFeatures,
                                                       this.Options.SecondInputPriorityOptions,
                                                       this.Options.CurrentModel,
                                                       additionalListOfFeatures);

            // ensure that the priority control exists
            if (this.Options.SecondInputPriorityControl == null)
            {
                // Created only when missing, so later calls reuse the same control.
                this.Options.SecondInputPriorityControl = new Cyvovo.Novapoint.Core.Tools.PriorityControl(this.Options.SecondInputPriorityOptions, this.Options.CurrentModel, Cyvovo.Novapoint.Core.Tools.PriorityControl.PriorityUITableType.Surface, true);
            }

            // Clearing comes before organising and updating, so the control ends up holding only
            // the reorganised list.
            this.Options.SecondInputPriorityControl.ClearListAndDisableControl();

            this.Options.SecondInputPriorityControl.OrganizeByAccuracy();
            this.Options.SecondInputPriorityControl.UpdateToOptions();
        }

        /// <summary>
        /// Attached Tool Exit method
        /// </summary>
        protected override void Exit()
        {
            // Only the Changed subscriptions are removed here; the base exit runs first.
            base.Exit();
            m_FirstInputSurfaceQueryTool.Options.Changed -= FirstInputSurfaceQuery_Changed;
            m_SecondInputSurfaceQueryTool.Options.Changed -= SecondSurfaceQuery_Changed;
            
            // Removes the temporary directory and everything in it, including the attribute file
            // written by StoreOptions.
            if (Directory.Exists(m_TemporaryDirectory))
                Directory.Delete(m_TemporaryDirectory, true);

        }

        /// <summary>
        /// Attached Tool QueryCancel method
        /// </summary>
        /// <returns>true/false</returns>
        protected override bool QueryCancel()
        {
            return base.QueryCancel();
        }

        /// <summary>
        /// Attached Tool InitializeOptions method
        /// </summary>
        /// <param name="taskSerializer"></param>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            base.InitializeOptions(taskSerializer);
            // The serializer must be a CalculateSurfaceIntersectionLineTaskSerializer, the type
            // CreateTaskSerializer returns; any other type throws here.
            var calcSurfIntConfig = (CalculateSurfaceIntersectionLineTaskSerializer)taskSerializer;

            // Options changes are batched until EndUpdate below.
            this.Options.BeginUpdate();

            this.Options.CurrentModel = this.Helper.EnsureCurrentModel();
            // Each query sub-tool is loaded with its stored selection first; the tool's selection
            // options then point to that sub-tool's SelectionQuery.
            InitializeFeatureQueryTool(m_FirstInputSurfaceQueryTool,
                                            Options.CurrentModel,
                                            calcSurfIntConfig.FirstSurfaceSelection);
            Options.FirstInputSurfaceSelection = m_FirstInputSurfaceQueryTool.Options.SelectionQuery;

            InitializeFeatureQueryTool(m_SecondInputSurfaceQueryTool,
                                            Options.CurrentModel,
                                            calcSurfIntConfig.SecondSurfaceSelection);
            Options.SecondInputSurfaceSelection = m_SecondInputSurfaceQueryTool.Options.SelectionQuery;

            // Medium, medium text, phase and feature type are copied straight from the stored
            // task.
            this.Options.Medium = calcSurfIntConfig.Medium;
            this.Options.MediumText = calcSurfIntConfig.MediumText;
            this.Options.Phase = calcSurfIntConfig.Phase;
            this.Options.SelectedFeatureType = calcSurfIntConfig.IntersectionFeatureType;

            // Generic attributes are restored only when the stored attribute file still exists on
            // disk; otherwise the options keep their current attributes.
            if (File.Exists(calcSurfIntConfig.IntersectionGeneralAttributeFile))
                Options.GenericAttributeOptions.Deserialize(GetGeneralAttributeItems(calcSurfIntConfig.IntersectionGeneralAttributeFile));

            // One helper initialises the priority data of both inputs, in each case with an empty
            // string argument and PriorityFilter.NoMediumFilter.
            var priorityControlHelper = new PriorityControlHelper();

            //First priority
            QuadriSelection firstFeatureSelection = m_FirstInputSurfaceQueryTool.Options.SelectionQuery;
            // The stored reprioritize list is set on the options and also handed to the helper.
            this.Options.FirstInputPriorityOptions.RepriotizeFeatureListInstance = calcSurfIntConfig.FirstInputRepriotizeFeatureList;
            priorityControlHelper.InitializePrioritation(firstFeatureSelection,
                                                         calcSurfIntConfig.FirstInputRepriotizeFeatureList,  
                                                         "",
                                                         calcSurfIntConfig.FirstInputUserDefinedOrderForOverlappingSurfaces,
                                                         this.Options.FirstInputPriorityOptions,
                                                         this.Helper.EnsureCurrentModel(),
                                                         PriorityFilter.NoMediumFilter);

            // The second input's priority data is initialised from the second sub-tool's selection
            // and the stored second-input lists.
            QuadriSelection secondFeatureSelection = m_SecondInputSurfaceQueryTool.Options.SelectionQuery;
            this.Options.SecondInputPriorityOptions.RepriotizeFeatureListInstance = calcSurfIntConfig.SecondInputRepriotizeFeatureList;
            priorityControlHelper.InitializePrioritation(secondFeatureSelection,
                                                         calcSurfIntConfig.SecondInputRepriotizeFeatureList,
                                                         "",
                                                         calcSurfIntConfig.SecondInputUserDefinedOrderForOverlappingSurfaces,
                                                         Options.SecondInputPriorityOptions,
                                                         Helper.EnsureCurrentModel(),
                                                         PriorityFilter.NoMediumFilter);

            // Verification runs only after the batched update has ended, so it sees the complete
            // restored options.
            this.Options.EndUpdate();
            // Verifying both sets narrows the restored selections to valid surfaces and rebuilds
            // both priority controls.
            VerifyFirstSurfaces();
            VerifySecondSurfaces();
        }

        private string GetGeneralAttributeItems(string generalAttributeFile)
        {
            // The whole file is returned as one string, which GenericAttributeOptions.Deserialize
            // parses.
            return File.ReadAllText(generalAttributeFile);
        }

        /// <summary>
        /// Initialize the query tool - applies the specified query to the
        /// query tool options and also updates the options with current model
        /// </summary>
        /// <param name="featureQueryTool">The feature query tool</param>
        /// <param name="qModel">Novapoint model</param>
        /// <param name="qSelection">QuadriSelection</param>
        private void InitializeFeatureQueryTool(FeatureQueryTool featureQueryTool, QuadriModel qModel, QuadriSelection qSelection)
        {
            // The model and query changes are made inside one options update, so listeners see a
            // single change.
            featureQueryTool.Options.BeginUpdate();

            featureQueryTool.Options.CurrentModel = qModel;
            // Applies the stored selection to the sub-tool's options, using the current task
            // definition.
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(qSelection, featureQueryTool.Options,
                                                      qModel, this.Helper.CurrentTaskDefinition);

            featureQueryTool.Options.EndUpdate();
        }

        /// <summary>
        /// Toolbase SetupSubTools method - Add the surface query sub tools
        /// </summary>
        /// <param name="subTools">collection of Toolbase types</param>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // Both query tools are registered as sub-tools so the base tool runs them as part of
            // this tool.
            subTools.Add(m_FirstInputSurfaceQueryTool);
            subTools.Add(m_SecondInputSurfaceQueryTool);
        }

        /// <summary>
        /// Option Changed event which notifies the tool the dialog is updated.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">A System.EventArgs that contains the event data</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
        }

        /// <summary>
        /// Store options for the calucalte intersection tool
        /// </summary>
        /// <param name="serializer"></param>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // The base serializer state is stored before the tool-specific values.
            base.StoreOptions(serializer);

            // Same cast rule as InitializeOptions: any other serializer type throws.
            var calcSurfIntConfig  = (CalculateSurfaceIntersectionLineTaskSerializer)serializer;
            // A null selection leaves the serializer's existing selection unchanged.
            if (this.Options.FirstInputSurfaceSelection != null)
                calcSurfIntConfig.FirstSurfaceSelection = this.Options.FirstInputSurfaceSelection;
            if (this.Options.SecondInputSurfaceSelection != null)
                calcSurfIntConfig.SecondSurfaceSelection = this.Options.SecondInputSurfaceSelection;

            calcSurfIntConfig.Medium = this.Options.Medium;
            calcSurfIntConfig.MediumText = this.Options.MediumText;
            calcSurfIntConfig.Phase = this.Options.Phase;

            calcSurfIntConfig.IntersectionFeatureType = this.Options.SelectedFeatureType;

            // The generic attributes are written to a file in the temporary directory and the
            // serializer stores that file's path.
            calcSurfIntConfig.ApplyIntersectionGeneralAttributeFile(
                CreateGenearlAttributeFileWithFileName("IntersectionGeneralAttributes.xml", this.Options.GenericAttributeOptions));

            var converter = new PriorityControlHelper();
            // Runs the first selection query so the overlap order can be converted against the
            // features it currently returns.
            QuadriFeatureSet firstFeatureSet = this.Options.CurrentModel.RunQuery(Options.FirstInputSurfaceSelection) as QuadriFeatureSet;
            // The overlap order is stored only when the user defined one; otherwise the serializer
            // keeps its previous value.
            if (Options.FirstInputPriorityOptions.UserDefinedOrderForOverlappingInstances != null)
            calcSurfIntConfig.FirstInputUserDefinedOrderForOverlappingSurfaces =
                converter.GetOverlappingSurfaceOrder(Options.FirstInputPriorityOptions.UserDefinedOrderForOverlappingInstances, firstFeatureSet, Options.CurrentModel);

            calcSurfIntConfig.FirstInputRepriotizeFeatureList = Options.FirstInputPriorityOptions.RepriotizeFeatureListInstance;

            // Same conversion for the second input, against the features its selection currently
            // returns.
            QuadriFeatureSet secondFeatureSet = this.Options.CurrentModel.RunQuery(Options.SecondInputSurfaceSelection) as QuadriFeatureSet;
            if (Options.SecondInputPriorityOptions.UserDefinedOrderForOverlappingInstances != null)
                calcSurfIntConfig.SecondInputUserDefinedOrderForOverlappingSurfaces =
                converter.GetOverlappingSurfaceOrder(Options.SecondInputPriorityOptions.UserDefinedOrderForOverlappingInstances, secondFeatureSet, Options.CurrentModel);

            calcSurfIntConfig.SecondInputRepriotizeFeatureList = Options.SecondInputPriorityOptions.RepriotizeFeatureListInstance;
            
        }

        /// <summary>
        /// Writes the serialized attributes as an XML file and returns its full path. The same file
        /// name gives the same path on each call, so a new call overwrites the previous file.
        /// </summary>
        private string CreateGenearlAttributeFileWithFileName(string fileName, GenericAttributeOptions genericAttributeOptions)
        {
            // The directory is created on demand because Exit deletes it.
            if (!Directory.Exists(m_TemporaryDirectory))
                Directory.CreateDirectory(m_TemporaryDirectory);

            string genAttFile = m_TemporaryDirectory + @"\" + fileName;

            string genAtt = genericAttributeOptions.Serialize();

            var document = new System.Xml.XmlDocument();
            // LoadXml throws if the serialized string is not well-formed XML, so no file is
            // written in that case.
            document.LoadXml(genAtt);
            document.Save(genAttFile);

            return genAttFile;
        }

        /// <summary>
        /// Logs one warning for each mesh-problem flag in status. queryType names the input, e.g.
        /// "Input Surface 1".
        /// </summary>
        private void GenerateMeshProblemLog(QuadriFeatureItem feature, IntersectionSurfaceStatus status, string queryType)
        {
            // A status of OK produces no log output.
            if (status == IntersectionSurfaceStatus.OK)
                return;

            string message = "";
            string pb = queryType + " : " + feature.Name + "(" + feature.FeatureId.ToString() + ")";
            // Bits 0 to 8 are tested one at a time; e.g. a status with bits 0 and 2 set is tested
            // against masks 1, 2, 4 up to 256, and only masks 1 and 4 reach the switch.
            int bit = 0;
            while(bit <= 8) // The bit of the highest mesh error code
            {
                // The bit counter is incremented inside the shift, so the next pass tests the next
                // higher bit.
                int mask = 1 << bit++;
                int temp = (int)status & mask;
                // Bits not set in status are skipped.
                if(temp != mask)
                    continue;
                // The isolated single-bit value selects the resource text that is appended to the
                // surface's caption, name and id.
                switch((IntersectionSurfaceStatus)temp)
                {
                case IntersectionSurfaceStatus.InvertedTriangles:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Inverted_Triangles;
                    break;
                case IntersectionSurfaceStatus.EdgesMoreThan2Triangles:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Edges_More_2_Triangles;
                    break;
                case IntersectionSurfaceStatus.RepeatedNodes:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Triangles_Repeated_Node;
                    break;
                case IntersectionSurfaceStatus.WrongTwins:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Wrong_Twins;
                    break;
                case IntersectionSurfaceStatus.OverlappedAreas:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_problem_Overlapped_Areas;
                    break;
                case IntersectionSurfaceStatus.SmallHoles:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_problem_Small_Holes;
                    break;
                case IntersectionSurfaceStatus.WrongBoundaries:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Wrong_Boundaries;
                    break;
                case IntersectionSurfaceStatus.MeshesOverlap:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Meshes_Overlap;
                    break;
                case IntersectionSurfaceStatus.MeshesAdjacent:
                    message = pb + Resources.FreeformSurfacesVolume_Mesh_Problem_Meshes_Adjacent;
                    break;
                }
                // message still holds the text from an earlier match when the current bit has no
                // case of its own.
                if(message.Length > 0)
                {
                    // The warning uses the code for VolumeTool_FailedToStartProcess, or
                    // VolumeTool_ProcessRunning when status equals FailedAndTryIgnoreMeshProblems
                    // exactly.
                    int errId = (int)ErrorCode.VolumeTool_FailedToStartProcess;
                    if(status == IntersectionSurfaceStatus.FailedAndTryIgnoreMeshProblems)
                        errId = (int)ErrorCode.VolumeTool_ProcessRunning;
                    UserLog.Warn(UserCodeMessage(message, errId));
                }
            }
            // For a FailedAndTryIgnoreMeshProblems status with at least one reported problem, one
            // more warning follows the per-flag warnings.
            if(status == IntersectionSurfaceStatus.FailedAndTryIgnoreMeshProblems && message.Length > 0)
                UserLog.Warn(UserCodeMessage(Resources.FreeformSurfacesVolume_Mesh_Problem_Ignored_And_Try_Produce,
                                            (int)ErrorCode.VolumeTool_ProcessRunning));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Gets the instance of UserLog based on the current class
        /// </summary>
        private static IUserLog UserLog
        {
            get
            {
                // The logger is fetched on first use and cached in the static field; the declaring
                // type of the getter is this class.
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType));
            }
        }

        /// <summary>
        /// Creates a UserLogItem with the provided user code and message.
        /// Use this method when there's need to log User messages.
        /// </summary>
        /// <param name="message">The message associated with the UserLogItem</param>
        /// <param name="errorCode">User code to associate and control</param>
        /// <returns>A UserLogItem instance with the provided message and User code</returns>
        private static UserLogItem UserCodeMessage(string message, int errorCode)
        {
            var resultMessage = new UserLogItem(errorCode, message);
            return resultMessage;
        }

        #endregion
    }

}
