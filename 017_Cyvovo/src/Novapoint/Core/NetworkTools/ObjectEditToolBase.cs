using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;

using log4net;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public abstract class ObjectEditToolBase : ComprehensiveTool, IContextHelp
    {
        /// <summary>
        /// One context-menu controller per tool instance. ActiveDefaultFSM configures and activates
        /// it on Enter, and Exit deactivates it. IsActiveContextMenu and IsOnEditing compare the
        /// active controller's exact type against this class.
        /// </summary>
        private readonly RoadObjectContextMenuInteractionController m_ContextMenuInteractionController =
            new RoadObjectContextMenuInteractionController();
        /// <summary>
        /// The three sub-tools stay null until SetupSubTools assigns them. The UpdateOption*
        /// methods, Enter and CreateRoadObject dereference them without checks, so SetupSubTools
        /// must run before any of those.
        /// </summary>
        protected CreateAndPlaceFeatureFSMTool m_CreateAndPlaceFeatureTool;
        private PlaceFeaturesFSMTool m_PlaceFeaturesTool;
        protected InteractionTool m_editObjectTool;
        private IUserLog m_UserLog;
        /// <summary>
        /// Built by SetupSelectionCondition. Enter installs whatever this field holds into
        /// SelectManager, which is null if SetupSelectionCondition was never called.
        /// </summary>
        protected BaseCondition m_SelectionCondition;
        /// <summary>
        /// Saved by Enter. Exit restores it only when the manager still holds this tool's
        /// condition, so a condition installed by other code in the meantime is left in place.
        /// </summary>
        private BaseCondition m_OriginalSelectionCondition;
        /// <summary>
        /// The values Enter found on the model before changing them. Exit writes them back.
        /// </summary>
        private bool m_ModelIsUsingAutomaticValidation;
        /// <summary>
        /// Cleared on every Enter and set by Confirm. It decides which argument Exit passes to
        /// EndRecordChanges: false after a confirm, true otherwise.
        /// </summary>
        private bool m_hasConfirmed;
        /// <summary>
        /// Re-entrancy guard for SelectMgrCurrentSelectionChanged. If UpdateOptionCurrentFeature
        /// causes another selection change, that nested event is ignored.
        /// </summary>
        private bool m_Updating;
        private bool m_wasUndoActive;
        /// <summary>
        /// Static, so a copy made in one tool instance can be pasted from any other. The buffer
        /// outlives Enter and Exit and stays null until the first copy. The paste checks require
        /// every buffered item to still be alive.
        /// </summary>
        public static List<QuadriFeatureItem> m_copyFromFeatures = null;
        /// <summary>
        /// Filled by CopyFeaturesToOtherModel. It follows the same null and IsAlive rules as
        /// m_copyFromFeatures, checked in CanPasteFeaturesToOtherModel.
        /// </summary>
        public static List<QuadriFeatureItem> m_copyFromFeaturesBetweenModels = null;

        /// <summary>
        /// One log4net logger, named after the declaring type, shared by all instances.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This feature type id goes to all three sub-tool controllers and the context-menu
        /// controller. CanPasteFeatureLocationalAttributes(item) also rejects any target whose
        /// FeatureTypeId equals it.
        /// </summary>
        private static int m_referenceFeatureTypeId = 532;

        ///// <summary>
        ///// Initializes a new instance of the <see cref="ObjectEditToolBase"/> class.
        ///// </summary>
        ///// <param name="networkSettings">The network settings.</param>
        public ObjectEditToolBase(NetworkSettingOptions networkSettings)            
            : base(true, new ObjectEditToolOptions(networkSettings))
        {
        }

        ///// <summary>
        ///// Gets the modus text.
        ///// </summary>
        ///// <value>
        ///// The modus text.
        ///// </value>
        public override string ModusText
        {
            get { return Resources.ToolModus_ObjectEditTool; }
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        public new ObjectEditToolOptions Options
        {
            // Hides the base property with a cast. The cast holds as long as base.Options returns
            // the ObjectEditToolOptions built in the constructor; any other type would throw
            // InvalidCastException.
            get { return (ObjectEditToolOptions)base.Options; }
        }

        public override bool CanActivate(ToolActivationArgs args)
        {
            // A CurrentDate equal to DateTime.MinValue counts as no date. Activation is refused in
            // that case, even when the base allows it and the buttons are enabled.
            var dateHasValue = Options.NetworkSettings.CurrentDate.DateTime != DateTime.MinValue;
            return base.CanActivate(args) && Options.EnableButtons && dateHasValue;
        }

        #region IContextHelp Members

        public string ContextHelpID
        {
            // GetType is non-virtual and returns the runtime type even when called through base,
            // so each derived tool gets its own full type name as its help id.
            get { return base.GetType().FullName; }
        }

        #endregion

        protected override bool CanConfirm()
        {
            // Confirming is blocked whenever the manager's ActiveTool is any tool other than this
            // one.
            return base.CanConfirm() && Manager.ActiveTool == this;
        }

        protected override bool QueryCancel()
        {
            // The cancel dialog appears only when the model has recorded changes. Any result other
            // than OK keeps the tool running, and with no recorded changes the cancel goes ahead
            // without asking.
            if (Options.CurrentModel.HasRecordedChanges())
            {
                var dialog = new FrmCancelTool();
                var result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        protected virtual void UpdateOptionCurrentFeature()
        {
            // This query is lazy. Count, First and the later OfType each enumerate the current
            // selection again. Only QuadriFeatureItem entries are used; other selected items are
            // ignored.
            var features = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>();
            m_Log.DebugFormat("UpdateOptionCurrentFeature [feature count:{0}]", features.Count());
            QuadriFeatureItem current = null;
            // With no feature selected, current stays null, so the edit controller's Parent is
            // cleared rather than left pointing at an older feature.
            if (features.Count() > 0)
            {
                current = features.First();
            }
            // A direct cast throws InvalidCastException if the controller is some other type. A
            // null controller passes through the cast, so the null check below still covers it.
            var locateRoadObjectCtrl = (LocateObjectOnRefLinkInteractionController)m_PlaceFeaturesTool.InteractionController;
            // The as-cast gives null for any other controller type, and then the Parent update is
            // skipped.
            var editRoadObjectCtrl = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;

            if (editRoadObjectCtrl != null)
            {
                editRoadObjectCtrl.Parent = current;
            }

            if (locateRoadObjectCtrl != null)
            {
                // The list is cleared before the new items are added, so it always mirrors the
                // current feature selection instead of growing with each change.
                locateRoadObjectCtrl.Objects.Clear();
                locateRoadObjectCtrl.Objects.AddRange(features.OfType<IObjectItem>());
                m_Log.DebugFormat("UpdateOptionCurrentFeature locateRoadObjectCtrl.Objects set [Objects.Count:{0}]", locateRoadObjectCtrl.Objects.Count);
            }
        }

        protected void UpdateOptionCurrentDate()
        {
            // The same date goes to all three controllers. The edit controller receives it as
            // ModifyDate, the other two as CurrentDate.
            QuadriDateTime date = Options.NetworkSettings.CurrentDate;
            var createRoadObjectCtrl = m_CreateAndPlaceFeatureTool.InteractionController;
            var locateRoadObjectCtrl = m_PlaceFeaturesTool.InteractionController;
            var editRoadObjectCtrl = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;
            if (editRoadObjectCtrl != null)
            {
                editRoadObjectCtrl.ModifyDate = date;
            }

            if(locateRoadObjectCtrl != null)
            {
                locateRoadObjectCtrl.CurrentDate = date;
            }

            if (createRoadObjectCtrl != null)
            {
                createRoadObjectCtrl.CurrentDate = date;
            }
        }

        protected void UpdateOptionCurrentModel()
        {
            // The model is pushed as it is, null included. No controller is checked for null here.
            QuadriModel model = Options.CurrentModel;
            m_editObjectTool.CurrentModel = model;
            m_PlaceFeaturesTool.CurrentModel = model;
            m_CreateAndPlaceFeatureTool.CurrentModel = model;
        }

        private void UpdateOptionCurrentProject()
        {
            // Project propagation goes through the shared helper, which receives every sub-tool
            // (Tools) together with the options' current project, null included.
            Utils.Utils.UpdateOptionCurrentProject(Tools, Options.CurrentProject);
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            // The date, then the model, then the selected features are refreshed. The project is
            // not refreshed here; Enter and ActiveWindowChanged handle it.
            UpdateOptionCurrentDate();
            UpdateOptionCurrentModel();
            UpdateOptionCurrentFeature();
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // Only the create controller is given this callback. It is what feeds newly created
            // features into Options.ResultingFeatures through OnInteractionResult.
            var onInteractionResult = new InteractionResultDelegate(OnInteractionResult);

            // New for 4.5: Set default reference type really early, so the attributes dialog always has the correct value - effects CreateAndLocateAndEditObjectInteractionController (where all the creating is)
            var createRoadObjectCtrl = new CreateAndLocateObjectOnNetworkInteractionController(onInteractionResult);
            createRoadObjectCtrl.ReferenceFeatureTypeId = m_referenceFeatureTypeId;

            // Edit objects using the object edit tool
	        var editRoadObjectCtrl = new EditLocationalObjectInteractionController(Options.NetworkSettings.CurrentDate);
            // The date passed here is the one current at setup time. Later date changes reach this
            // controller as ModifyDate through UpdateOptionCurrentDate.
            editRoadObjectCtrl.ReferenceFeatureTypeId = m_referenceFeatureTypeId;
	        m_editObjectTool = new InteractionTool("Edit", RibbonResources.NetworkEditToolTooltipDescription, editRoadObjectCtrl);

            subTools.Add(m_editObjectTool);

            m_CreateAndPlaceFeatureTool = new CreateAndPlaceFeatureFSMTool("CreateAndPlaceFeatureTool", Resources.ToolModus_NewRoadObjectTool, createRoadObjectCtrl);
            subTools.Add(m_CreateAndPlaceFeatureTool);

            // The place-features tool receives the feature type id in its constructor rather than
            // through a property, unlike the two controllers above.
            m_PlaceFeaturesTool = new PlaceFeaturesFSMTool("PlaceFeaturesTool", RibbonResources.PlaceFeaturesText, m_referenceFeatureTypeId);
            subTools.Add(m_PlaceFeaturesTool);
            
            // Every entry that is an InteractionTool gets its ModusText copied to its controller.
            // This includes entries that were already in the list before this method added its
            // own.
            for (var i = 0; i < subTools.Count; i++)
            {
                if (subTools[i] is InteractionTool)
                {
                    var tool = (InteractionTool)subTools[i];

                    tool.InteractionController.ModusText = tool.ModusText;
                }
            }
        }

        protected override void Enter()
        {
            // Runs after base.Enter so the controllers are filled from the options as they stand
            // once the base has finished entering.
            base.Enter();
            UpdateOptionCurrentDate();
            UpdateOptionCurrentModel();
            UpdateOptionCurrentFeature();

            var model = Options.CurrentModel;
            if (model != null)
            {
                // If the active window is not a DataWindow, the as-cast gives null and
                // GetCurrentProject is called with null.
                var datawindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as DataWindow;
                Options.CurrentProject = Utils.Utils.GetCurrentProject(datawindow);
                UpdateOptionCurrentProject();

                // The current validation and undo settings are read before they are changed, so
                // Exit can restore exactly what was there. Validation is off and undo on for the
                // whole session.
                m_ModelIsUsingAutomaticValidation = model.Project.AutomaticValidation;
                model.Project.AutomaticValidation = false;
                m_wasUndoActive = model.IsUndoActive();
                model.ActivateUndo(true);
                // Changes are recorded from this point on. QueryCancel asks the model about them,
                // and Exit ends the recording with the argument chosen by m_hasConfirmed.
                model.BeginRecordChanges();
                m_PlaceFeaturesTool.CurrentModel = model;
                m_CreateAndPlaceFeatureTool.CurrentModel = model;
                m_editObjectTool.CurrentModel = model;

                // Both events go to the same handler. The direct call with null arguments sets the
                // no-entry flag right away; the handler ignores its arguments and reads
                // Options.CurrentModel.
                ApplicationBase.DataManager.ModelAdded += DataManager_ModelAdded_UpdateWritableFeatureTypes;
                ApplicationBase.DataManager.ActiveModelChanged += DataManager_ModelAdded_UpdateWritableFeatureTypes;
                DataManager_ModelAdded_UpdateWritableFeatureTypes(null, null);
            }

            // Subscribed whether or not a model is open. Exit likewise unsubscribes without any
            // condition.
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged += ActiveWindowChanged;
            // Cleared so a confirm from an earlier session cannot decide how this session's
            // recording ends.
            m_hasConfirmed = false;
            ActiveDefaultFSM();
            var sm = SelectManager.Instance;
            // The manager's condition is saved before it is replaced. Exit restores it only if the
            // manager still holds this tool's condition.
            m_OriginalSelectionCondition = sm.SelectCondition;
            sm.SelectCondition = m_SelectionCondition;
            sm.ClearUnselectableItems();
            // Subscribed last, after the controllers have been filled. Selection changes made
            // while entering therefore do not reach the handler.
            sm.CurrentSelectionChanged += SelectMgrCurrentSelectionChanged;
        }

        protected override void Exit()
        {
            // Teardown runs after base.Exit, in roughly the reverse order of Enter.
            base.Exit();

            var sm = SelectManager.Instance;
            // The handler is removed before ClearCurrentSelection. Otherwise clearing the
            // selection would trigger UpdateOptionCurrentFeature on a tool that is leaving.
            sm.CurrentSelectionChanged -= SelectMgrCurrentSelectionChanged;
            if (sm.SelectCondition == m_SelectionCondition)
            {
                sm.SelectCondition = m_OriginalSelectionCondition;
            }
            sm.ClearCurrentSelection();

            ApplicationBase.Instance.InteractionManager.Deactivate(m_ContextMenuInteractionController);

            var model = Options.CurrentModel;
            if (model != null)
            {
                // After Confirm the recording ends with false; after a cancel or any other exit it
                // ends with true.
                if (m_hasConfirmed)
                {
                    model.EndRecordChanges(false);
                }
                else
                {
                    model.EndRecordChanges(true);
                }

                // The undo and validation values saved by Enter are written back to whichever
                // model is current now.
                model.ActivateUndo(m_wasUndoActive);
                model.Project.AutomaticValidation = m_ModelIsUsingAutomaticValidation;

                // Removed only when a model is open, matching the condition under which Enter
                // subscribed. Removing a handler that was never added has no effect on a .NET
                // event.
                ApplicationBase.DataManager.ModelAdded -= DataManager_ModelAdded_UpdateWritableFeatureTypes;
                ApplicationBase.DataManager.ActiveModelChanged -= DataManager_ModelAdded_UpdateWritableFeatureTypes;
            }

            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged -= ActiveWindowChanged;
        }

        private void ActiveDefaultFSM()
        {
            // The model and date are copied when the tool enters. Options_Changed does not refresh
            // them, so the context menu keeps the values from entry time.
            m_ContextMenuInteractionController.CurrentModel = Options.CurrentModel;
            m_ContextMenuInteractionController.OperateDate = Options.NetworkSettings.CurrentDate;
            m_ContextMenuInteractionController.EditObjectTool = m_editObjectTool;
            m_ContextMenuInteractionController.ReferenceFeatureTypeId = m_referenceFeatureTypeId;
            ApplicationBase.Instance.InteractionManager.Activate(m_ContextMenuInteractionController);
        }


        private void SelectMgrCurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Drops the nested event raised while UpdateOptionCurrentFeature is already running.
            if (m_Updating)
            {
                return;
            }

            var args = CurrentActivationArgs;
            // Without activation args the tool is not running, so the controllers are left alone.
            if (args != null)
            {
                m_Updating = true;
                UpdateOptionCurrentFeature();
                m_Updating = false;
            }
        }

        private bool IsActiveContextMenu()
        {
            // Returns true when no controller is active, or when the active controller's exact
            // type is RoadObjectContextMenuInteractionController. A subclass of that type counts
            // as some other controller.
            var ctrl = ApplicationBase.Instance.InteractionManager.ActiveController;
            if (ctrl != null)
            {
                if (ctrl.GetType() != typeof(RoadObjectContextMenuInteractionController))
                    return false;
            }
            return true;
        }


        public bool CanValidateStreetCodes()
        {                
            return false;
        }

        /// <summary>
        /// Validates the street codes.
        /// </summary>
        [ActionMethodAttribute("ValidateStreetCodes", "Validates street features in the entire project", AllowedToRunMethodName = "CanValidateStreetCodes")]
        public void ValidateStreetCodes()
        { 

        }

        #region UI dialogs

        /// <summary>
        /// Open a dialog with network setting values that affect the refference network editing
        /// </summary>
        [ActionMethodAttribute("Settings Dialog")]
        public void OpenSettingsDialog()
        {
            // The dialog edits a copy. The original settings change only through Assign after OK,
            // so Cancel leaves them as they were.
            NetworkSettingOptions settingsOptions = new NetworkSettingOptions(Options.NetworkSettings);

            var dialog = new FrmNetworkSettingsEditor(settingsOptions,
                                                      true, true, false, true, true, true, true, false);

            var result = DialogResult.Retry;
 
            result = dialog.ShowDialog();

            // Only OK or Cancel ends the loop. Any other result, for example Retry, logs an error
            // and shows the same dialog again with the values already entered.
            while (result != DialogResult.OK && result != DialogResult.Cancel)
            {
                UserLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error("One or more setting values are out of limits and were not accepted.");
                result = dialog.ShowDialog();
            }            


            if (result == DialogResult.OK)
            {
                // copy the temp settings to the original network settings
                Options.NetworkSettings.Assign(settingsOptions);
            }
        }

        #endregion


        #region ActionMethods, stuff which is currently accessible from Ribbon and Context Menu

        ///// <summary>
        ///// Conditions for running the .
        ///// </summary>
        ///// <returns></returns>
        public bool CanReadStreetNames()
        {
            // This action needs an open model, a resolved current project, and either no active
            // controller or the context menu controller.
            var model = Options.CurrentModel;
            if (model == null)
                return false;

            if (Options.CurrentProject == null)
                return false;

            if (IsActiveContextMenu() == false)
                return false;

            return true;
        }

        /// <summary>
        /// Methods that saves the current model.
        /// </summary>
        [ActionMethodAttribute("Quick save.", "Autosaves model and empties rollbacker.")]
        public void QuickSave()
        {
           
            
            // The cursor is saved first and restored in finally, so it comes back even when the
            // backup or the save throws. The exception itself still reaches the caller.
            var currentCursor = Cursor.Current;
            
            Cursor.Current = Cursors.WaitCursor;
            var model = Options.CurrentModel;

            try
            {
                // Three steps in order: a backup if none is found, then Autosave, then
                // DiscardRecordedChanges. Recorded changes are discarded only after Autosave has
                // returned without throwing.
                Utils.Utils.MakeModelBackupIfNotFound(model);
                model.Autosave();
                model.DiscardRecordedChanges();
                UserLog.Info(Resources.ModelSavedOnApply);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }

          
        }

        [ActionMethodAttribute("Apply Changes", AllowedToRunMethodName = "CanApplyChanges")]
        public bool ApplyChanges()
        {
            // The action entry point delegates to the virtual DoApplyChanges. Confirm uses its
            // result as doConfirm.
            return DoApplyChanges();
        }

        public virtual bool DoApplyChanges()
        {
            QuadriFeatureSet createdFeatures;
            IObjectEditApply andaTools;

            QuadriModel model = Options.CurrentModel;

            // The query is built from the features the session has gathered in ResultingFeatures.
            // GetFeatures loads them into the project before validation is turned on.
            var theFeatures = QuadriFeatureQuery.CreateInstanceQuery(Options.ResultingFeatures);

            // 4.5 - set AutomaticValidation to true because the FusionUtil needs them to get roadnumbers
            // ResultingFeatures can now also contain locational objects
            model.Project.GetFeatures(theFeatures, true);
            
            // Validation is switched on before BeginUpdate and off again in the inner finally, so
            // the session's setting of off is restored even when the apply fails.
            model.Project.AutomaticValidation = true;

            try
            {
                model.BeginUpdate();
                try
                {
                    // CreateApplier is abstract; each derived tool supplies its own applier. The
                    // feature-control options and the current date are then copied onto it.
                    andaTools = CreateApplier();

                    FeatureControlOptions featureControlOptions = Options.NetworkSettings.FeatureControlOption;
                    andaTools.CheckLineExtentLengths = featureControlOptions.CheckLineExtentLengths;
                    andaTools.MinimumLineExtentLength = featureControlOptions.MinimumLineExtentLength;
                    andaTools.CheckOverlaps = featureControlOptions.CheckOverlaps;
                    andaTools.CheckMissingLocationalAttributes = featureControlOptions.CheckMissingLocationalAttributes;
                    andaTools.CheckFeatureDates = featureControlOptions.CheckFeatureDates;
                    andaTools.CheckCompleteCoverage = featureControlOptions.CheckCompleteCoverage;
                    andaTools.CheckTransportType = featureControlOptions.CheckTransportType;
                    andaTools.DateTime = Options.NetworkSettings.CurrentDate;
                   

                    createdFeatures = null;
                    // createdFeatures is set inside the delegate and read after StartProgress
                    // returns. If it is still null there, the loop throws and the outer catch logs
                    // the error and returns false.
                    ProgressManager.StartProgress(ProgressFlags.All, delegate(IProgressItem progressItem)
                                                                          {
                                                                              // The two sub-process shares add up to 100: 33 for
                                                                              // updating road numbers, then 67 for ControlFeatures
                                                                              // on the same model.
                                                                              progressItem.StartSubprocess(33);
                                                                              createdFeatures = andaTools.UpdateRoadNumbers(model, progressItem); // left, right, side, etc
                                                                              progressItem.EndSubprocess();
                                                                              progressItem.StartSubprocess(67);
                                                                              andaTools.ControlFeatures(model, true, progressItem);
                                                                              progressItem.EndSubprocess();
                                                                              return true;
                                                                          });
                    // Features created by the applier are appended to ResultingFeatures, so a
                    // later apply in the same session includes them.
                    for (int i = 0; i < createdFeatures.Count; i++)
                    {
                        Options.ResultingFeatures.Add(createdFeatures.GetItem(i));
                    }
                }
                finally
                {
                    // EndUpdate has its own try so that a failure there is logged and validation
                    // is still switched off. If the body succeeded and only EndUpdate failed, the
                    // method still returns true.
                    try
                    {
                        model.EndUpdate();
                    }
                    catch (Exception e)
                    {
                        UserLog.Fatal("En feil oppstod under fullføring av objektene.", e);
                    }
                    model.Project.AutomaticValidation = false;
                }
            }
            catch (Exception e)
            {
                // Failures from the applier, from the progress run or from the result loop all end
                // here: they are logged as fatal and false is returned, which becomes Confirm's
                // doConfirm.
                UserLog.Fatal("En feil oppstod under fullføring av objektene.", e);
                return false;
            }
            return true;
        }


        public bool CanApplyChanges()
        {
            // Applying is allowed only while this tool itself is the manager's active tool, not
            // one of its sub-tools.
            if (Manager.ActiveTool != this)
            {
                 // can only use this method if the appropiate tool is active
                return false;
            }
           
            return AreSomeFeaturesSelected();
        }

        /// <summary>
        /// A method for Road Classes (functional road class) features
        /// </summary>
        [ActionMethodAttribute("Create Functional Road Classes", AllowedToRunMethodName = "CanCreateFunctionalRoadClasses")]
        public void CreateFunctionalRoadClasses()
        {

        }

        public bool CanCreateFunctionalRoadClasses()
        {
            return false;
        }

        /// <summary>
        /// UpdateFunctionalRoadClasses
        /// </summary>
        [ActionMethodAttribute("Update Functional Road Classes", AllowedToRunMethodName = "CanUpdateFunctionalRoadClasses")]
        public void UpdateFunctionalRoadClasses()
        {
            
        }

        private void SetFunctionalRoadClassStatus(QuadriFeatureItem feature, QuadriEnumValue value)
        {
        }

        public bool CanUpdateFunctionalRoadClasses()
        {            
            return false;
        }

        [ActionMethodAttribute("Apply Manuscript", AllowedToRunMethodName = "CanApplyManuscript")]
        public void ApplyManuscript()
        {            
        }

        public bool CanApplyManuscript()
        {
            return false;
        }
 
        private static void SelectOpenObjects(QuadriFeatureSet features)
        {
            // BeginUpdate and EndUpdate bracket the choices so the selection changes as one batch.
            SelectManager.Instance.BeginUpdate();
            bool first = true;
            for (int i = 0; i < features.Count; i++)
            {
                var item = features.GetItem(i);
                // Only features without a VersionEndDate are chosen. The first one starts a new
                // selection and the rest are added; for example, with items closed, A, B, the
                // selection becomes A then A+B. If no item is open, the existing selection is left
                // untouched.
                if (item.VersionEndDate.HasValue == false)
                {
                    if (first)
                    {
                        SelectManager.Instance.ItemChosen(item, ItemCombinationMethod.NewSelection);
                        first = false;
                    }
                    else
                    {
                        SelectManager.Instance.ItemChosen(item, ItemCombinationMethod.Addition);
                    }
                }
            }
            SelectManager.Instance.EndUpdate();
        }

        public bool CanRemeter()
        {
            return false;
        }

        /// <summary>
        /// Remeter.
        /// </summary>
        [ActionMethodAttribute("Remeter", "Recalculate the start and end meters of the selected road references", AllowedToRunMethodName = "CanRemeter")]
        public void Remeter()
        {
          
        }

        protected virtual bool CanRunReverseDirection()
        {
            return false;
        }

        public bool CanReverseDirection()
        {
            return CanRunReverseDirection();
        }

        /// <summary>
        /// Reverses the direction of the line extents of a feature.
        /// </summary>
        /// 
        /// <param name="feature"></param>
        protected void DoReverseDirection(QuadriFeatureItem feature, bool tryNewVerion)
        {
            // Read-only features are skipped with a warning that names the object. Nothing on them
            // is changed.
            if (feature.ReadOnly)
            {
                UserLog.Warn(Resources.CannotModifyReadOnlyFeatures + ": " + ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(feature));
                return;
            }
            if (tryNewVerion)
            {
                // With a new version requested and simple versioning off for the feature type, a
                // new version dated at the current network date is created before any direction
                // changes.
                if (!feature.FeatureType.IsSimpleVersionOn)
                {
                    feature.CreateFeatureVersion(Options.NetworkSettings.CurrentDate.DateTime);
                }
            }

            var locAttnList = feature.LocationalAttributes;
            // Visits every locational attribute, from last to first. Line extents are handled
            // whether they sit directly on the feature or inside a list extent.
            for (int i = locAttnList.Count - 1; i >= 0; i--)
            {
                var locAtn = locAttnList.GetLocationalAttributeAt(i);
                if (locAtn is QuadriListExtentAttribute)
                {
                    var m_List = ((QuadriListExtentAttribute)locAtn).List;
                    for (int j = m_List.Count - 1; j >= 0; j--)
                    {
                        var m_LineExtent = m_List.GetLocationalAttributeAt(j) as QuadriLineExtentAttribute;
                        if (m_LineExtent != null)
                        {
                            // Only CloseForward and CloseBackward are swapped. Any other direction
                            // value is left as it is.
                            if (m_LineExtent.Direction == QuadriDirection.CloseForward)
                            {
                                m_LineExtent.Direction = QuadriDirection.CloseBackward;
                            }
                            else if (m_LineExtent.Direction == QuadriDirection.CloseBackward)
                            {
                                m_LineExtent.Direction = QuadriDirection.CloseForward;
                            }
                        }
                    }
                }
                else if (locAtn is QuadriLineExtentAttribute)
                {
                    var m_LineExtent = (QuadriLineExtentAttribute)locAtn;
                    if (m_LineExtent.Direction == QuadriDirection.CloseForward)
                    {
                        m_LineExtent.Direction = QuadriDirection.CloseBackward;
                    }
                    else if (m_LineExtent.Direction == QuadriDirection.CloseBackward)
                    {
                        m_LineExtent.Direction = QuadriDirection.CloseForward;
                    }
                }

            }
        }

        protected virtual void DoReverseDirection()
        {
            bool tryNewVerion;
            // The hook decides both the feature set and whether to create new versions. A null or
            // empty set returns before any undo record is opened.
            var features = GetFeatureForReverseDirection(out tryNewVerion);
            if (features == null || features.Count == 0)
            {
                return;
            }

            // The model comes from the feature set, not from Options.CurrentModel.
            var model = features.Model;
            try
            {
                // All reversals share one undo record and one update block, so the undo step
                // covers every feature in the set.
                model.UndoBeginRecordChanges(Resources.ReverseDirectionUpdateFeature);
                model.BeginUpdate();

                for (int i = features.Count - 1; i >= 0; i--)
                {
                    DoReverseDirection(features.GetItemFromIndex(i), tryNewVerion);
                }
            }
            catch (Exception e)
            {
                // An exception stops the loop partway. Features handled before it keep their
                // reversed directions, and the error is logged as fatal.
                UserLog.Fatal(e.Message, e);
            }
            finally
            {
                // EndUpdate runs before UndoEndRecordChanges, the reverse of the order in which
                // they were begun.
                model.EndUpdate();
                model.UndoEndRecordChanges();
            }
        }
        protected virtual QuadriFeatureSet GetFeatureForReverseDirection(out bool newVersionMode)
        {
            // The default returns null, so DoReverseDirection does nothing. The out value must
            // still be assigned before the method returns.
            newVersionMode = true;
            return null;
            
        }
        [ActionMethodAttribute("ReverseDirection", "Reverse the direction of a road reference", AllowedToRunMethodName = "CanReverseDirection")]
        public void ReverseDirection()
        {
            DoReverseDirection();
        }

        [ActionMethodAttribute("RoadRefDeviation", "Print the deviation between the from- and toMeters attributes and the actual geometric length of a roadReference")]
        public void RoadRefDeviation()
        {
               
        }

        public bool CanCreateLocationalAttributes()
        {
            // Needs an open model, either no active controller or the context menu, and a
            // non-empty selection made up only of features.
            var model = Options.CurrentModel;
            if (model == null)
                return false;

            if (IsActiveContextMenu() == false)
                return false;

            return AreSomeFeaturesSelected();
        }

        /// <summary>
        /// Creates the locational attributes.
        /// </summary>
        [ActionMethodAttribute("CreateLocationalAttributes", "Automatically create locational attributes for the selected road objects", AllowedToRunMethodName = "CanCreateLocationalAttributes")]
        public void CreateLocationalAttributes()
        {
            // Checked again here because the action can be invoked without its gate; an empty
            // selection only logs a message.
            if (SelectManager.Instance.CurrentSelection.Count <= 0)
            {
                UserLog.InfoFormat(Resources.CreateLocationalAttributes_NoRoadObjectsSelected);
                return;
            }

            var locationalAttributeProducer = new LocationalAttributeProducer();
            // The producer replaces existing connections, uses zero for both close-reference-link
            // thresholds, recurses at most 25 levels for multi line extents, searches within 100,
            // and may connect features that are not new.
            locationalAttributeProducer.ReplaceExistingConnections = true;
            locationalAttributeProducer.DistanceRatioToCloseRefLinks = 0;
            locationalAttributeProducer.DistanceToCloseRefLinks = 0;
            locationalAttributeProducer.MultiLineExtentRecursionDepth = 25;
            locationalAttributeProducer.SearchDistance = 100;
            locationalAttributeProducer.AllowConnectNotNewFeatures = true;

            QuadriModel model = Options.CurrentModel;
            // Connections are built from the selection first and locational attributes are created
            // from them second, both inside one undo record on the current model.
            model.UndoBeginRecordChanges(RibbonResources.PlaceOnNetworkAutomatic_Text);
            locationalAttributeProducer.CreateConnectionsFromSelection(SelectManager.Instance.CurrentSelection);
            locationalAttributeProducer.CreateLocationalAttributes();
            model.UndoEndRecordChanges();
        }

        /// <summary>
        /// Static and false by default, so every instance reads the last value written. It is set
        /// by the data-manager handler and read by CanCreateNoEntry.
        /// </summary>
        private static bool m_isNoEntryFeatureTypeReadOnly;

        private void DataManager_ModelAdded_UpdateWritableFeatureTypes(object sender, EventArgs e)
        {
            QuadriModel model = Options.CurrentModel;
            if (model == null)
            {
                return;
            }

            // The flag is true when none of the project's writable feature types has key 606. With
            // no current model it keeps its previous value.
            m_isNoEntryFeatureTypeReadOnly = !model.Project.WritableFeatureTypes.Any(ft => ft.Key == 606);
        }

        private void ActiveWindowChanged(object sender, FormChangedEventArgs e)
        {
            // Only a window coming to the foreground triggers a project refresh. Other change
            // types are ignored.
            if (e.ChangeType == FormChangeType.ChangeToForeground)
            {
                DataWindow datawindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as DataWindow;
                bool hasSubModelQuery = false;
                if (datawindow != null)
                {
                    foreach (SourceDisplayDataPair sourceDisplayDataPair in datawindow.Data)
                    {
                        // The null-conditional access skips pairs with no Display. The scan stops
                        // at the first display whose query is a sub-model query.
                        var subModelQuery = sourceDisplayDataPair.Display?.Query as QuadriSubModelQuery;
                        if (subModelQuery != null)
                        {
                            hasSubModelQuery = true;
                            break;
                        }
                }
                }
                
                // The project is reset first so a stale one never survives a window change. With a
                // sub-model query present it stays null, and the actions that require a project
                // become unavailable.
                Options.CurrentProject = null;
                if (!hasSubModelQuery)
                {
                    Options.CurrentProject = Utils.Utils.GetCurrentProject(datawindow);
                }
                else
                {
                    // A subdata window is open, is the refref tool active
                    var activeController = ApplicationBase.Instance.InteractionManager.ActiveController;
                    var projectBased = activeController as ProjectBasedInteractionControllerBase;
                    if (projectBased != null)
                    {
                        // The current state machine is sent "cancel" only when the active
                        // controller is project-based, cannot activate now, and is not this tool's
                        // context menu controller.
                        if (!projectBased.CanActivate() && projectBased != m_ContextMenuInteractionController)
                        {
                            // close the refref if open
                            if (ApplicationBase.Instance.FsmManager.Current != null)
                            {
                                ApplicationBase.Instance.FsmManager.Current.Consume("cancel", null);
                            }
                        }
                    }
                }
                // Runs in both branches, so the sub-tools always receive the new project, even
                // when it is null.
                UpdateOptionCurrentProject();
            }
        }

        public bool CanCreateNoEntry()
        {
            // Are any model active and does it support the correct project types?
            var model = Options.CurrentModel;
            if (model == null)
            {
                return false;
            }
            
            // are we connected to any project at all?
            if (Options.CurrentProject == null)
            {
                return false;
            }

            // Reads the static flag kept up to date by
            // DataManager_ModelAdded_UpdateWritableFeatureTypes.
            if (m_isNoEntryFeatureTypeReadOnly)
            {
                return false;
            }

            if (IsActiveContextMenu() == false)
                return false;
            
            return true;
        }

        /// <summary>
        /// Create noEntry (Commercial transport forbidden) (606) features
        /// </summary>
        [ActionMethodAttribute("CreateNoEntry", "Automatically create No Entry features (innkjøring forbudt) for the entire project.", AllowedToRunMethodName = "CanCreateNoEntry")]
        public void CreateNoEntry()
        {
            var model = Options.CurrentModel;
            QuadriFeatureSet createdFeatures = null;
            // BeginUpdate comes before the undo record, and the finally ends them in the reverse
            // order.
            model.BeginUpdate();
            model.UndoBeginRecordChanges(RibbonResources.CreateNoEntry_Text);
            try
            {
                // A failure is logged as fatal and createdFeatures stays null. The null check
                // below then logs the failure again as info and returns.
                createdFeatures = NoEntryCreator.Create(model.Project, UserLog);
            }
            catch (Exception e)
            {
                UserLog.Fatal(Resources.CreationOfNoEntryFeaturesFailed, e);
            }
            finally
            {
                model.UndoEndRecordChanges();
                model.EndUpdate();
            }
            if (createdFeatures == null)
            {
                UserLog.Info(Resources.CreationOfNoEntryFeaturesFailed);
                return;
            }
            // Open features are selected before the count check. Every created feature is logged
            // under code 30006 with the feature attached as the log item.
            SelectOpenObjects(createdFeatures);
            var n = createdFeatures.Count;
            if (n == 0)
            {
                UserLog.Info(Resources.NoneNoEntryObjectsCreated);
                return;
            }
            for (int i = 0; i < n; i++)
            {
                UserLog.Info(new UserLogItem(30006, Resources.CreatedNoEntryObject) { Item = createdFeatures.GetItem(i) });
            }
        }


        /// <summary>
        /// Store selected item to be copied to other features
        /// </summary>
        [ActionMethodAttribute("CopyFeatureLocationalAttributes", "Copies the selected feature's locational attributes.", AllowedToRunMethodName = "CanCopyFeatureLocationalAttributes")]
        public void CopyFeatureLocationalAttributes()
        {
            // Replaces the whole buffer with the selected features. Other selected items are
            // dropped.
            m_copyFromFeatures = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().ToList();
        }

        private void PasteFeatureLocationalAttributes(bool append)
        {

            // A running state machine is sent "abort" first. If another tool is active and refuses
            // to cancel, the paste stops.
            if (ApplicationBase.Instance.FsmManager.Current != null)
            {
                ApplicationBase.Instance.FsmManager.Current.Consume("abort", null);
                if (Manager.ActiveTool != this)
                {
                    if (!Manager.CancelActiveTool())
                    {
                        return;
                    }
                }
            }
       
            QuadriModel model = null;

            // Lazy filter: FirstOrDefault, Intersect and the foreach each run the per-item paste
            // check again. The first item that passes decides which model is used.
            IEnumerable<QuadriFeatureItem> items = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().Where(item => CanPasteFeatureLocationalAttributes(item));
            QuadriFeatureItem first = items.FirstOrDefault();
            if (first == null)
            {
                return;
            }

            model = first.Model;
            if (model == null)
            {
                return;
            }

            if (m_copyFromFeatures != null)
            {
                // If any buffered source is no longer alive, nothing is pasted and the method
                // returns without a message.
                if (m_copyFromFeatures.All(item => item.IsAlive))
                {
                    // If any target is also in the buffer, the whole paste is dropped, including
                    // the other targets. For example, copy from A, then select A and B: nothing is
                    // pasted.
                    if (items.Intersect(m_copyFromFeatures).Any())
                    {
                        return; // Do not copy to itself
                    }
                    model.BeginUpdate(); // to let additional changes from CreateAssociations etc. be included in current undo action
                    try
                    {
                        // Every buffered source is applied to each target. Append mode merges into
                        // existing locational attributes, otherwise they are copied.
                        foreach (QuadriFeatureItem toItem in items)
                        {
                            // Use the selected feature (first) as the source in a 1-1 or many-1 situation.
                            // Iterate 1-many if the source selection has many features. 
                            // The copied/pasted object will share some attributes with the last object in m_copyFromFeatures.
                            bool copied = append  ? 
                                Utils.Utils.AppendToLocationalAttribute(m_copyFromFeatures, toItem) : 
                                Utils.Utils.CopyLocationalAttributes(m_copyFromFeatures, toItem);

                            // Network attributes and associations are refreshed only for targets
                            // where the copy or append reported a change.
                            if (copied)
                            {
                                NetworkCreator.SetAttributesFromNetwork(toItem, m_referenceFeatureTypeId);
                                NetworkCreator.CreateAssociations(toItem);
                            }
                        }
                        // Returning from inside try still runs the finally, so EndUpdate always
                        // pairs with the BeginUpdate above.
                        return;
                    }
                    finally
                    {
                        model.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Paste previously stored item to copy its road attributes to all selected features.
        /// </summary>
        [ActionMethodAttribute("PasteFeatureLocationalAttributes", "Pastes the previously copied locational attributes to all selected features.", AllowedToRunMethodName = "CanPasteFeatureLocationalAttributes")]
        public void PasteFeatureLocationalAttributes()
        {
            QuadriModel model  = Options.CurrentModel;
            // The undo record is opened on Options.CurrentModel and closed after the private paste
            // returns, including its early returns.
            model.UndoBeginRecordChanges(RibbonResources.PasteFeatureLocationalAttributes);
            PasteFeatureLocationalAttributes(false);
            model.UndoEndRecordChanges();
        }

        public bool  CanPasteMergeFeatureLocationalAttributes()
        {
            // Merge-paste has the same gate as a plain paste; only the append flag differs.
            return CanPasteFeatureLocationalAttributes();
        }

        /// <summary>
        /// Paste previously stored item to copy its road attributes to all selected features.
        /// </summary>
        [ActionMethodAttribute("PasteMergeFeatureLocationalAttributes", "Pastes and merges the previously copied locational attributes to all selected features.", AllowedToRunMethodName = "CanPasteMergeFeatureLocationalAttributes")]
        public void PasteMergeFeatureLocationalAttributes()
        {
            QuadriModel model = Options.CurrentModel;
            model.UndoBeginRecordChanges(RibbonResources.PasteMergeFeatureLocationalAttributes);
            PasteFeatureLocationalAttributes(true);
            model.UndoEndRecordChanges();
        }

        /// <summary>
        /// Store selected item(s) to be copied to features in other models
        /// </summary>
        [ActionMethodAttribute("CopyFeaturesToOtherModel", "Stores the selected features, to later be able to paste them into another model in the binder.", AllowedToRunMethodName = "CanCopyFeaturesToOtherModel")]
        public void CopyFeaturesToOtherModel()
        {
            // Replaces the between-models buffer. Only feature items are kept, and the count is
            // logged at debug level.
            m_copyFromFeaturesBetweenModels = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().ToList();
            m_Log.DebugFormat("CopyFeaturesToOtherModel: {0} features stored for copying.", m_copyFromFeaturesBetweenModels.Count);
        }

        /// <summary>
        /// Undoes last change to the model
        /// </summary>
        [ActionMethodAttribute("Undo", "", AllowedToRunMethodName = "CanUndo")]
        public void Undo()
        {
            var model = Options.CurrentModel;
            if (model != null)
            {
                // The selection is cleared first, then the model's last recorded step is undone.
                SelectManager.Instance.ClearCurrentSelection();
                model.Undo();
            }
        }


        #region Copy / Paste road attributes

        /// <summary>
        /// Conditions for running <see cref="CopyFeatureLocationalAttributes"/>.
        /// </summary>
        /// <returns></returns>
        public bool CanCopyFeatureLocationalAttributes()
        {
            // must have read permission for at least one project
            if (Options.CurrentProject == null)
            {
                return false;
            }

            // Needs a resolved current project and a non-empty selection made up only of features.
            return AreSomeFeaturesSelected();
        }

        /// <summary>
        /// Conditions for pasting locational attributes to a feature.
        /// </summary>
        /// <returns></returns>
        private bool CanPasteFeatureLocationalAttributes(QuadriFeatureItem item)
        {
            // must have an open model
            var model = Options.CurrentModel;
            // The checks run in order: model, project, feature type id, read-only, server state.
            // Any failure returns false before the later checks run.
            if (model == null)
                return false;

            // must have read permission for at least one project
            if (Options.CurrentProject == null)
            {
                return false;
            }

            if(m_referenceFeatureTypeId == item.FeatureTypeId)
            {
                return false;
            }

            if (item.ReadOnly)
            {
                return false;
            }
            
            // New and upgraded features may be pasted to without being open for correction.
            if (QuadriItemServerState.New == item.FeatureState || item.FeatureState == QuadriItemServerState.Upgrade)
            {
                return true;
            }

            // must be an open feature
            var cp = item.Model.Project;
            // Any other feature must appear in its own project's open-for-correction list. The
            // list comes from item.Model.Project, not from the options' model.
            if (cp.FeatureIDsOpenForCorrection.Contains(item.FeatureId))
            {
                return true;
            }

            return false;
        }

        public bool CanPasteFeatureLocationalAttributes()
        {
            // must have an open model
            var model = Options.CurrentModel;
            // Needs a model, a project, a non-null buffer whose items are all alive, and a
            // non-empty selection.
            if (model == null)
                return false;

            // must have read permission for at least one project
            if (Options.CurrentProject == null)
            {
                return false;
            }

            // Something must be selected to copy stuff to and there must be items in the copy buffer
            if (m_copyFromFeatures == null)
            {
                return false;
            }

            if (!m_copyFromFeatures.All(item => item.IsAlive))
            {
                return false;
            }

            ReadOnlySelectionSet currentSelection = SelectManager.Instance.CurrentSelection;
            if (currentSelection.Count == 0)
            {
                return false;
            }

            // must have write permission for at least one project
            var resultFeatures = currentSelection.AllObjectItems.OfType<QuadriFeatureItem>();

            // all selected features need correct permissions
            return resultFeatures.All(item => CanPasteFeatureLocationalAttributes(item));
        }

        /// <summary>
        /// Conditions for running <see cref="CopyFeaturesToOtherModel"/>.
        /// </summary>
        /// <returns></returns>
        public bool CanCopyFeaturesToOtherModel()
        {
            // must have the right project
            if (Options.CurrentProject == null)
            {
                return false;
            }

            return AreSomeFeaturesSelected();
        }

        /// <summary>
        /// Conditions for pasting features copied with <see cref="CopyFeaturesToOtherModel"/>.
        /// </summary>
        /// <returns></returns>
        public bool CanPasteFeaturesToOtherModel()
        {
            // must have an open model
            var model = Options.CurrentModel;
            // Needs a model, a project and a non-null buffer whose items are all alive. The
            // current selection is not checked.
            if (model == null)
                return false;

            // must have the right project
            if (Options.CurrentProject == null)
            {
                return false;
            }

            // Something must be selected to copy stuff to and there must be items in the copy buffer
            if (m_copyFromFeaturesBetweenModels == null)
            {
                return false;
            }

            if (!m_copyFromFeaturesBetweenModels.All(item => item.IsAlive))
            {
                return false;
            }

            return true;
        }
        #endregion

        #endregion

        #region General helper methods

        /// <summary>
        /// Are some features selected.
        /// </summary>
        /// <returns></returns>
        private bool AreSomeFeaturesSelected()
        {
            // True only for a non-empty selection in which every item is a QuadriFeatureItem. A
            // mixed selection gives false.
            ReadOnlySelectionSet currentSelection = SelectManager.Instance.CurrentSelection;

            if (currentSelection.Count == 0)
            {
                return false;
            }

            bool allFeatureItems = currentSelection.AllObjectItems.All(item => item is QuadriFeatureItem);

            return (allFeatureItems);
        }
        #endregion

        #region ObjectEditTool methods

        /// <summary>
        /// CreateApplier is called once for each DoApplyChanges call. CanUndo looks up
        /// UndoActionClassId to find the action whose tooltip it updates.
        /// </summary>
        protected abstract IObjectEditApply CreateApplier();
        protected abstract string UndoActionClassId { get; }

        #endregion

        protected override void Confirm(ref bool doConfirm)
        {
            // With doConfirm already false, the apply is skipped and m_hasConfirmed is left unset.
            if (!doConfirm) { return; }
            doConfirm = ApplyChanges();
            // Set even when ApplyChanges returned false. doConfirm carries the apply result back
            // to the caller.
            m_hasConfirmed = true;
        }


        private bool IsOnEditing()
        {
            // The reverse of IsActiveContextMenu for a non-null controller, except that no active
            // controller counts as not editing.
            var ctrl = ApplicationBase.Instance.InteractionManager.ActiveController;
            if (ctrl == null)
            {
                return false;
            }
            if (ctrl.GetType() == typeof(RoadObjectContextMenuInteractionController))
                return false;
            return true;
        }

        public bool CanUndo()
        {
            var model = Options.CurrentModel;
            // Undo is offered only while no controller other than the context menu is active.
            if (model != null && IsOnEditing() == false)
            {
                var undoAction = ApplicationBase.Instance.ActionManager.Find(UndoActionClassId);
                // The undo action's tooltip shows the name of the model's next undo step, or the
                // generic undo text when that name is empty. A new tooltip is created only when
                // the description has changed.
                var desc = model.UndoGetOperationName();

                if (desc == string.Empty)
                {
                    desc = RibbonResources.UndoTooltip;
                }
                if (undoAction.SuperToolTip.Description != desc)
                {
                    undoAction.SuperToolTip = new SuperToolTip(RibbonResources.UndoToolTipTitle, desc);
                }

                // The tooltip is refreshed on every check, but availability depends only on
                // whether the model has recorded undo changes.
                return model.UndoHasRecordedChanges();
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Called after a new object has been created
        /// </summary>
        public virtual void OnAfterNewObjectCreated(QuadriFeatureItem item)
        {
        }

        /// <summary>
        /// Creates the road object.
        /// </summary>
        /// <param name="featureType">Type of the feature.</param>
        /// <param name="locationalAttributeType">Type of the locational attribute.</param>
        /// <exception cref="System.ArgumentNullException"><c>featureType</c> is null.</exception>
        /// <exception cref="System.InvalidOperationException">Tool is not active (ObjectEditToolBase.CreateRoadObject)</exception>
        public virtual void CreateRoadObject(QuadriFeatureTypeItem featureType, QuadriLocationalAttributeType locationalAttributeType)
        {
            if (featureType == null)
            {
                throw new ArgumentNullException("featureType");
            }

            // Both this tool and a current model are required; otherwise an exception is thrown
            // instead of returning false.
            if (Manager.ActiveComprehensiveTool != this)
            {
                throw new InvalidOperationException("Tool is not active (ObjectEditToolBase.CreateRoadObject)");
            }

            QuadriModel model = Options.CurrentModel;
            if (model == null)
            {
                throw new InvalidOperationException("No Current Model in ObjectEditToolOptions");
            }

            // The create controller is given the feature type and locational attribute type before
            // its sub-tool is activated.
            var createRoadObjectCtrl = m_CreateAndPlaceFeatureTool.InteractionController;
            createRoadObjectCtrl.FeatureType = featureType;
            createRoadObjectCtrl.LocationalAttributeType = locationalAttributeType;

            Manager.Activate(m_CreateAndPlaceFeatureTool);
        }

        /// <summary>
        /// Setups the selection condition.
        /// </summary>
        public virtual void SetupSelectionCondition()
        {
            // Builds an Or of two And groups. An item passes when it is a QuadriFeatureItem, or
            // when it meets the model group, which holds a ModelCondition only while a model is
            // active.
            var featureTypeCondition = new GroupCondition()
            {
                Operator = BoolOperator.And
            };

            featureTypeCondition.SubConditions.Add(new ObjectItemInheritsFromTypeCondition(typeof(QuadriFeatureItem)));

            var modelCondition = new GroupCondition()
            {
                Operator = BoolOperator.And
            };

            // Do not accept objects from other models, cannot alter objects in models that are open readonly
            if (ApplicationBase.DataManager.ActiveModel != null)
            {
                modelCondition.SubConditions.Add(new ModelCondition(ApplicationBase.DataManager.ActiveModel.ModelId));
            }

            var selectCondition = new GroupCondition() { Operator = BoolOperator.Or };

            selectCondition.SubConditions.Add(featureTypeCondition);
            selectCondition.SubConditions.Add(modelCondition);

            // Takes effect only on the next Enter, which installs this condition into
            // SelectManager.
            m_SelectionCondition = selectCondition;
        }

        /// <summary>
        /// Applies the new object template.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <returns><c>true</c> if template ok; <c>false</c> if template requires wizard.</returns>
        /// <exception cref="System.ArgumentNullException"><c>template</c> is null.</exception>
        /// <exception cref="System.InvalidOperationException">
        /// </exception>
        public bool ApplyNewObjectTemplate(Template template)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (Manager == null)
            {
                throw new InvalidOperationException("ToolManager Manager not set");
            }
            if (Manager.ActiveComprehensiveTool != this)
            {
                throw new InvalidOperationException("Tool is not active (ObjectEditToolBase.ApplyNewObjectTemplate)");
            }
            QuadriModel model = Options.CurrentModel;
            if (model == null)
            {
                throw new InvalidOperationException("No Current Model in ObjectEditToolOptions");
            }

            m_Log.DebugFormat("Applying template {0}", template.Name);

            // The template is read again from its source file, and that fresh copy is both checked
            // and assigned, not the object passed in.
            Template template2 = Options.TemplateManager.ReadTemplate(template.SourceFile);
            // A template that needs a wizard gives false without activating anything. A warning is
            // logged with the template name.
            if (template2.HasWizard)
            {
                m_Log.WarnFormat("Wizard support required for template '{0}'", template.Name);
                return false;
            }

            var controller = m_CreateAndPlaceFeatureTool.InteractionController;
            controller.FeatureTemplate = template2;

            // Activating the create sub-tool starts placement with the template just assigned to
            // its controller.
            Manager.Activate(m_CreateAndPlaceFeatureTool);
            return true;
        }

        private void OnInteractionResult(InteractionResult interactionResult)
        {
           // Results of any other type are ignored. For a create result, each item is added to
           // ResultingFeatures and then passed to OnAfterNewObjectCreated, in order.
           var featResult = interactionResult as CreateAndLocateObjectOnNetworkInteractionResult;

            if (featResult == null)
                return;


            for (int i = 0; i < featResult.Items.Count; i++)
            {
                // The as-cast turns any item that is not a QuadriFeatureItem into null. That null
                // is still added and passed to the hook.
                var newFeature = featResult.Items[i] as QuadriFeatureItem;
                Options.ResultingFeatures.Add(newFeature);
                OnAfterNewObjectCreated(newFeature);
            }
        }

        #region Properties

        private static System.Windows.Forms.Control NovapointMainWindow
        {
            get
            {
                Process currentProcess = Process.GetCurrentProcess();
                return Control.FromHandle(currentProcess.MainWindowHandle);
            }
        }

        
        private IUserLog UserLog
        {
            get
            {
                // The logger is created on first use, for the runtime type rather than this base
                // class, and then cached for the instance's lifetime.
                if (m_UserLog == null)
                {
                    m_UserLog = ApplicationBase.GetUserLogger(GetType());
                }
                return m_UserLog;
            }
        }

        #endregion
    }
}
