/*
 * Builds, edits and upgrades alignment tasks. InitializeOptions turns the stored task settings
 * into a tool mode, checks that mode and, when an upgrade is due, has the user pick a new
 * template. Confirm then does one of three things: imports features from a QuadriXML template,
 * creates one bare feature of the chosen type, or attaches the single line feature the user
 * selected. Curve and reference link can be copied from a selected feature. Options.ToolMode, the
 * line selection sub tool and the current model are shared by all these steps, and
 * InitializeOptions sets the mode that CanConfirm, Validate and Confirm later read.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.Quadri;
using Cyvovo.Core.Log;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Resources = Cyvovo.Novapoint.Extensions.Design.Properties.Resources;
using Cyvovo.Beldalio.Extensions.Design.Tools.UI;
using Cyvovo.Beldalio.Tasks;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Core;
using osg;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    /// <summary>
    /// Alignment Task Tool
    /// </summary>
    public class AlignmentTool : CalculationBasisToolBase
    {
        #region Properties

        /// <summary>
        /// Gets our current options
        /// </summary>
        public AlignmentOptions Options { get { return (AlignmentOptions)base.Options; } }

        /// <summary>
        /// Created in the constructor from Options.ConversionFiles. It reads the conversion-file
        /// parameters from the serializer in InitializeOptions and writes them back in
        /// StoreOptions, so both calls must get the same AlignmentTaskSerializer type.
        /// </summary>
        private readonly ConversionFileHandler m_ConversionFileHandler;

        /// <summary>
        /// Sub tool added in SetupSubTools. In NewConnectToExistingFeature its one selected feature
        /// becomes the task result. In the other two New modes, one selected feature is the source
        /// that CopyCurveAndNetwork copies geometry from. The condition it is built with is a
        /// static field declared further down. Static initializers run before any instance field,
        /// so that field is already set here.
        /// </summary>
        private readonly SelectObjectsTool m_LineFeatureSelectionTool = new SelectObjectsTool("LineSelection", m_AlignmentGeometryConditionSelect);

        /// <summary>
        /// Developer diagnostics. UserLog below carries the messages with numeric codes that go to
        /// the user through the UserLog helpers near the end of the class.
        /// </summary>
        private static ILog Log { get; } = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static IUserLog UserLog { get; } = ApplicationBase
                                                .GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Properties

        #region Methods

        /// <summary>
        /// C'tor
        /// </summary>
        public AlignmentTool() :
            base(new AlignmentOptions())
        {
            // Options is the AlignmentOptions handed to the base constructor above, so the handler
            // reads its ConversionFiles from the same options object the tool uses.
            m_ConversionFileHandler = new ConversionFileHandler(Options.ConversionFiles);
        }

        #region Initialization

        /// <summary>
        /// Enter the tool. An invalid tool in edit mode is made read only.
        /// </summary>
        protected override void Enter()
        {
            AlignmentOptions options = Options;
            // ToolMode is Invalid when InitializeOptions rejected the template or the user
            // cancelled the upgrade template dialog. ReadOnly is set before base.Enter so the base
            // class already sees the read-only state while entering.
            if (Mode == ToolMode.Edit && options.ToolMode == AlignmentToolModes.Invalid)
                ReadOnly = true;
            base.Enter();
            // The model is looked up again after base.Enter so the options point at the model that
            // is current now, not one cached earlier.
            options.CurrentModel = Helper.EnsureCurrentModel();
        }

        /// <summary>
        /// Exit the tool and disable the line selection.
        /// </summary>
        protected override void Exit()
        {
            // The selection is turned off on exit. InitializeOptions turns it on again only for
            // the three New modes.
            m_LineFeatureSelectionTool.Enabled = false;
            base.Exit();
        }

        /// <summary>
        /// Create TaskSerializer instance for the ToolHelper-base
        /// </summary>
        /// <returns>the TaskSerializer</returns>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            // InitializeOptions and StoreOptions cast the serializer they receive to this type, so
            // any other serializer type would throw InvalidCastException there.
            return new AlignmentTaskSerializer();
        }

        /// <summary>
        /// Get indication if Calculation Basis for this toll is process based
        /// </summary>
        /// <returns>false</returns>
        protected override bool IsCalculationBasisProcessBased()
        {
            return false;
        }

        /// <summary>
        /// Override behavior in the InitializeOptions on the ToolBaseClass.
        /// </summary>
        /// <param name="taskSerializer">task-serializer</param>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            //Its imperative that both the ConversionModel storage object as well as the ConversionFileModel are configured 
            //before we invoke the serializers/handlers as they might use the data from the ConversionModel to initialize properly.
            base.InitializeOptions(taskSerializer);

            // Cast relies on CreateTaskSerializer having produced an AlignmentTaskSerializer.
            AlignmentTaskSerializer serializer = (AlignmentTaskSerializer)taskSerializer;
            AlignmentOptions options = Options;
            // Every option change below sits between BeginUpdate and the EndUpdate in finally. The
            // pair stays balanced even when the switch throws for an unknown creation mode.
            options.BeginUpdate();
            try
            {
                options.CurrentModel = Helper.EnsureCurrentModel();

                options.CreationMode = serializer.CreationMode;
                options.OutFeatureTypeID = serializer.OutputFeatureTypeId;
                var p = serializer.PossibleFeatureTypeIds;
                // A null list stays null instead of becoming an empty array, because
                // UpdatePossibleFeatureTypes treats null as "not set yet" and replaces it with
                // just the output type.
                options.PossibleFeatureTypeIds = (p == null) ? null : p.ToArray();
                // Only a chosen output type is merged into the list. For example, output type 5
                // with a null list gives [5], with [3,4] gives [3,4,5], and [5,7] stays unchanged.
                if (options.OutFeatureTypeID != 0)
                    UpdatePossibleFeatureTypes();
                options.FeatureTemplateFile = serializer.QuadriXmlTemplateFile;

                //read and parse conversion file parameters
                m_ConversionFileHandler.InitializeOptions(serializer);

                AlignmentToolModes toolMode;
                // In Create mode the stored creation mode picks the tool mode one to one. None
                // becomes Invalid, and any other value throws InvalidOperationException, which the
                // finally block still pairs with EndUpdate.
                if (Mode == ToolMode.Create)
                {
                    switch (options.CreationMode)
                    {
                        case AlignmentTaskSerializer.CreationModes.FromFeatureTemplate:
                            toolMode = AlignmentToolModes.NewFromFeatureTemplate;
                            break;
                        case AlignmentTaskSerializer.CreationModes.FromSelectedFeatureType:
                            toolMode = AlignmentToolModes.NewFromSelectedFeatureType;
                            break;
                        case AlignmentTaskSerializer.CreationModes.ConnectToExistingFeature:
                            toolMode = AlignmentToolModes.NewConnectToExistingFeature;
                            break;
                        case AlignmentTaskSerializer.CreationModes.None:
                            toolMode = AlignmentToolModes.Invalid;
                            break;
                        default:
                            throw new InvalidOperationException(
                                string.Format("CreationMode not recognized ({0})", options.CreationMode));
                    }
                }
                else
                {
                    // An existing task is either edited as it is or, when MustUpgradeTask finds an
                    // upgrade available, handled in Upgrade mode.
                    toolMode = MustUpgradeTask() ? AlignmentToolModes.Upgrade : AlignmentToolModes.Edit;
                }

                options.Phase = serializer.Phase;

                var helper = new PriorityControlHelper();
                Options.Phase = serializer.Phase;

                // ValidateOptions logs its own errors. A failing mode is stored as Invalid, which
                // later makes CanConfirm return false and makes Enter set ReadOnly in edit mode.
                options.ToolMode = ValidateOptions(toolMode) ? toolMode : AlignmentToolModes.Invalid;

                // ValidateOptions accepts Upgrade without checks, so testing the requested mode
                // here gives the same answer as testing the stored one. InitialUpgrade can still
                // set ToolMode to Invalid when the user cancels.
                if (toolMode == AlignmentToolModes.Upgrade)
                {// the basis template used not to be created with qml and the v10 default behaviour
                    InitialUpgrade(options);
                }

                // The user may choose the feature type in NewFromSelectedFeatureType mode, or in
                // Upgrade mode when the chosen template uses FromSelectedFeatureType. A cancelled
                // upgrade leaves UpgradeInstructions null, and the null-conditional comparison is
                // then false.
                options.AllowToSetFeatureType = (options.ToolMode == AlignmentToolModes.NewFromSelectedFeatureType) ||
                                               ((options.ToolMode == AlignmentToolModes.Upgrade) && (options.UpgradeInstructions?.CreationMode == AlignmentTaskSerializer.CreationModes.FromSelectedFeatureType));

                options.AssignNetworkFeaturesToBeCopied(serializer.NetworkFeaturesToBeCopied);
                // Edit, Upgrade and Invalid keep the selection disabled. In Connect mode it picks
                // the feature to attach, and in the other two New modes it picks an optional
                // geometry source.
                m_LineFeatureSelectionTool.Enabled =
                    (options.ToolMode == AlignmentToolModes.NewFromFeatureTemplate) ||
                    (options.ToolMode == AlignmentToolModes.NewFromSelectedFeatureType) ||
                    (options.ToolMode == AlignmentToolModes.NewConnectToExistingFeature);
            }
            finally
            {
                options.EndUpdate();
            }
        }

        #endregion Initialization

        #region Options

        /// <summary>
        /// Always true, so the Settings action is never blocked.
        /// </summary>
        public bool CanSelectSettings()
        {
            return true;
        }

        /// <summary>
        /// Lets the user select the phase in the settings dialog
        /// </summary>
        [ActionMethod("Settings", AllowedToRunMethodName = nameof(CanSelectSettings))]
        public void SelectSettings()
        {
            // SettingType.OnlyPhase limits the dialog to the phase, and it starts from the current
            // Options.Phase.
            SettingsMainForm form = new SettingsMainForm(
                0,
                Options.Phase,
                null,
                null,
                Helper.EnsureCurrentModel(),
                SettingType.OnlyPhase,
                false);
            // Only OK changes the phase. Any other result keeps the previous value.
            if (form.ShowDialog() == DialogResult.OK)
            {
                Options.Phase = form.GetPhase();
            }
        }

        /// <summary>
        /// Validates the current state of the tool with the selected mode.
        /// </summary>
        /// <param name="toolMode">The requested tool mode to validate with</param>
        /// <returns>True if mode is valid, otherwise false</returns>
        private bool ValidateOptions(AlignmentToolModes toolMode)
        {
            // Checks only what each mode needs before any work is done. Template mode needs an
            // existing template file, and selected-type mode needs at least one possible type.
            // Connect, Edit and Upgrade need nothing here, and every other mode, which includes
            // Invalid coming from CreationMode None, fails. Each failure writes both a developer
            // log line and user log code 14101.
            var options = Options;
            switch (toolMode)
            {
                case AlignmentToolModes.NewFromFeatureTemplate:
                    // A blank path is rejected before File.Exists is asked, so a null or
                    // whitespace path never reaches the file system.
                    string featureTemplateFile = options.FeatureTemplateFile;
                    if (string.IsNullOrWhiteSpace(featureTemplateFile) ||
                        !File.Exists(featureTemplateFile))
                    {
                        Log.Error(
                            $"No feature template file found in the alignment task template " +
                            $"'{Helper.TemplateName}'({Helper.TemplateTaskDefinition}) [FeatureTemplate:{featureTemplateFile}]");
                        UserLogError(14101,
                            string.Format(Resources.UserLogErrorInvalidAlignmentTaskTemplate, Helper.TemplateName),
                            Resources.UserLogDetailsFeatureTemplateFileMissing + $" ({featureTemplateFile})");
                        return false;
                    }
                    break;

                case AlignmentToolModes.NewFromSelectedFeatureType:
                    // A null list and an empty array both count as zero. For example, null gives 0
                    // and fails, [] fails, and [12] passes.
                    if ((options.PossibleFeatureTypeIds?.Length ?? 0) == 0)
                    {
                        Log.Error(string.Format(
                            "No possible feature types listed in the alignment task template '{0}'({1})",
                            Helper.TemplateName, Helper.TemplateTaskDefinition));
                        UserLogError(14101,
                            string.Format(Resources.UserLogErrorInvalidAlignmentTaskTemplate, Helper.TemplateName),
                            Resources.UserLogDetailsNoPossibleFeatureTypes);
                        return false;
                    }

                    break;

                case AlignmentToolModes.NewConnectToExistingFeature:
                case AlignmentToolModes.Edit:
                case AlignmentToolModes.Upgrade:
                    break;

                default:
                    // options.ToolMode in this message is the value held before InitializeOptions
                    // assigns the mode it is validating.
                    Log.Error($"Invalid alignment template '{Helper.TemplateName}'({Helper.TemplateTaskDefinition}) " +
                              $"[CreationMode:{options.CreationMode}, ToolMode:{options.ToolMode}]");
                    UserLogError(14101,
                        string.Format(Resources.UserLogErrorInvalidAlignmentTaskTemplate, Helper.TemplateName));
                    return false;
            }

            Log.Debug($"Alignment template '{Helper.TemplateName}'({Helper.TemplateTaskDefinition}) validated ok. " +
                      $"[CreationMode:{options.CreationMode}, ToolMode:{options.ToolMode}]");
            return true;
        }

        #endregion Options

        #region Serialization

        /// <summary>
        /// Store options
        /// </summary>
        /// <param name="serializer">Serializer</param>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // The base options are stored first, then the alignment-specific values are written
            // onto the same serializer.
            AlignmentTaskSerializer alignmentTaskSerializer = (AlignmentTaskSerializer)serializer;
            base.StoreOptions(serializer);
            var options = Options;
            alignmentTaskSerializer.OutputFeatureTypeId = options.OutFeatureTypeID;
            // PossibleFeatureTypeIds must be non-null here, because the LINQ ToList call throws on
            // a null source.
            alignmentTaskSerializer.PossibleFeatureTypeIds = options.PossibleFeatureTypeIds.ToList();
            alignmentTaskSerializer.CreationMode = options.CreationMode;
            // The output type is added to a static recently-used list kept on AlignmentOptions,
            // whatever the tool mode.
            AlignmentOptions.AddRecentlyUsedFeatureTypeId(options.OutFeatureTypeID);
            //store conversion-file parameters
            m_ConversionFileHandler.StoreOptions(alignmentTaskSerializer);
            alignmentTaskSerializer.Phase = Options.Phase;
        }

        #endregion Serialization

        #region Working Methods

        /// <summary>
        /// Answers if tool can confirm
        /// </summary>
        protected override bool CanConfirm()
        {
            // A base veto wins. After that each mode has its own rule. Template and Edit are
            // always allowed, and selected-type needs a chosen type. Connect needs exactly one
            // selected object, and Upgrade needs instructions plus either a template creation mode
            // or a chosen type. Invalid and any other mode fall through to false.
            if (!base.CanConfirm()) return false;

            var options = Options;
            switch (options.ToolMode)
            {
                case AlignmentToolModes.NewFromFeatureTemplate:
                    return true;

                case AlignmentToolModes.NewFromSelectedFeatureType:
                    return (options.OutFeatureTypeID != 0);

                case AlignmentToolModes.NewConnectToExistingFeature:
                    return (m_LineFeatureSelectionTool.Options.SelectedObjects.Count == 1);

                case AlignmentToolModes.Edit:
                    return true;

                case AlignmentToolModes.Upgrade:
                    return ((options.UpgradeInstructions != null) &&
                            ((options.UpgradeInstructions.CreationMode == AlignmentTaskSerializer.CreationModes.FromFeatureTemplate) ||
                             (options.OutFeatureTypeID != 0)));
            }

            return false;
        }

        /// <summary>
        /// Confirm handling
        /// </summary>
        /// <param name="doConfirm"></param>
        protected override void Confirm(ref bool doConfirm)
        {
            #region Get task from model and serializer
            // The task serializer is re-read from the current task definition, when there is one,
            // before validation and the base confirm run.
            if (Helper.CurrentTaskDefinition != null) Helper.TaskSerializer.InitializeNormal(Helper.CurrentTaskDefinition);
            #endregion
            // A failed Validate cancels the confirm before anything in the model changes.
            if (!Validate())
            {
                doConfirm = false;
                return;
            }
            // Edit path. An upgrade runs first and cancels the confirm on failure, so base.Confirm
            // never runs for a failed upgrade. After a successful confirm the phase is put on
            // every feature in the last execution's result query, which UpgradeTask has already
            // replaced.
            if (Mode == ToolMode.Edit)
            {
                if (Options.ToolMode == AlignmentToolModes.Upgrade)
                {
                    if (!UpgradeTask())
                    {
                        doConfirm = false;
                        return;
                    }
                }
                base.Confirm(ref doConfirm);
                ConnectPhaseToTaskResult();
                return;
            }

            // Create path. The collected features and net elements become the execution's result
            // queries once base.Confirm has run.
            ResultObjects resultObjects = new ResultObjects();

            // The template and selected-type modes set the phase inside CreateNewFeature. The
            // Connect branch sets it here, after attaching.
            if (IsInNewFeatureToolMode())
            {
                if (!CreateNewFeature(resultObjects))
                {
                    doConfirm = false;
                    return;
                }
            }
            else
            {
                if (!AttachExistingFeature(resultObjects))
                {
                    doConfirm = false;
                    return;
                }
                ConnectPhaseToFeatureresult(resultObjects);
            }

            // base.Confirm runs only after the features exist. LastExecution is read afterwards,
            // and a result query is assigned only for a non-empty list, so an empty list leaves
            // the query there untouched.
            base.Confirm(ref doConfirm);

            //register result objects to the ResultQuery
            QuadriTaskExecution execution = Helper.CurrentTaskDefinition.LastExecution;
            if (resultObjects.FeatureResult.Count > 0)
                execution.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(resultObjects.FeatureResult);
            if (resultObjects.NetElementResult.Count > 0)
                execution.NetElementResultQuery = QuadriNetElementQuery.CreateInstanceQuery(resultObjects.NetElementResult);
        }

        /// <summary>
        /// Set phase on all features in task output
        /// </summary>
        private void ConnectPhaseToTaskResult()
        {
            // Nothing happens when no model is open or the task has never run.
            if (Helper.GetCurrentModel() == null) return;

            QuadriTaskExecution execution = Helper.CurrentTaskDefinition.LastExecution;
            if (execution == null) return;

            //Get features from model to be connected to phase
            var features = Helper.EnsureCurrentModel().Project.GetFeatures(execution.ResultQuery, false);

            // The overload below does the work on the features the result query returns.
            ConnectPhaseToTaskResult(features);
        }

        private void ConnectPhaseToTaskResult(QuadriFeatureSet resultFeature)
        {
            // A null or empty set returns before BeginUpdate, so no empty update bracket is
            // opened.
            if (resultFeature == null || resultFeature.Count == 0) return;
            Helper.GetCurrentModel().BeginUpdate();
            try
            {
                SetPhaseToFeaturesWrapper.SetPhase(resultFeature, Options.Phase);
            }
            finally
            {
                Helper.GetCurrentModel().EndUpdate();
            }
        }

        /// <summary>
        /// Set phase on result features
        /// </summary>
        private void ConnectPhaseToFeatureresult(ResultObjects resultObjects)
        {
            // LineFeature is normally also in FeatureResult, so it can be given the same phase
            // twice. Null entries in the list are skipped.
            if (Helper.GetCurrentModel() == null) return;

            Helper.GetCurrentModel().BeginUpdate();
            try
            {
                if (resultObjects.LineFeature != null)
                    SetPhaseToFeaturesWrapper.SetPhase(resultObjects.LineFeature, Options.Phase);

                foreach (QuadriFeatureItem feature in resultObjects.FeatureResult)
                {
                    if (feature == null) continue;
                    SetPhaseToFeaturesWrapper.SetPhase(feature, Options.Phase);
                }
            }
            finally
            {
                Helper.GetCurrentModel().EndUpdate();
            }
        }

        private bool AttachExistingFeature(ResultObjects resultObjects)
        {
            // Succeeds only with exactly one selection. The cast relies on the selection condition
            // letting only feature items through. With no selection or several, this returns false
            // and Confirm cancels.
            if (m_LineFeatureSelectionTool.Options.SelectedObjects.Count == 1) // attach an already existing feature to a task
            {
                QuadriFeatureItem feature = (QuadriFeatureItem)m_LineFeatureSelectionTool.Options.SelectedObjects.FirstObjectItem;
                resultObjects.LineFeature = feature;
                resultObjects.FeatureResult.Add(feature);
                return true;
            }
            return false;
        }

        private bool CreateNewFeature(ResultObjects resultObjects)
        {
            // Change recording is outermost, then automatic validation is switched off, then the
            // model update. The finally blocks undo these in reverse order, so the validation flag
            // is restored even when creation throws.
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));

            QuadriModel model = Helper.EnsureCurrentModel();
            var options = Options;
            bool result = false;
            model.BeginRecordChanges();
            try
            {
                // stop automatic validation
                bool auto = model.Project.AutomaticValidation;
                model.Project.AutomaticValidation = false;
                model.BeginUpdate();
                try
                {
                    // This is only reached from Confirm in the two New modes, so anything other
                    // than template mode here means NewFromSelectedFeatureType.
                    result = (options.ToolMode == AlignmentToolModes.NewFromFeatureTemplate) ?
                                        CreateResultFromTemplate(resultObjects, model, options) :
                                        CreateFromSelectedFeatureType(resultObjects, model, options.OutFeatureTypeID);

                    // Both creators set LineFeature whenever they return true, so Name and Phase
                    // can be written without a null check.
                    if (result)
                    {
                        resultObjects.LineFeature.Name = Helper.TaskName;
                        resultObjects.LineFeature.Phase = options.Phase;

                        if (m_LineFeatureSelectionTool.Options.SelectedObjects.Count == 1) // a feature is selected to copy geometry from
                        {
                            QuadriFeatureItem feature = (QuadriFeatureItem)m_LineFeatureSelectionTool.Options.SelectedObjects.FirstObjectItem;
                            // The copy result replaces the creation result, so a failed curve or
                            // network copy makes the whole creation report failure.
                            result = CopyCurveAndNetwork(feature, resultObjects);
                        }
                    }
                    // Assign phase for the created object here, inside the scope because items must be refreshed (no assign phase on items not refreshed in id manager)
                    ConnectPhaseToFeatureresult(resultObjects);
                }
                finally
                {
                    model.EndUpdate();
                    model.Project.AutomaticValidation = auto;
                }
            }
            finally
            {
                // The flag passed is true when creation or copying failed, and also when an
                // exception left result false.
                model.EndRecordChanges(!result);

            }
            return result;
        }

        /// <summary>
        /// Only the first spatial attribute of the source decides the branch. A
        /// QuadriDesignCurve3DAttribute source is copied as is, and its network is copied or
        /// created for reference alignments. Any other curve is turned into a design curve, and a
        /// new ref link is created. Both arguments must be non-null, and resultObjects.LineFeature
        /// must already be set.
        /// </summary>
        private bool CopyCurveAndNetwork(QuadriFeatureItem srcFeature, ResultObjects resultObjects)
        {
            if (srcFeature == null) throw new ArgumentNullException(nameof(srcFeature));
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));

            AlignmentOptions options = Options;
            Log.Debug($"CopyCurveAndNetwork from feature '{srcFeature}' (id:{srcFeature.FeatureId})" +
                      $"to '{resultObjects.LineFeature}' (id:{resultObjects.LineFeature.FeatureId})");

            var srcSpatialAttributes = srcFeature.SpatialAttributes;
            var dstSpatialAttributes = resultObjects.LineFeature.SpatialAttributes;

            // A source without geometry is not an error. The new feature simply keeps no curve.
            if (srcSpatialAttributes.Count == 0)
            {// nothing to copy if source has no geometry

                Log.Debug("Source has no geometry");
                return true;
            }

            // Get the spatial attribute from source feature
            var srcSpatialAttribute = srcSpatialAttributes.GetAttributeAt(0);

            // Copy Curve
            if (srcSpatialAttribute is QuadriDesignCurve3DAttribute)
            {
                Log.Debug($"Copy DesignCurveAttribute from '{srcFeature}' to '{resultObjects.LineFeature}'");

                // The whole source set is copied, not just the attribute at index 0 that was
                // inspected.
                dstSpatialAttributes.CreateFromSpatialAttribute(srcSpatialAttributes);

                // No more work for non reference alignment features
                if (!QuadriAlignment.IsReferenceAlignmentFeature(resultObjects.LineFeature))
                {
                    Log.Debug($"CopyCurveAndNetwork: LineFeature '{resultObjects.LineFeature}' [{resultObjects.LineFeature?.FeatureType}]" +
                              $" is no reference alignment feature. No network copied or created.");
                    return true;
                }

                // copy RefLink from source to this alignment
                QuadriRefLink refLink = GetRefLinkFromAlignment(srcFeature);

                // Found ref link: the net element is copied into the project and the new feature
                // is located on the copy. No ref link: a new one is built from the copied curve.
                if (refLink != null) // found the refLink on src feature
                {
                    // Copy the whole net element here
                    QuadriModel model = Helper.EnsureCurrentModel();
                    QuadriNetElementSet emptyNetElS = model.Project.GetEmptyNetElementSet();
                    // CopyFrom returns a general item, and the cast relies on the copy of a ref
                    // link being a ref link.
                    QuadriRefLink refLinkCopy = (QuadriRefLink)emptyNetElS.CopyFrom(refLink);
                    Log.Debug($"RefLink '{refLink}' copied ('{refLinkCopy}')");

                    // Set location to the whole reflink
                    if (!SetLocation(resultObjects.LineFeature, refLinkCopy, 0.0, 1.0))
                    {
                        Log.Error($"CopyCurveAndNetwork: SetLocation failed for feature '{resultObjects.LineFeature}'");
                        return false;
                    }

                    Log.Debug($"New Alignment Feature '{resultObjects.LineFeature}' located on the ref link copy '{refLinkCopy}'");
                    resultObjects.NetElementResult.Add(refLinkCopy);

                    // if we want to copy network features, that are potentially connected to the refLink
                    if (options.NetworkFeaturesToBeCopied.Count > 0)
                    {
                        QuadriFeatureSet emptyFeatureSet = model.Project.GetEmptyFeatureSet();
                        QuadriFeatureSet features = refLink.GetAllFeatures();
                        for (int i = 0; i < features.Count; i++)
                        {
                            QuadriFeatureItem feature = features.GetItem(i);
                            if (options.NetworkFeaturesToBeCopied.Contains(feature.FeatureTypeId))
                            {
                                QuadriFeatureItem newFeature = emptyFeatureSet.CreateFeatureCopy(feature, true);
                                int count = newFeature.ReplaceNetElementInLocationalAttributes(refLink, refLinkCopy);
                                resultObjects.FeatureResult.Add(newFeature);
                                Log.Debug($"Network attached feature {feature} [org-id:{feature.FeatureId}, new-id:{newFeature.FeatureId}]" +
                                          $" copied and attached to new network [{count} locAttrs replaced]");
                            }
                        }
                    }
                }
                else
                {
                    Log.Debug($"No Ref Link found to copy from feature '{srcFeature}' to '{resultObjects.LineFeature}'");
                    // create reflink and task and add a history error on new feature created from the reference line

                    QuadriAlignment refAlignment = QuadriAlignment.CreateNewOrUpdateRefLinkNoTask(resultObjects.LineFeature);
                    if (refAlignment != null)
                    {
                        Log.Debug($"RefLink '{refAlignment.RefLink}' created.");
                        resultObjects.NetElementResult.Add(refAlignment.RefLink);
                    }
                }
                return true;
            }

            // Copy Locations For none Design curves
            Log.Debug($"Create DesignCurve on '{resultObjects.LineFeature}' from curve on '{srcFeature}'");
            QuadriFeatureTypeItem featureType = resultObjects.LineFeature.FeatureType;
            QuadriSpatialAttributeTypeSet spArTypes = featureType.SpatialAttributeTypes;
            // The design curve is built against the destination feature type's spatial attribute
            // types. Failure stops the copy with false.
            if (!dstSpatialAttributes.CreateDesignCurveFromCurve(srcSpatialAttributes, spArTypes))
            {
                Log.Error("CopyCurveAndNetwork: CreateDesignCurveFromCurve failed. " +
                          $"[src:'{srcFeature}', dst:'{resultObjects.LineFeature}']");
                return false;
            }
            // Add RefLink
            QuadriAlignment refLinkAlignment = QuadriAlignment.CreateNewOrUpdateRefLinkNoTask(resultObjects.LineFeature);
            if (refLinkAlignment != null)
            {
                Log.Debug($"RefLink '{refLinkAlignment.RefLink}' created.");
                resultObjects.NetElementResult.Add(refLinkAlignment.RefLink);
            }
            return true;
        }

        /// <summary>
        /// A zero type id throws. Validate and CanConfirm reject zero before Confirm reaches this
        /// in the normal flow. The new feature is added to the results and also becomes
        /// LineFeature.
        /// </summary>
        private static bool CreateFromSelectedFeatureType(ResultObjects resultObjects, QuadriModel model, int featureTypeId)
        {
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (featureTypeId == 0) throw new ArgumentException($"No Feature Type set for the Line Feature in AlignmentTool", nameof(featureTypeId));

            // Create a new alignment feature.
            QuadriFeatureSet featureSet = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem feature = featureSet.CreateNewFeature(featureTypeId, false); // For alignments, don't call CreateOperationalPoints
            // An existing version start date is kept. Only a missing one is set to today.
            if (!feature.VersionStartDate.HasValue)
                feature.VersionStartDate = DateTime.Today;

            resultObjects.FeatureResult.Add(feature);
            resultObjects.LineFeature = feature;

            return true;
        }

        /// <summary>
        /// Imports the QuadriXML template into the project, inside its own update bracket nested in
        /// the caller's. The first imported feature whose type equals OutFeatureTypeID becomes
        /// LineFeature. For example, imports of types [4, 9, 9] with output type 9 pick the first
        /// type-9 feature, and all three go into FeatureResult.
        /// </summary>
        private static bool CreateResultFromTemplate(ResultObjects resultObjects, QuadriModel model, AlignmentOptions options)
        {
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));

            string featureTemplateFile = options.FeatureTemplateFile;
            int mainFtId = options.OutFeatureTypeID;
            Log.Debug($"CreateResultFromTemplate [FeatureTemplateFile:{featureTemplateFile}]");
            // The file is checked again here because the upgrade path also calls this method, and
            // ValidateOptions only checked the file for the original template.
            if (string.IsNullOrWhiteSpace(featureTemplateFile) || !File.Exists(featureTemplateFile))
            {
                Log.Error($"No feature template file found (fileName:'{featureTemplateFile}']");
                return false;
            }

            model.BeginUpdate();
            try
            {
                Dictionary<int, int> netElIdMap = null;
                Dictionary<int, int> featureIdMap = null;
                Log.Debug($"Create object(s) from QuadriXML [{featureTemplateFile}]");
                // netElIdMap goes in by ref as null and featureIdMap comes back through out. Their
                // values are used below as ids in this model.
                bool success = XmlImporter.ImportProject(
                    model.Project.ProjectPtr, featureTemplateFile,
                    ref netElIdMap, out featureIdMap);

                if (success)
                {
                    // An import that succeeds but creates no feature still counts as a failure.
                    if (featureIdMap.Count == 0)
                    {
                        Log.Error($"No features created when importing the QuadriXML '{featureTemplateFile}'");
                        return false;
                    }

                    Log.Debug($"QuadriXML successfully imported ({featureIdMap.Count} features, {netElIdMap.Count} net elements)");

                    // add features and netElements to the result objects
                    foreach (int featureId in featureIdMap.Values)
                    {
                        QuadriFeatureItem feature = model.Project.GetFeatureItemFromId(featureId);

                        // The same rule as CreateFromSelectedFeatureType: a missing version start
                        // date becomes today.
                        if (!feature.VersionStartDate.HasValue)
                            feature.VersionStartDate = DateTime.Today;
                        resultObjects.FeatureResult.Add(feature);
                    }

                    QuadriFeatureItem lineFeature = resultObjects.FeatureResult.FirstOrDefault(f => f.FeatureTypeId == mainFtId);
                    // When no imported feature has the output type, this fails even though the
                    // import itself succeeded. The imported features stay in the model for the
                    // caller's change recording to handle.
                    if (lineFeature == null)
                    {
                        Log.Error($"No feature of type {mainFtId} was created from the QuadriXML '{featureTemplateFile}'");
                        return false;
                    }

                    resultObjects.LineFeature = lineFeature;

                    if (netElIdMap.Count > 0)
                    {
                        // Only the net elements this import created are queried, by their mapped
                        // ids, and added to the results.
                        QuadriNetElementQuery query =
                            QuadriNetElementQuery.CreateInstanceQuery(model.ModelId, netElIdMap.Values);
                        QuadriNetElementSet netElSet = model.Project.GetNetElements(query, false);
                        for (int i = 0; i < netElSet.Count; i++)
                        {
                            QuadriNetElementItem netElement = (QuadriNetElementItem)netElSet.GetItem(i);
                            resultObjects.NetElementResult.Add(netElement);
                        }
                    }
                }
                else
                {
                    // A failed import without an exception only gives a warning, and success
                    // (false) is returned below.
                    Log.Warn($"QuadriXML import failed [{featureTemplateFile}]");
                }

                return success;

            }
            catch (XmlImportException ex)
            {
                // Only XmlImportException is caught here and turned into user log code 14104 and
                // false. Other exceptions go to the caller, and EndUpdate still runs.
                Log.Error(
                    string.Concat("Exception occured when creating feature from QuadriXml in Alignment Template [Filename: ", featureTemplateFile, "]"), ex);
                UserLogFatal(14104, Resources.AlignmentTool_CreationOfFeatureFromTemplateFailed, null, ex);
                return false;
            }
            finally
            {
                model.EndUpdate();
            }
        }

        #endregion Working Methods

        /// <summary>
        /// This method shall be overridden by tools which has subTools
        /// </summary>
        /// <param name="subTools"> the tools</param>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // The base sub tools are set up first, then the line selection tool is added so it is
            // active alongside the tool.
            base.SetupSubTools(subTools);
            subTools.Add(m_LineFeatureSelectionTool);
        }
        private bool Validate()
        {
            // Checks run just before Confirm changes anything. Both New modes need a non-zero
            // output type that exists in the project's feature types. Connect needs a selected
            // feature item that is not in the ReservedByCurrentSession state. After that, the
            // upgrade check applies to any mode that has UpgradeInstructions.
            AlignmentToolModes currentToolMode = Options.ToolMode;

            if ((currentToolMode == AlignmentToolModes.NewFromFeatureTemplate ||
                 currentToolMode == AlignmentToolModes.NewFromSelectedFeatureType))
            {
                // verifera att man har en valid featuretype
                if (Options.OutFeatureTypeID == 0 ||
                    !Helper.EnsureCurrentModel().Project.FeatureTypes.ContainsKey(Options.OutFeatureTypeID))
                {
                    UserLogFatal(14103, Resources.UserLogErrorNoValidAlignmentFeatureTypeSelected);
                    return false;
                }
            }
            else if (currentToolMode == AlignmentToolModes.NewConnectToExistingFeature)
            {
                // The type pattern also covers an empty selection, because a null FirstObjectItem
                // fails the is test.
                if (!(m_LineFeatureSelectionTool.Options.SelectedObjects.FirstObjectItem is QuadriFeatureItem lineFeature))
                {
                    UserLogFatal(14108, Resources.AlignmentTool_Validate_NoLineFeatureSelected);
                    return false;
                }
                // A selected feature whose state is ReservedByCurrentSession is rejected with user
                // log code 14107.
                if (lineFeature.FeatureState == QuadriItemServerState.ReservedByCurrentSession)
                {
                    UserLogFatal(14107, string.Format(Resources.AlignmentTool_Validate_TheSelectedLineFeatureIsNotReserved, lineFeature));
                    return false;
                }
            }
            // With a task and upgrade instructions, the previous result feature is looked up. For
            // an upgrading template whose source file path does not contain "OtherLine.Template",
            // that feature must validate as OK, or confirm is refused without a user log entry.
            // The ResultObjects here is only a scratch list for the lookup.
            if (Options != null && Helper != null)
            {
                QuadriTaskDefinition taskDefinition = Helper.CurrentTaskDefinition;
                AlignmentOptions.UpgradeInfo upgradeInstructions = Options.UpgradeInstructions;
                if (taskDefinition != null && upgradeInstructions != null)
                {
                    //Find result feature
                    ResultObjects resultObjects = new ResultObjects();
                    var resultFeature = FindAlignmentFeatureFromPreviousVersion(taskDefinition, upgradeInstructions.OriginalOutFeatureTypeId, resultObjects);
                    if (Options.UpgradingTemplate != null)
                    {
                        var notTrack = Options.UpgradingTemplate.SourceFile.Contains("OtherLine.Template");
                        var isTrack = !notTrack;
                        if (isTrack && resultFeature != null)
                        {
                            var featureVal = resultFeature.ValidateFeature();
                            if (featureVal != QuadriSeverity.OK)
                                return false;
                        }
                    }
                    
                }
            }

            return true;
        }

        /// <summary>
        /// When the output featureTypeId has changed, we want to modify the list of possible featureTypeIds with that new featureTypeId.
        /// </summary>
        private void UpdatePossibleFeatureTypes()
        {
            // Makes sure the output type is always one of the possible types. Union also removes
            // duplicates already in the list, so [3,3] with output 5 becomes [3,5].
            if (Options.PossibleFeatureTypeIds == null) // if not set, save the state, now we know where we got the default value
                Options.PossibleFeatureTypeIds = new int[] { Options.OutFeatureTypeID };
            else
            {
                if (Options.PossibleFeatureTypeIds.All(id => id != Options.OutFeatureTypeID))
                    Options.PossibleFeatureTypeIds = Options.PossibleFeatureTypeIds.Union(
                        new[] { Options.OutFeatureTypeID }).ToArray();
            }
        }

        #endregion Methods

        #region Workaround methods

        /// <summary>
        /// Shared by every instance of the tool. It is the condition the line selection tool
        /// filters selectable features with.
        /// </summary>
        private static readonly QuadriFeatureHasSpatialTypeCondition m_AlignmentGeometryConditionSelect =
            new QuadriFeatureHasSpatialTypeCondition(3084);

        /// <summary>Set a location to the feature item, using the reflink.</summary>
        /// <param name="featureItem">The feature</param>
        /// <param name="refLink">The reference line (network element)</param>
        /// <param name="start">The start offset, in the range [0..1]</param>
        /// <param name="end">The end offset, in the range [0..1]</param>
        /// <returns></returns>
        private bool SetLocation(QuadriFeatureItem featureItem, QuadriRefLink refLink, double start, double end)
        {
            // Null arguments and offsets outside the closed range 0 to 1 throw. A false return
            // means only that no line extent attribute could be made for the feature. The
            // direction is always set to Positive.
            if (featureItem == null)
            {
                throw new ArgumentNullException(nameof(featureItem));
            }
            if (refLink == null)
            {
                throw new ArgumentNullException(nameof(refLink));
            }
            if (start < 0.0 || start > 1.0)
            {
                throw new ArgumentOutOfRangeException(nameof(start), start, @"Must be in the range [0..1]");
            }
            if (end < 0.0 || end > 1.0)
            {
                throw new ArgumentOutOfRangeException(nameof(end), end, @"Must be in the range [0..1]");
            }

            QuadriLocationalAttributeSet locAttributes = featureItem.LocationalAttributes;
            QuadriLocationalAttributeTypeSet locAttrTypes = featureItem.FeatureType.LocationalAttributeTypes;

            QuadriLineExtentAttribute locAttrExtent = CreateLineExtent(locAttributes, locAttrTypes);
            if (locAttrExtent == null) return false;

            locAttrExtent.RefLink = refLink;
            locAttrExtent.Start = start;
            locAttrExtent.End = end;
            locAttrExtent.Direction = QuadriDirection.Positive;

            return true;
        }

        /// <summary>Create a new line extent attribute</summary>
        /// <remarks>The attribute may be nested in lists</remarks>
        /// <param name="locAttributes"></param>
        /// <param name="locAttrTypes"></param>
        /// <returns></returns>
        private static QuadriLineExtentAttribute CreateLineExtent(QuadriLocationalAttributeSet locAttributes, QuadriLocationalAttributeTypeSet locAttrTypes)
        {
            // Locational attribute types are walked in order, and the first Line or List type
            // decides the outcome. Other extent types are skipped. A Line type already present
            // returns null, so an existing extent is never overwritten. A List type whose first
            // sub type is Line reuses the list or creates it, then adds a new line extent to it.
            // For example, types [Point, List(Line)] skip Point and append to the list.
            for (int i = 0; i < locAttrTypes.Count; i++)
            {
                QuadriLocationalAttributeType locAttrType = locAttrTypes[i];
                switch (locAttrType.ExtentType)
                {
                    case QuadriExtentType.Line:
                        {
                            if (locAttributes.ContainsLocationalAttribute(locAttrType.Id))
                                return null;

                            return locAttributes.CreateNewLocationalAttribute(locAttrType.Id) as QuadriLineExtentAttribute;
                        }
                    case QuadriExtentType.List:
                        {
                            QuadriLocationalAttributeTypeSet subLocAttrTypes = locAttrType.SubLocationalAttributeTypes;
                            // A list type with no sub types, or whose first sub type is not Line,
                            // ends the search with null. Later types are not tried.
                            if (subLocAttrTypes.Count == 0 || !(QuadriExtentType.Line == subLocAttrTypes[0].ExtentType))
                                return null;

                            QuadriListExtentAttribute listExtAttr = locAttributes.ContainsLocationalAttribute(locAttrType.Id)
                                ? locAttributes.GetLocationalAttribute(locAttrType.Id) as QuadriListExtentAttribute
                                : locAttributes.CreateNewLocationalAttribute(locAttrType.Id) as QuadriListExtentAttribute;

                            var list = listExtAttr?.List.CreateNewLocationalAttribute() as QuadriLineExtentAttribute;
                            return list;
                        }
                }
            }
            return null;
        }

        /// <summary>Gets the ref link from an (existing) alignment</summary>
        /// <param name="alignment">The feature</param>
        /// <returns>The ref link, or null.</returns>
        private static QuadriRefLink GetRefLinkFromAlignment(QuadriFeatureItem alignment)
        {
            // Search loc attrs
            var locAttributes = alignment.LocationalAttributes;
            // Only list extent attributes are searched, and only the first entry of each list.
            // Plain line extents give null from the as-cast and are passed over. The first
            // non-null ref link found wins.
            if (locAttributes.Count == 0)
                return null;
            for (int i = 0; i < locAttributes.Count; i++)
            {
                QuadriListExtentAttribute locAttr = locAttributes.GetLocationalAttributeAt(i) as QuadriListExtentAttribute;
                var locAttrList = locAttr?.List;
                if (!(locAttrList?.Count > 0)) continue;
                QuadriLineExtentAttribute line = locAttrList.GetLocationalAttributeAt(0) as QuadriLineExtentAttribute;
                var refLink = line?.RefLink;
                if (refLink != null)
                    return refLink;
            }
            return null;
        }

        private static void UserLogFatal(int errorCode, string message, string detailedText = null, Exception exception = null)
        {
            // The exception, when given, is passed with the item so the user log can show it.
            // Codes are whatever the caller passes.
            UserLog.Fatal(CreateUserLogItem(errorCode, message, detailedText), exception);
        }
        private static void UserLogError(int errorCode, string message, string detailedText = null)
        {
            UserLog.Error(CreateUserLogItem(errorCode, message, detailedText));
        }
        private static void UserLogWarn(int errorCode, string message, string detailedText = null)
        {
            UserLog.Warn(CreateUserLogItem(errorCode, message, detailedText));
        }
        private static void UserLogInfo(int errorCode, string message, string detailedText = null)
        {
            UserLog.Info(CreateUserLogItem(errorCode, message, detailedText));
        }
        private static IUserLogItem CreateUserLogItem(int errorCode, string message, string detailedText = null)
        {
            UserLogItem item = new UserLogItem(errorCode, message);
            // Detailed text is attached only when it has visible characters, so null, empty or
            // whitespace-only details leave the item without one.
            if (!string.IsNullOrWhiteSpace(detailedText))
                item.DetailedText = detailedText;
            return item;
        }

        private bool IsInNewFeatureToolMode()
        {
            AlignmentOptions options = Options;
            // NewConnectToExistingFeature is not counted, so Confirm's attach branch handles
            // Connect mode.
            return (options.ToolMode == AlignmentToolModes.NewFromFeatureTemplate ||
                    options.ToolMode == AlignmentToolModes.NewFromSelectedFeatureType);
        }

        private bool MustUpgradeTask()
        {
            QuadriTaskDefinition taskDefinition = Helper.CurrentTaskDefinition;
            // No current task definition means no upgrade.
            if (taskDefinition == null) return false;//either test cases, or something gone really wrong

            // A read-only task, or one with a predecessor that still needs upgrading, is never
            // upgraded here. Only the state UpgradeAvailableAndStateOk returns true.
            if (taskDefinition.ReadOnly || taskDefinition.AnyPredecessorRequiresUpgrade()) return false;
            TaskVersionState vState = taskDefinition.GetTaskVersionState();
            return TaskVersionState.UpgradeAvailableAndStateOk == vState;
        }

        /// <summary>
        /// Run some initial gymnastics to resolve which output featureTypeId was used versus which was intended.
        /// This is necessary to be sure that the migration of the new template happens using the correct target feature type.
        /// </summary>
        /// <param name="options">current tool options</param>
        private void InitialUpgrade(AlignmentOptions options)
        {
            // The utility works directly on the live options, so a successful ApplyFromTemplate
            // changes OutFeatureTypeID, FeatureTemplateFile and PossibleFeatureTypeIds. Templates
            // from every category are offered, filtered by IsTemplateValidForUpgrade and paired
            // with their category for the dialog.
            AlignmentUpgradeFromTemplateUtility upgradeUtility = new AlignmentUpgradeFromTemplateUtility(options, new AlignmentTaskSerializer(), Helper.EnsureCurrentModel());
            var templates = from cat in upgradeUtility.TemplateManager.TemplateCategories
                            from t in cat.Templates.Where(IsTemplateValidForUpgrade)
                            select Tuple.Create(t, cat);

            // The output type is captured before the template overwrites it. The upgrade then
            // finds the old result feature by the type it was created with.
            int currentOutFeatureTypeId = options.OutFeatureTypeID;
            // ApplyFromTemplate runs only when the dialog returned true. A cancelled dialog and a
            // failed apply both end in the else branch.
            if (SelectTemplateDialog.SelectTemplate(Resources.AlignmentToolUpgradeCaption, Resources.AlignmentToolUpgradeDoneOnConfirm, templates, out Template selectedTemplate) && upgradeUtility.ApplyFromTemplate(selectedTemplate))
            {
                options.UpgradeInstructions = new AlignmentOptions.UpgradeInfo(upgradeUtility.CreationMode, currentOutFeatureTypeId);
                options.UpgradingTemplate = selectedTemplate;
            }
            else
            {
                // The mode becomes Invalid and UpgradeInstructions stays unset, so CanConfirm
                // refuses and Enter makes the tool read only in edit mode.
                options.ToolMode = AlignmentToolModes.Invalid;
                Log.Warn($"User cancelled the 'select template for alignment task upgrade dialog'. Task {Helper.CurrentTaskDefinition} can not be upgraded.");
                UserLogWarn(14102, string.Format(Resources.AlignmentToolUpgradeTemplateSelectionCancelled, Helper.CurrentTaskDefinition));
            }
        }

        private static bool IsTemplateValidForUpgrade(Template template)
        {
            // A template without task info, or whose task file has no task definition at the root,
            // is not offered. Only FromSelectedFeatureType, or FromFeatureTemplate with an
            // existing QuadriXML file, qualifies, so ConnectToExistingFeature and None templates
            // are left out.
            TaskInfoContainer container = (template?.DataContainers?.OfType<TaskInfoContainer>())?.FirstOrDefault();
            TaskTemplateInfo ti = container?.Data as TaskTemplateInfo;
            if (ti == null) return false;

            // The task tree is opened read only and disposed by using, even when a check returns
            // early.
            using (QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(ti.FileName, FileAccess.Read))
            {
                QuadriTaskDefinition taskDef = (tree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>()).FirstOrDefault();
                if (taskDef == null) return false;

                AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
                serializer.InitializeWithTemplate(taskDef, ti.FileInfo.DirectoryName);
                var mode = serializer.CreationMode;
                return (mode == AlignmentTaskSerializer.CreationModes.FromFeatureTemplate && File.Exists(serializer.QuadriXmlTemplateFile)) ||
                       (mode == AlignmentTaskSerializer.CreationModes.FromSelectedFeatureType);
            }
        }

        private bool UpgradeTask(AlignmentOptions.UpgradeInfo upgradeInfo)
        {
            // The old result feature is found before anything new is created. FeatureResult then
            // already holds every old result, so the other old features stay in the new result
            // query.
            var currentTaskDef = Helper.CurrentTaskDefinition;
            //Find result feature
            ResultObjects resultObjects = new ResultObjects();
            var resultFeature = FindAlignmentFeatureFromPreviousVersion(currentTaskDef, upgradeInfo.OriginalOutFeatureTypeId, resultObjects);

            AlignmentOptions options = Options;
            var model = Helper.EnsureCurrentModel();
            bool result = false;
            model.BeginRecordChanges();
            try
            {
                model.BeginUpdate();
                try
                {
                    // The template's creation mode decides how the new line feature is made.
                    // OutFeatureTypeID already holds the template's type, set by ApplyFromTemplate
                    // in InitialUpgrade.
                    result = (upgradeInfo.CreationMode == AlignmentTaskSerializer.CreationModes.FromFeatureTemplate) ?
                        CreateResultFromTemplate(resultObjects, model, options) :
                        CreateFromSelectedFeatureType(resultObjects, model, options.OutFeatureTypeID);

                    // The early return still runs both finally blocks, so the update ends and the
                    // change recording is closed with the failure flag set.
                    if (!result)
                        return false;

                    resultObjects.LineFeature.Name = currentTaskDef.Name;
                    resultObjects.LineFeature.Phase = options.Phase;

                    if (resultFeature != null)
                    {
                        // The old feature's curve and network are moved onto the new feature. The
                        // old feature is then taken out of the results and deleted, whatever the
                        // copy returned.
                        result = CopyCurveAndNetwork(resultFeature, resultObjects);
                        // Clean up
                        resultObjects.FeatureResult.Remove(resultFeature);
                        resultFeature.Delete();
                    }
                    // create results
                    QuadriTaskExecution execution = currentTaskDef.LastExecution;
                    execution.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(resultObjects.FeatureResult);
                    // Unlike Confirm, this sets the net element query to null when there are no
                    // net elements, so an older query does not survive the upgrade.
                    execution.NetElementResultQuery = resultObjects.NetElementResult.Count > 0 ? QuadriNetElementQuery.CreateInstanceQuery(resultObjects.NetElementResult) : null;
                }
                finally
                {
                    model.EndUpdate();
                }
            }
            finally
            {
                model.EndRecordChanges(!result);
            }
            return result;
        }

        private bool UpgradeTask()
        {
            // UpgradeInstructions must have been set by InitialUpgrade. Without them this throws
            // instead of running.
            var options = Options;
            var upgradeInfo = options.UpgradeInstructions;
            if (upgradeInfo == null)
                throw new InvalidOperationException("No Upgrade Instructions available. This is a requirement for running the alignment task upgrade,");

            if (!UpgradeTask(upgradeInfo))
            {
                ShowUpgradeFailedMsg(Helper.CurrentTaskDefinition);
                return false;
            }

            // After success the options take the template's creation mode, so StoreOptions writes
            // the new mode into the task.
            options.CreationMode = upgradeInfo.CreationMode;
            ShowUpgradeSuccessful(Helper.CurrentTaskDefinition);
            return true;
        }

        private static void ShowUpgradeSuccessful(QuadriTaskDefinition definition)
        {
            // TaskUpgradeHelper supplies the task name and the from and current versions for the
            // log line. The user log uses code 14106.
            TaskUpgradeHelper upgradeHelper = new TaskUpgradeHelper(definition);
            Log.Info("Upgrade task " + upgradeHelper.TaskName + " from " + upgradeHelper.FromVersion + " to " + upgradeHelper.CurrentVersion + " successfull.");
            UserLogInfo(14106, string.Format(Resources.AlignmentToolUpgradeTaskSuccessfull, definition));
        }

        private static void ShowUpgradeFailedMsg(QuadriTaskDefinition definition)
        {
            // Same as the success message but logged as failure, with user log code 14105.
            TaskUpgradeHelper upgradeHelper = new TaskUpgradeHelper(definition);
            Log.Info("Upgrade task " + upgradeHelper.TaskName + " from " + upgradeHelper.FromVersion + " to " + upgradeHelper.CurrentVersion + " failed.");
            UserLogError(14105, string.Format(Resources.AlignmentToolUpgradeTaskFail, definition));
        }

        /// <summary>
        /// Find the main alignment feature among the resultFeatures.
        /// If the task has only one result feature, that feature is used.
        /// Otherwise the first result feature of the queried type is used.
        /// </summary>
        /// <param name="taskDefinition"></param>
        /// <param name="featureTypeId"></param>
        /// <param name="resultObjects"></param>
        /// <returns></returns>
        private QuadriFeatureItem FindAlignmentFeatureFromPreviousVersion(QuadriTaskDefinition taskDefinition, int featureTypeId, ResultObjects resultObjects)
        {
            // Assume feature type exists. If not, don't sent to tool.
            var qSet = Helper.EnsureCurrentModel().RunQuery(taskDefinition.LastExecution.ResultQuery) as QuadriFeatureSet;
            if (qSet == null || qSet.Count == 0)
            {
                Log.Error($"FindAlignmentFeatureFromPreviousVersion: No result features found on task '{taskDefinition}'");
                return null;
            }//task result should contain features even if we fail to locate what we look for

            // A single result is returned whatever its type, because it must be the alignment.
            if (1 == qSet.Count)
            {
                var item = qSet.GetItem(0);
                resultObjects?.FeatureResult.Add(item);
                Log.Debug($"FindAlignmentFeatureFromPreviousVersion: Task '{taskDefinition}' has one feature as result. Returning '{item}' as Alignment Feature.");
                return item; //if task has only single item, that item will be the alignment-feature.
            }

            // first pass, try to get a single feature of the type that was expected for the template, the OutputFeatureTypeId
            QuadriFeatureItem lineFeature = null;
            // Every result is added to resultObjects, and the first one of the requested type is
            // kept. For example, results [A:7, B:9, C:9] with type 9 return B, and all three are
            // collected.
            for (int i = 0; i < qSet.Count; ++i)
            {
                QuadriFeatureItem item = qSet.GetItem(i);
                resultObjects?.FeatureResult.Add(item);

                if (item.FeatureTypeId != featureTypeId || null != lineFeature)
                    continue;

                Log.Debug($"FindAlignmentFeatureFromPreviousVersion: Task '{taskDefinition}' has multiple features as result. " +
                                $"Returning feature '{item}' as Alignment Feature.");
                lineFeature = item;
            }

            // With several results and none of the requested type, null is returned, but the
            // collected results stay in resultObjects.
            if (lineFeature == null)
            {
                Log.Debug("FindAlignmentFeatureFromPreviousVersion: None of the " + qSet.Count + $" result features of task " +
                                $"'{taskDefinition}' is of type {featureTypeId}.");
                return null;
            }

            return lineFeature;
        }

        #endregion Workaround methods

        /// <summary>
        /// Upgrade utility that applies an alignment template to the tool options
        /// </summary>
        private class AlignmentUpgradeFromTemplateUtility : ConversionFileUpgradeUtility
        {
            /// <summary>
            /// These fields hold the options as they were before the template was applied, so
            /// RollbackExistingValues can restore them.
            /// </summary>
            private string m_ExistingFeatureTemplateFile;
            private int[] m_ExistingPossibleFeatureTypeIds;
            private int m_ExistingOutFeatureTypeId;

            public AlignmentUpgradeFromTemplateUtility(ToolOptions toolOptions, TaskSerializerBase templateTaskSerializer, QuadriModel model)
                : base(toolOptions, templateTaskSerializer, model)
            {
                // These type checks run after the base constructor, because a base call always
                // runs before the constructor body.
                if (!(toolOptions is AlignmentOptions))
                    throw new ArgumentException("ToolOptions is not of type AlignmentOptions", nameof(toolOptions));
                if (!(templateTaskSerializer is AlignmentTaskSerializer))
                    throw new ArgumentException("Template Task Serializer is not of type AlignmentTaskSerializer", nameof(templateTaskSerializer));
            }

            /// <summary>
            /// Typed views of the base properties. The casts are valid because the constructor
            /// checked both types.
            /// </summary>
            private new AlignmentOptions ToolOptions => (AlignmentOptions)base.ToolOptions;

            private new AlignmentTaskSerializer TemplateTaskSerializer => (AlignmentTaskSerializer)base.TemplateTaskSerializer;

            public AlignmentTaskSerializer.CreationModes CreationMode { get; private set; }

            /// <summary>
            /// Copies the template's QuadriXML file, possible types, output type and creation mode
            /// into the live options in one update bracket. CreationMode is kept here for
            /// InitialUpgrade to build the upgrade instructions from.
            /// </summary>
            protected override void ReadFromTemplate()
            {
                AlignmentOptions options = ToolOptions;
                AlignmentTaskSerializer serializer = TemplateTaskSerializer;
                options.BeginUpdate();
                try
                {
                    base.ReadFromTemplate();
                    options.FeatureTemplateFile = serializer.QuadriXmlTemplateFile;
                    options.PossibleFeatureTypeIds = serializer.PossibleFeatureTypeIds?.ToArray();
                    options.OutFeatureTypeID = serializer.OutputFeatureTypeId;
                    CreationMode = serializer.CreationMode;
                    Log.Debug("Upgrading alignment based on template. [FeatureTemplateFile:'" + options.FeatureTemplateFile + "', " +
                              $"OutFeatureTypeId:{options.OutFeatureTypeID}, CreationMode:{CreationMode}]");
                }
                finally
                {
                    options.EndUpdate();
                }
            }

            /// <summary>
            /// The base values are backed up first, then the three alignment fields the template
            /// read overwrites.
            /// </summary>
            protected override void BackupExistingValues()
            {
                base.BackupExistingValues();
                AlignmentOptions options = ToolOptions;
                m_ExistingFeatureTemplateFile = options.FeatureTemplateFile;
                m_ExistingOutFeatureTypeId = options.OutFeatureTypeID;
                m_ExistingPossibleFeatureTypeIds = options.PossibleFeatureTypeIds;
            }

            /// <summary>
            /// Restores the same three fields that BackupExistingValues saved, inside one update
            /// bracket, after the base rollback.
            /// </summary>
            protected override void RollbackExistingValues()
            {
                AlignmentOptions options = ToolOptions;
                options.BeginUpdate();
                try
                {
                    base.RollbackExistingValues();
                    options.FeatureTemplateFile = m_ExistingFeatureTemplateFile;
                    options.OutFeatureTypeID = m_ExistingOutFeatureTypeId;
                    options.PossibleFeatureTypeIds = m_ExistingPossibleFeatureTypeIds;
                }
                finally
                {
                    options.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Create creator used for its utility functions providing us with help to upgrading templates
        /// </summary>
        private class UpgradeDummyTaskCreator : ITaskCreator
        {
            /// <summary>
            /// All three arguments are required, and null throws ArgumentNullException. The
            /// interface members it does not need are stubbed. Name, folder and description setters
            /// discard their values, the getters return empty strings, and CreatorIsActive is
            /// false.
            /// </summary>
            public UpgradeDummyTaskCreator(AlignmentTaskSerializer templateTaskSerializer, QuadriModel model, AlignmentOptions alignmentOptions)
            {
                if (templateTaskSerializer == null) throw new ArgumentNullException(nameof(templateTaskSerializer));
                if (model == null) throw new ArgumentNullException(nameof(model));
                if (alignmentOptions == null) throw new ArgumentNullException(nameof(alignmentOptions));

                TemplateTaskSerializer = templateTaskSerializer;
                Model = model;
                AlignmentOptions = alignmentOptions;
            }

            public QuadriModel Model { get; }

            public AlignmentTaskSerializer.CreationModes CreationMode { get; private set; }

            private AlignmentTaskSerializer TemplateTaskSerializer { get; }
            private AlignmentOptions AlignmentOptions { get; }

            void ITaskCreator.SuggestTaskName(string taskName) { }

            void ITaskCreator.SuggestParentTaskFolder(string parentTaskFolder) { }

            bool ITaskCreator.CreatorIsActive()
            {
                return false;
            }

            /// <summary>
            /// TemplateTaskDefinition must have been set through the interface property first, or
            /// this throws. The serializer is initialized from the template, its conversion files
            /// and alignment fields are copied into the options, and then it is uninitialized
            /// again.
            /// </summary>
            void ITaskCreator.ApplyTemplate(string templateFolderPath)
            {
                ITaskCreator thisIf = this;
                QuadriTaskDefinition templateTaskDefinition = thisIf.TemplateTaskDefinition;
                
                if (templateTaskDefinition == null)
                    throw new InvalidOperationException("No Template Task set");

                Log.Info("UpgradeDummyTaskCreator.ApplyTemplate: Reading conversion files from template '" +
                         thisIf.TemplateName + "'");

                TemplateTaskSerializer.InitializeWithTemplate(templateTaskDefinition, templateFolderPath);

                AlignmentOptions.ConversionFiles.ConversionFileToGetInput = TemplateTaskSerializer.ConversionFileToGetInput;
                AlignmentOptions.ConversionFiles.ConversionFileToMakeResult = TemplateTaskSerializer.ConversionFileToMakeResult;
                AlignmentOptions.FeatureTemplateFile = TemplateTaskSerializer.QuadriXmlTemplateFile;
                AlignmentOptions.PossibleFeatureTypeIds = TemplateTaskSerializer.PossibleFeatureTypeIds?.ToArray();
                AlignmentOptions.OutFeatureTypeID = TemplateTaskSerializer.OutputFeatureTypeId;
                CreationMode = TemplateTaskSerializer.CreationMode;
                
                TemplateTaskSerializer.Uninitialize();
            }

            TaskTypeDefinition ITaskCreator.TaskTypeDefinition => TemplateTaskSerializer.Definition;

            QuadriTaskTree ITaskCreator.TemplateTaskTree { get; set; }

            string ITaskCreator.TemplateName { get; set; }

            QuadriTaskDefinition ITaskCreator.TemplateTaskDefinition { get; set; }

            string ITaskCreator.ParentTaskFolder
            {
                get => string.Empty;
                set { }
            }

            TaskAttachmentFileList ITaskCreator.TaskAttachmentsFiles { get; set; }

            string ITaskCreator.TaskDescription
            {
                get => string.Empty;
                set { }
            }

            string ITaskCreator.TaskName
            {
                get => string.Empty;
                set { }
            }

            /// <summary>
            /// The event accessors ignore handlers, so the name never reports a change.
            /// </summary>
            event EventHandler ITaskCreator.TaskNameChanged
            {
                add { }
                remove { }
            }
        }

        /// <summary>
        /// Collects what one confirm or upgrade produces. FeatureResult and NetElementResult become
        /// the execution's result queries, and LineFeature is the main alignment feature. Both
        /// lists exist from construction and are never null, while LineFeature stays null until a
        /// creator or AttachExistingFeature sets it.
        /// </summary>
        private class ResultObjects
        {
            public List<QuadriFeatureItem> FeatureResult { get; } = new List<QuadriFeatureItem>();
            public List<QuadriNetElementItem> NetElementResult { get; } = new List<QuadriNetElementItem>();
            public QuadriFeatureItem LineFeature { get; set; }
        }
    }
}
