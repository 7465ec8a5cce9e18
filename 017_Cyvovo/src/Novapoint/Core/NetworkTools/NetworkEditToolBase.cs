/*
 * Hosts a family of network editing sub-tools (edit, move node, split, sew, merge, connect,
 * disconnect, reverse, close, revert and the new-link tools) under one comprehensive tool, and
 * keeps their shared state in step with the network settings and the current selection.
 * SetupSubTools builds the sub-tools and wires them into a context menu interaction controller.
 * UpdateOptions then pushes the current date, model, selected ref link, quality codes and project
 * into them, both on entry and whenever options change. Enter and Exit bracket a session: they
 * save and later restore the model's undo and automatic validation state, record changes, and swap
 * in the tool's selection filter. Action methods build or validate topology and geometry on the
 * selected ref links, or on a whole project when nothing usable is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using log4net;

using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;
using Cyvovo.Novapoint.Core.Tools;

using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public abstract partial class NetworkEditToolBase : ComprehensiveTool, IContextHelp
    {
        #region members

        /// <summary>
        /// Sub-tool references are created in SetupSubTools. Most UpdateOption methods dereference
        /// them without null checks, so SetupSubTools must have run before UpdateOptions is called.
        /// </summary>
        protected EditNetworkTool m_editNetworkTool;
        protected MoveNodeAlongRefLinkTool m_moveNodeAlongRefLinkTool;
        protected EditLocationalTool m_editLocationalTool;
        protected SplitRefLinkPartTool m_splitRefLinkPartTool;
        protected SplitRefLinkTool m_splitRefLinkTool;
        protected SewRefLinkTool m_sewRefLinkTool;
        protected DisconnectTool m_disconnectTool;
        protected AssignRefLinkPartCloseTimeTool m_putHistoricallyTool;
        protected MergeRefLinkTool m_mergeRefLinkTool;
        protected SewRefLinkPartTool m_sewSegmentTool;
        protected ConnectTool m_connectTool;
        protected ReverseDirectionTool m_reverseDirectionTool;
        protected RevertRefLinkTool m_revertRefLinkTool;
        /// <summary>
        /// Passed unchanged to the EditRoadNetworkInteractionController constructor in
        /// SetupSubTools.
        /// </summary>
        private static int m_referenceFeatureTypeId = 532;
        /// <summary>
        /// Created once and reused for every activation. SetupSubTools and UpdateSubToolsList fill
        /// its tool slots, ActiveDefaultFSM activates it, and Exit deactivates it.
        /// </summary>
        private readonly NetworkContextMenuInteractionController m_contextMenuInteractionController = new NetworkContextMenuInteractionController();
        private ConnectDetailedRefLinkTool m_connectDetailedRefLinkTool;

        /// <summary>
        /// Filter built by SetupSelectionCondition and installed into SelectManager on Enter. It
        /// stays null, and null is what gets installed, until SetupSelectionCondition has been
        /// called.
        /// </summary>
        private BaseCondition m_selectionCondition;
        /// <summary>
        /// Whatever condition SelectManager held before Enter, so that Exit can put it back.
        /// </summary>
        private BaseCondition m_originalSelectionCondition;
        /// <summary>
        /// Reset to false on Enter and set by Confirm. Exit passes its negation to
        /// EndRecordChanges, so a session that never confirmed ends recording with true.
        /// </summary>
        private bool m_hasConfirmed;
        /// <summary>
        /// Re-entrancy guard for the selection-changed handler, set only while
        /// UpdateOptionCurrentRefLink runs from that handler.
        /// </summary>
        private bool m_updating;
        private IUserLog m_userLog;

        /// <summary>
        /// These two keep the model's automatic validation and undo state from before Enter, so
        /// that Exit can restore them.
        /// </summary>
        private bool m_modelIsUsingAutomaticValidation;
        private bool m_wasUndoActive;

        #endregion

        /// <summary>
        /// The settings are wrapped in a new NetworkEditToolOptions, which the Options property
        /// below casts back from the base options.
        /// </summary>
        public NetworkEditToolBase(NetworkSettingOptions networkSettings)
            : base(true, new NetworkEditToolOptions(networkSettings))
        {
        }

        public NetworkEditToolOptions Options => (NetworkEditToolOptions)base.Options;

        public override string ModusText { get { return Resources.ToolModus_NetworkEditTool; } }

        /// <summary>
        /// Uses the runtime type's full name, so each concrete subclass gets its own help ID
        /// without overriding this property.
        /// </summary>
        public string ContextHelpID
        {
            get { return GetType().FullName; }
        }

        /// <summary>
        /// Maps a selected item to the ref link it stands for. A ref link part yields its parent
        /// ref link, any other object is returned as is, and a null item yields null. The caller
        /// filters the results with OfType, so non-ref-link objects and nulls drop out there.
        /// </summary>
        private static object ExtractRefLink(SelectedItemBase selectedItemBase)
        {
            if (selectedItemBase is null)
                return null;

            QuadriRefLinkPart refLinkPart = selectedItemBase.ObjectItem as QuadriRefLinkPart;
            if (refLinkPart is null)
                return selectedItemBase.ObjectItem;

            return refLinkPart.RefLink;
        }

        /// <summary>
        /// The two helpers below accept null so that callers can pass an "as" cast result directly.
        /// A controller that is not a RefLinkEditingInteractionControllerBase is silently left
        /// unchanged.
        /// </summary>
        protected void UpdateOptionCurrentRefLink(RefLinkEditingInteractionControllerBase refLinkEditingInteractionCtrl, QuadriRefLink refLink)
        {
            if (refLinkEditingInteractionCtrl != null)
                refLinkEditingInteractionCtrl.CurrentRefLink = refLink;
        }

        protected void UpdateOptionCurrentDate(RefLinkEditingInteractionControllerBase refLinkEditingInteractionCtrl, QuadriDateTime date)
        {
            if (refLinkEditingInteractionCtrl != null)
                refLinkEditingInteractionCtrl.CurrentDate = date;
        }

        /// <summary>
        /// Chooses the first ref link found in the current selection, or null if there is none. For
        /// example, a selection of [node, part of link A, link B] gives A, because the part maps to
        /// its parent ref link. Five tools take the link directly and four take it through their
        /// interaction controllers. Null is also pushed, which clears the previous link when the
        /// selection is emptied.
        /// </summary>
        protected void UpdateOptionCurrentRefLink()
        {
            ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            IEnumerable<QuadriRefLink> coll = selection.Select(ExtractRefLink).OfType<QuadriRefLink>();
            QuadriRefLink currentRefLink = null;
            if (coll.Any())
                currentRefLink = coll.First();

            m_splitRefLinkPartTool.CurrentRefLink = currentRefLink;
            m_splitRefLinkTool.CurrentRefLink = currentRefLink;
            m_disconnectTool.CurrentRefLink = currentRefLink;
            m_connectTool.CurrentRefLink = currentRefLink;
            m_reverseDirectionTool.CurrentRefLink = currentRefLink;

            var mergeCtrl = m_mergeRefLinkTool.InteractionController as RefLinkEditingInteractionControllerBase;
            var sewSegmentCtrl = m_sewSegmentTool.InteractionController as RefLinkEditingInteractionControllerBase;
            var sewRefLinkCtrl = m_sewRefLinkTool.InteractionController as RefLinkEditingInteractionControllerBase;
            var putHistoricallyCtrl = m_putHistoricallyTool.InteractionController as RefLinkEditingInteractionControllerBase;

            UpdateOptionCurrentRefLink(mergeCtrl, currentRefLink);
            UpdateOptionCurrentRefLink(sewSegmentCtrl, currentRefLink);
            UpdateOptionCurrentRefLink(sewRefLinkCtrl, currentRefLink);
            UpdateOptionCurrentRefLink(putHistoricallyCtrl, currentRefLink);
        }

        /// <summary>
        /// Spreads the settings' current date to every new-link tool as its start date, to tools
        /// and controllers that expose CurrentDate, and to the locational editor as its modify
        /// date. The split tools are not given a date here.
        /// </summary>
        protected void UpdateOptionCurrentDate()
        {
            QuadriDateTime currentDate = Options.NetworkSettings.CurrentDate;
            foreach (NewLinkTool tool in Options.RefLinkTypeTools)
                tool.StartDate = currentDate;

            m_disconnectTool.CurrentDate = currentDate;
            m_connectTool.CurrentDate = currentDate;
            m_reverseDirectionTool.CurrentDate = currentDate;

            var mergeCtrl = m_mergeRefLinkTool.InteractionController as RefLinkEditingInteractionControllerBase;
            var sewSegmentCtrl = m_sewSegmentTool.InteractionController as RefLinkEditingInteractionControllerBase;
            var sewRefLinkCtrl = m_sewRefLinkTool.InteractionController as RefLinkEditingInteractionControllerBase;
            var putHistoricallyCtrl = m_putHistoricallyTool.InteractionController as RefLinkEditingInteractionControllerBase;

            UpdateOptionCurrentDate(mergeCtrl, currentDate);
            UpdateOptionCurrentDate(sewSegmentCtrl, currentDate);
            UpdateOptionCurrentDate(sewRefLinkCtrl, currentDate);
            UpdateOptionCurrentDate(putHistoricallyCtrl, currentDate);

            var editLocationalInteractionCtrl = m_editLocationalTool.InteractionController as EditLocationalObjectInteractionController;
            if (editLocationalInteractionCtrl != null)
            {
                editLocationalInteractionCtrl.ModifyDate = currentDate;
            }
        }

        /// <summary>
        /// Gives every sub-tool, including each new-link tool, the same model reference, so all
        /// edits in one session act on Options.CurrentModel.
        /// </summary>
        protected void UpdateOptionCurrentModel()
        {
            QuadriModel currentModel = Options.CurrentModel;
            foreach (NewLinkTool tool in Options.RefLinkTypeTools)
                tool.CurrentModel = currentModel;

            m_splitRefLinkPartTool.CurrentModel = currentModel;
            m_splitRefLinkTool.CurrentModel = currentModel;
            m_mergeRefLinkTool.CurrentModel = currentModel;
            m_sewRefLinkTool.CurrentModel = currentModel;
            m_sewSegmentTool.CurrentModel = currentModel;
            m_disconnectTool.CurrentModel = currentModel;
            m_connectTool.CurrentModel = currentModel;
            m_putHistoricallyTool.CurrentModel = currentModel;
            m_reverseDirectionTool.CurrentModel = currentModel;
            m_connectDetailedRefLinkTool.CurrentModel = currentModel;
            m_editNetworkTool.CurrentModel = currentModel;
            m_editLocationalTool.CurrentModel = currentModel;
            m_moveNodeAlongRefLinkTool.CurrentModel = currentModel;
            m_revertRefLinkTool.CurrentModel = currentModel;
        }

        /// <summary>
        /// Only the new-link tools receive the quality method and accuracy. The other sub-tools are
        /// not touched by this method.
        /// </summary>
        protected void UpdateOptionQualityCodes()
        {
            int method = Options.NetworkSettings.QualityCodesOption.QualityMethod;
            double accuracy = Options.NetworkSettings.QualityCodesOption.QualityAccuracy;
            foreach (NewLinkTool tool in Options.RefLinkTypeTools)
            {
                tool.QualityMethod = method;
                tool.QualityAccuracy = accuracy;
            }
        }

        private void UpdateOptionCurrentProject()
        {
            // Dereferences Options.CurrentModel.Project with no null check, so UpdateOptions needs
            // a current model.
            Utils.Utils.UpdateOptionCurrentProject(Tools, Options.CurrentModel.Project);
        }

        /// <summary>
        /// UpdateSubToolsList must run first. It recreates the new-link tools, and the steps after
        /// it then hand the date, model and quality codes to those fresh instances rather than to
        /// discarded ones.
        /// </summary>
        protected void UpdateOptions()
        {
            UpdateSubToolsList();
            UpdateOptionCurrentDate();
            UpdateOptionCurrentModel();
            UpdateOptionCurrentRefLink();
            UpdateOptionQualityCodes();
            UpdateGeometryOption();
            UpdateOptionCurrentProject();
            UpdateOptionToTool();
        }

        /// <summary>
        /// Called both from UpdateOptions and after the settings dialog is accepted, so a changed
        /// ring-curve setting reaches the edit controller without rebuilding the sub-tools. The
        /// null-conditional covers the case where SetupSubTools has not run yet.
        /// </summary>
        protected void UpdateOptionToTool()
        {
            var editNetworkInteractionCtrl = m_editNetworkTool?.InteractionController as EditRoadNetworkInteractionController;
            if (editNetworkInteractionCtrl != null)
            {
                editNetworkInteractionCtrl.AllowRingCurve = Options.NetworkSettings.TopologyOption.RingCurvesAllowed;
            }
        }

        /// <summary>
        /// Removes whatever tools RefLinkTypeTools holds at this moment, then builds a new set from
        /// templates. Each new tool is registered both as a sub-tool and as a context menu "new
        /// object" entry. The menu list is cleared first so that rebuilding does not leave
        /// duplicate entries.
        /// </summary>
        private void UpdateSubToolsList()
        {
            foreach (var oldTool in Options.RefLinkTypeTools)
            {
                RemoveSubTool(oldTool);
            }

            m_contextMenuInteractionController.NewObjectTools.Clear();
            var refLinkNewToolsFromTemplates = Options.InitRefLinkTypeToolsFromTemplates();
            foreach (var newTool in refLinkNewToolsFromTemplates)
            {
                m_contextMenuInteractionController.NewObjectTools.Add(newTool);
                AddSubTool(newTool);
            }
        }

        /// <summary>
        /// Any change to the options triggers a full refresh, including a rebuild of the new-link
        /// tools.
        /// </summary>
        protected override void Options_Changed(object sender, System.EventArgs e)
        {
            UpdateOptions();
        }

        /// <summary>
        /// Builds the fixed sub-tools in a set order and appends them to subTools. Several
        /// controllers take the settings' current date at construction; later date changes reach
        /// them only where UpdateOptionCurrentDate sets them again.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            NetworkEditToolOptions options = Options;
            QuadriDateTime currentDate = options.NetworkSettings.CurrentDate;

            //Edit
            m_editNetworkTool = new EditNetworkTool("Edit", Resources.ToolModus_EditTool, new EditRoadNetworkInteractionController(m_referenceFeatureTypeId)
            {
                AllowRingCurve = options.NetworkSettings.TopologyOption.RingCurvesAllowed
            });
            // The identifier strings passed as first arguments ("Edit", "Sew" and so on) are kept
            // as they stand; what uses them is not visible here.
            subTools.Add(m_editNetworkTool);

            m_moveNodeAlongRefLinkTool = new MoveNodeAlongRefLinkTool("MoveNodeAlongRefLink", RibbonResources.NetworkElements_MoveNodeAlongRefLink_Text, new MoveNodeAlongRefLinkInteractionController(currentDate));
            subTools.Add(m_moveNodeAlongRefLinkTool);

            m_editLocationalTool = new EditLocationalTool("EditLocational", RibbonResources.LocationFix_Text, new EditLocationalObjectInteractionController(currentDate));
            subTools.Add(m_editLocationalTool);

            //Connect detailedLine to RefLine
            m_connectDetailedRefLinkTool = new ConnectDetailedRefLinkTool("ConnectDetailedRefLinkTool", Resources.CONNECTED_DETAILEDREFLINK_TO_REFLINK, new ConnectDetailedRefLinkToRefLinkInteractionController());
            subTools.Add(m_connectDetailedRefLinkTool);

            //Split Refline part
            m_splitRefLinkPartTool = new SplitRefLinkPartTool("SplitRefLinkPart", Resources.ToolModus_SplitRefLinkPartTool);
            subTools.Add(m_splitRefLinkPartTool);
            m_splitRefLinkTool = new SplitRefLinkTool("SplitRefLink", Resources.ToolModus_SplitRefLinkTool);
            subTools.Add(m_splitRefLinkTool);

            //Sew ref link parts
            m_sewRefLinkTool = new SewRefLinkTool("Sew", Resources.ToolModus_SewTool, new SewRefLinkInteractionController());
            subTools.Add(m_sewRefLinkTool);

            //Disconnect
            m_disconnectTool = new DisconnectTool("Disconnect", Resources.ToolModus_DisconnectTool);
            subTools.Add(m_disconnectTool);

            //Close
            m_putHistoricallyTool = new AssignRefLinkPartCloseTimeTool("PutHistorically", Resources.ToolModus_PutHistoricallyTool, new AssignRefLinkPartCloseTimeInteractionController());
            subTools.Add(m_putHistoricallyTool);

            //Merge
            m_mergeRefLinkTool = new MergeRefLinkTool("Merge", Resources.ToolModus_MergeTool, new MergeRefLinkInteractionController());
            subTools.Add(m_mergeRefLinkTool);

            //Sew segments
            m_sewSegmentTool = new SewRefLinkPartTool("SewSegment", Resources.ToolModus_SewSegmentTool, new SewRefLinkPartInteractionController());
            subTools.Add(m_sewSegmentTool);

            //Connect
            m_connectTool = new ConnectTool("Connect", Resources.ToolModus_ConnectTool);
            subTools.Add(m_connectTool);

            //Reverse Direction
            m_reverseDirectionTool = new ReverseDirectionTool("ReverseDirection", Resources.ToolModus_ReverseDirectionTool);
            subTools.Add(m_reverseDirectionTool);

            m_revertRefLinkTool = new RevertRefLinkTool("RevertRefLink", RibbonResources.RevertRefLink_Text,
                new RevertRefLinkInteractionController(currentDate));
            subTools.Add(m_revertRefLinkTool);

            // Copies each interaction tool's modus text onto its controller. This covers every
            // InteractionTool in subTools, including any that were in the list before this method
            // added its own.
            foreach (InteractionTool tool in subTools.OfType<InteractionTool>())
                tool.InteractionController.ModusText = tool.ModusText;

            // Hands the sub-tools to the context menu controller, which uses them as the targets
            // for its menu commands.
            m_contextMenuInteractionController.EditNetworkTool = m_editNetworkTool;
            m_contextMenuInteractionController.EditLocationalTool = m_editLocationalTool;
            m_contextMenuInteractionController.MoveNodeTool = m_moveNodeAlongRefLinkTool;
            m_contextMenuInteractionController.ConnectNetworkTool = m_connectTool;
            m_contextMenuInteractionController.DisconnectNetworkTool = m_disconnectTool;
            m_contextMenuInteractionController.MergeRefLinkTool = m_mergeRefLinkTool;
            m_contextMenuInteractionController.SewRefLinksTool = m_sewRefLinkTool;
            m_contextMenuInteractionController.SewRefLinkPartsTool = m_sewSegmentTool;
            m_contextMenuInteractionController.SplitRefLinkTool = m_splitRefLinkTool;
            m_contextMenuInteractionController.SplitRefLinkPartTool = m_splitRefLinkPartTool;
            m_contextMenuInteractionController.ReverseDirectionTool = m_reverseDirectionTool;
            m_contextMenuInteractionController.PutHistoryTool = m_putHistoricallyTool;
            m_contextMenuInteractionController.RevertReflinkTool = m_revertRefLinkTool;
        }

        /// <summary>
        /// Activation also needs a current date that has been set. DateTime.MinValue, the default
        /// for an unset value, blocks activation, as does EnableButtons being false.
        /// </summary>
        public override bool CanActivate(ToolActivationArgs args)
        {
            bool validDateTime = Options.NetworkSettings.CurrentDate.DateTime != System.DateTime.MinValue;
            return base.CanActivate(args) && Options.EnableButtons && validDateTime;
        }

        /// <summary>
        /// Prompts only when the model has recorded changes. In that case cancelling goes ahead
        /// only if the dialog returns OK; closing it any other way returns false. With no recorded
        /// changes it returns true without asking.
        /// </summary>
        protected override bool QueryCancel()
        {
            if (Options.CurrentModel.HasRecordedChanges())
            {
                using (Form frmCancelTool = new FrmCancelTool())
                {
                    if (frmCancelTool.ShowDialog() != DialogResult.OK)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// UpdateOptions runs right after base.Enter, so the sub-tools see current settings before
        /// any interaction starts.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            UpdateOptions();

            QuadriModel model = Options.CurrentModel;
            if (model != null)
            {
                // Automatic validation is switched off for the session, and undo is forced on so
                // that each edit can be rolled back. Both previous values are saved first so that
                // Exit can restore them.
                m_modelIsUsingAutomaticValidation = model.Project.AutomaticValidation;
                model.Project.AutomaticValidation = false;

                m_wasUndoActive = model.IsUndoActive();
                model.ActivateUndo(true);
                model.BeginRecordChanges();
            }

            m_hasConfirmed = false;
            // Activates the context menu controller as the default interaction after giving it the
            // current model and date.
            ActiveDefaultFSM();

            SelectManager selectMgr = SelectManager.Instance;
            // The previous condition is saved before the tool's filter is installed. Items that no
            // longer satisfy the filter are then dropped from the selection. The handler is
            // attached last, so those changes made during setup do not trigger
            // UpdateOptionCurrentRefLink through it.
            m_originalSelectionCondition = selectMgr.SelectCondition;
            selectMgr.SelectCondition = m_selectionCondition;
            selectMgr.ClearUnselectableItems();
            selectMgr.CurrentSelectionChanged += SelectMgrCurrentSelectionChanged;
        }

        /// <summary>
        /// Undoes Enter in roughly reverse order: it detaches the handler, restores selection and
        /// interaction state, ends connection-line editing, then ends recording and restores undo
        /// and validation on the model.
        /// </summary>
        protected override void Exit()
        {
            base.Exit();
            SelectManager selectMgr = SelectManager.Instance;
            selectMgr.CurrentSelectionChanged -= SelectMgrCurrentSelectionChanged;
            // The saved condition is restored only if this tool's filter is still installed, so a
            // condition set meanwhile by someone else is left in place.
            if (selectMgr.SelectCondition == m_selectionCondition)
            {
                selectMgr.SelectCondition = m_originalSelectionCondition;
            }
            // Clearing after the handler is detached means emptying the selection does not push a
            // null ref link into the sub-tools.
            selectMgr.ClearCurrentSelection();

            ApplicationBase.Instance.InteractionManager.Deactivate(m_contextMenuInteractionController);
            TopologyNetworkManager.EndEditConnectionLines();

            QuadriModel model = Options.CurrentModel;
            if (model != null)
            {
                model.EndRecordChanges(!m_hasConfirmed);
                model.ActivateUndo(m_wasUndoActive);

                model.Project.AutomaticValidation = m_modelIsUsingAutomaticValidation;
            }
        }

        /// <summary>
        /// Validates the topology of the whole project, not just the selection, inside BeginUpdate
        /// and EndUpdate. An exception from validation is logged as an error rather than thrown.
        /// m_hasConfirmed is still set afterwards, so Exit treats the session as confirmed even
        /// when validation failed.
        /// </summary>
        protected override void Confirm()
        {
            QuadriModel model = Options.CurrentModel;

            model.BeginUpdate();
            try
            {
                UserLog.Clear();
                QuadriNetElementSet netElementSet = model.Project.GetCompleteNetElementSet();

                try
                {
                    TopologyNetworkManager.ValidateTopology(netElementSet, GetOptions());
                }
                catch (System.Exception ex)
                {
                    UserLog.Error(ex.Message);
                }
            }
            finally
            {
                model.EndUpdate();
            }

            m_hasConfirmed = true;
        }

        #region Setup

        /// <summary>
        /// Model and date are set before Activate, so the controller has them from its first event.
        /// </summary>
        protected void ActiveDefaultFSM()
        {
            m_contextMenuInteractionController.CurrentModel = Options.CurrentModel;
            m_contextMenuInteractionController.OperateDate = Options.NetworkSettings.CurrentDate;
            ApplicationBase.Instance.InteractionManager.Activate(m_contextMenuInteractionController);
        }

        #endregion

        #region SelectManager updating

        /// <summary>
        /// Ignores nested notifications while an update is running, and also ignores notifications
        /// when the tool has no activation args.
        /// </summary>
        private void SelectMgrCurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_updating)
                return;

            ToolActivationArgs args = CurrentActivationArgs;
            if (args == null)
                return;

            m_updating = true;
            UpdateOptionCurrentRefLink();
            m_updating = false;
        }

        #endregion

        /// <summary>
        /// Copies the geometry and topology settings into a fresh options object for
        /// TopologyNetworkManager. Angle settings are multiplied by PI/200, which treats them as
        /// gradians (400 per full circle) and converts them to radians; for example, 50 becomes
        /// 50·π/200 ≈ 0.785 rad. setMunicipality is always false. Subclasses can override this
        /// method to adjust the result.
        /// </summary>
        protected virtual TopologyNetworkManager.Options GetOptions()
        {
            return new TopologyNetworkManager.Options
            {
                checkEndNode = Options.NetworkSettings.GeometryOption.CheckEndNodes,

                testForRefLinkGeometryAngle = Options.NetworkSettings.GeometryOption.HasMinAngleBetwGeometry,
                testForObjectHeightDeviation = Options.NetworkSettings.GeometryOption.HasMaxVerticalDeltaBetwObjects,
                minimumAngleBetweenRefLinkGeometry = Options.NetworkSettings.GeometryOption.MinAngleBetwGeometry * System.Math.PI / 200.0, //argument is in radians
                maximumObjectHeightDeviation = Options.NetworkSettings.GeometryOption.MaxVerticalDeltaBetwObjects,
                hasMinimumRefLinkGeometricLength = Options.NetworkSettings.GeometryOption.HasMinGeometricLength,
                minimumRefLinkGeometricLength = Options.NetworkSettings.GeometryOption.MinGeometricLength,
                testIfRefLinkZIsMissing = Options.NetworkSettings.GeometryOption.AllCoordMustHaveZvalue,
                hasMinimumRefLinkGeometricLengthBetweenCoordinates = Options.NetworkSettings.GeometryOption.HasMinDistanceSubseqCoord,
                minimumRefLinkGeometricLengthBetweenCoordinates = Options.NetworkSettings.GeometryOption.MinDistanceSubseqCoord,
                testForRefLinkGeometryPlaneGap = Options.NetworkSettings.GeometryOption.HasMinAngleInXYplan,
                testForRefLinkGeometryHeightGap = Options.NetworkSettings.GeometryOption.HasMinAngleInZplan,
                testForRefLinkGeometryPlaneGapVariation = Options.NetworkSettings.GeometryOption.HasMaxAngleVariationInXYPlane,
                testForRefLinkGeometryHeightGapVariation = Options.NetworkSettings.GeometryOption.HasMaxAngleVariationInZPlane,
                maximumRefLinkPlaneAngle = Options.NetworkSettings.GeometryOption.MinAngleInXYplan * System.Math.PI / 200.0, //argument is in radians
                maximumRefLinkHeightAngle = Options.NetworkSettings.GeometryOption.MinAngleInZplan * System.Math.PI / 200.0, //argument is in radians
                maximumRefLinkPlaneAngleVariation = Options.NetworkSettings.GeometryOption.MaxAngleVariationInXYPlane * System.Math.PI / 200.0, //argument is in radians
                maximumRefLinkHeightAngleVariation = Options.NetworkSettings.GeometryOption.MaxAngleVariationInZPlane * System.Math.PI / 200.0, //argument is in radians
                testForRefLinkGeometryAscentAndDescent = Options.NetworkSettings.GeometryOption.HasSlopeLimit,
                maximumAscentAndDescent = Options.NetworkSettings.GeometryOption.SlopeLimit,
                testForRefLinkGeometryAscentAndDescentVariation = Options.NetworkSettings.GeometryOption.HasSlopeVariation,
                maximumAscentAndDescentVariation = Options.NetworkSettings.GeometryOption.SlopeVariationLimit,
                validateGeometryAgainstAreaOfInterestPolygon = Options.NetworkSettings.GeometryOption.ValidateGeometryAgainstAreaOfInterest,
                duplicatedGeometryMeanDistanceThreshold = Options.NetworkSettings.GeometryOption.DuplicatedGeometryMeanDistanceThreshold,
                duplicatedGeometryStandardDeviationThreshold = Options.NetworkSettings.GeometryOption.DuplicatedGeometryStandardDeviationThreshold,
                hasBufferZoneAroundEndNodes = Options.NetworkSettings.GeometryOption.HasBufferZone,
                bufferZoneAroundEndNodes = Options.NetworkSettings.GeometryOption.BufferZone,
                maxSnapDistance = Options.NetworkSettings.GeometryOption.MaxSnapDistance,
                hasMinimumDistanceBetweenObjects = Options.NetworkSettings.GeometryOption.HasMinDistanceBetwObjects,
                minimumDistanceBetweenObjects = Options.NetworkSettings.GeometryOption.MinDistanceBetwObjects,
                portSearchFactor = Options.NetworkSettings.TopologyOption.PortSearchFactor,
                autoMerge = Options.NetworkSettings.TopologyOption.SewNewLinks,
                connectNetworkLevels = Options.NetworkSettings.TopologyOption.ConnectNetworkLevel,
                fullGeometryCheck = Options.NetworkSettings.GeometryOption.HasFullGeometryCheck,
                setMunicipality = false,
                ringCurvesAllowed = Options.NetworkSettings.TopologyOption.RingCurvesAllowed,
                checkNodePlacement = Options.NetworkSettings.TopologyOption.CheckNodePlacement,
                nodePlacementTolerance = Options.NetworkSettings.TopologyOption.NodePlacementTolerance,
                testDuplicateNodes = Options.NetworkSettings.GeometryOption.HasDuplicateNodeThreshold,
                duplicateNodesBufferZone = Options.NetworkSettings.GeometryOption.DuplicateNodeThreshold,
            };
        }

        #region Actions

        /// <summary>
        /// Shows a wait cursor and restores the previous cursor in finally, even if saving throws.
        /// A backup is made if none exists, then the model is autosaved and its recorded changes
        /// are discarded, which also affects what Exit later ends.
        /// </summary>
        [ActionMethod("Quick save.", "Autosaves model and empties rollbacker.")]
        public void QuickSave()
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            QuadriModel model = Options.CurrentModel;
            try
            {
                Utils.Utils.MakeModelBackupIfNotFound(model);

                model.Autosave();
                model.DiscardRecordedChanges();
                UserLog.Info(Resources.ModelSavedOnApply);
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Builds topology at the current date for the selected ref links, or for a whole project
        /// when the selection yields nothing. The action may run only when AreNetElementsSelected
        /// returns true.
        /// </summary>
        [ActionMethod("Build the Topology", "Build the topology", AllowedToRunMethodName = nameof(AreNetElementsSelected))]
        public void ApplyChanges()
        {
            QuadriModel model = Options.CurrentModel;

            // Automatic validation is on only for the duration of the build. The finally block
            // sets it to false whether or not the build throws.
            model.Project.AutomaticValidation = true;

            model.BeginUpdate();
            try
            {
                UserLog.Clear();
                QuadriNetElementSet netElementSet = GetNetElementsToValidate(model);

                // BuildTopology's boolean result picks between the success and failure messages in
                // the user log.
                if (TopologyNetworkManager.BuildTopology(Options.NetworkSettings.CurrentDate, netElementSet, GetOptions()))
                {
                    UserLog.Info(Resources.TopologyBuilding_Successful);
                }
                else
                {
                    UserLog.Error(Resources.TopologyBuilding_Failed);
                }

                //unselect all
                SelectManager.Instance.ClearCurrentSelection();
            }
            finally
            {
                model.EndUpdate();

                model.Project.AutomaticValidation = false;
            }
        }

        /// <summary>
        /// Same selection-or-project scope as ApplyChanges, but it only validates geometry. Only
        /// success is logged here; a false result adds no message in this method.
        /// </summary>
        [ActionMethod("Validate Geometry", "Validates the geometry", AllowedToRunMethodName = nameof(AreNetElementsSelected))]
        public void ValidateGeometry()
        {
            QuadriModel model = Options.CurrentModel;
            model.BeginUpdate();
            try
            {
                UserLog.Clear();
                QuadriNetElementSet netElementSet = GetNetElementsToValidate(Options.CurrentModel);

                if (TopologyNetworkManager.ValidateGeometry(netElementSet, GetOptions()))
                {
                    UserLog.Info(Resources.GeometryValidation_Successful);
                }
            }
            finally
            {
                model.EndUpdate();
            }
        }

        /// <summary>
        /// Validates topology over the same scope as ValidateGeometry and, likewise, logs only on
        /// success.
        /// </summary>
        [ActionMethod("Validate Topology", "Validates the topology", AllowedToRunMethodName = nameof(AreNetElementsSelected))]
        public void ValidateTopology()
        {
            QuadriModel model = Options.CurrentModel;
            model.BeginUpdate();
            try
            {
                UserLog.Clear();
                QuadriNetElementSet netElementSet = GetNetElementsToValidate(Options.CurrentModel);

                if (TopologyNetworkManager.ValidateTopology(netElementSet, GetOptions()))
                {
                    UserLog.Info(Resources.TopologyValidation_Successful);
                }
            }
            finally
            {
                model.EndUpdate();
            }
        }

        /// <summary>
        /// The dialog edits a copy, so the live settings change only on OK. Any result other than
        /// OK or Cancel is taken as rejected input: an error is logged and the dialog reopens until
        /// the user accepts or cancels.
        /// </summary>
        [ActionMethod("Settings Dialog")]
        public void OpenSettingsDialog()
        {
            NetworkSettingOptions copyOption = new NetworkSettingOptions(Options.NetworkSettings);

            var frm = new FrmNetworkSettingsEditor(copyOption, enableTopologySetting: true, enableGeometrySetting: true, enableMergeSetting: true, enableNewRoadobjectSetting: false, enableCompletionSetting: false, enableQualityCodesSetting: false, enableFeatureControlSettings: false);
            var ret = frm.ShowDialog();
            while (ret != DialogResult.OK && ret != DialogResult.Cancel)
            {
                UserLog.Error("One or more setting values are out of limits and were not accepted.");
                ret = frm.ShowDialog();
            }
            if (ret == DialogResult.OK)
            {
                Options.NetworkSettings.Assign(copyOption);
                UpdateOptionToTool();
            }
        }

        /// <summary>
        /// Runs only when CanUndo returns true. A null model makes this a no-op.
        /// </summary>
        [ActionMethod("Undo", "", AllowedToRunMethodName = nameof(CanUndo))]
        public void Undo()
        {
            QuadriModel model = Options.CurrentModel;
            if (model != null)
            {
                //Remove previous selection before making undo, to avoid exception in SelectManager
                SelectManager.Instance.ClearCurrentSelection();
                model.Undo();
            }
        }

        #endregion

        #region Actions availability

        /// <summary>
        /// Returns true when no controller is active, or when the active controller is exactly
        /// NetworkContextMenuInteractionController. A subclass of that controller does not count,
        /// because the types are compared for equality.
        /// </summary>
        private bool IsActiveContextMenu()
        {
            var currentController = ApplicationBase.Instance.InteractionManager.ActiveController;
            if (currentController != null)
            {
                if (currentController.GetType() != typeof(NetworkContextMenuInteractionController))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Besides reporting availability, refreshes the undo action's tooltip with the name of the
        /// latest undoable operation. A standard text is used when the name is empty, and the
        /// tooltip is replaced only when its description differs. The action is looked up by the
        /// subclass-supplied UndoActionClassId.
        /// </summary>
        public bool CanUndo()
        {
            QuadriModel model = Options.CurrentModel;

            if (model == null)
                return false;

            ActionBase undoAction = ApplicationBase.Instance.ActionManager.Find(UndoActionClassId);
            string latestRollbackOperation = model.UndoGetOperationName();

            if (latestRollbackOperation == string.Empty)
                latestRollbackOperation = RibbonResources.UndoTooltip;

            if (undoAction.SuperToolTip.Description != latestRollbackOperation)
                undoAction.SuperToolTip = new SuperToolTip(RibbonResources.UndoToolTipTitle, latestRollbackOperation);

            return model.UndoHasRecordedChanges();
        }

        /// <summary>
        /// Availability check for the build and validate actions. It requires a current model, that
        /// the context menu controller is the active interaction (or that none is active), and
        /// CanApplyChange.
        /// </summary>
        public bool AreNetElementsSelected()
        {
            QuadriModel model = Options.CurrentModel;
            if (model == null)
                return false;

            if (!IsActiveContextMenu())
                return false;

            return CanApplyChange();
        }

        /// <summary>
        /// By default requires at least one selected ref link, or ref link part, belonging to the
        /// current model. Subclasses can override this rule.
        /// </summary>
        protected virtual bool CanApplyChange()
        {
            return SectionSetContainsAtLeastOneRefLink(Options.CurrentModel);
        }

        #region TopologyManager helpers

        /// <summary>
        /// Nodes are left out of the query. When the selection gives no net elements, for example
        /// when nothing is selected and the query is empty, the method falls back to the complete
        /// net element set of the project chosen by FindProjectToEdit.
        /// </summary>
        private static QuadriNetElementSet GetNetElementsToValidate(QuadriModel model)
        {
            var netElementQueryInformation = SelectionSetToNetElementQuery(model);
            var query = netElementQueryInformation.Value;
            query.SelectNodes = false;

            QuadriNetElementSet netElementSet = netElementQueryInformation.Key.GetNetElements(query, true);
            if (netElementSet.Count == 0)
            {
                return FindProjectToEdit(model).GetCompleteNetElementSet();
            }

            return netElementSet;
        }

        /// <summary>
        /// Collects ref links from the current model's selection, mapping ref link parts to their
        /// parent links. Items from other models are skipped. If a link and one of its parts are
        /// both selected, the link is added twice, because the list is not de-duplicated. The
        /// project returned is that of the first collected item, or the model's root project if
        /// none were collected.
        /// </summary>
        private static KeyValuePair<QuadriProjectBase, QuadriNetElementQuery> SelectionSetToNetElementQuery(QuadriModel model)
        {
            List<QuadriNetElementItem> selectedItems = new List<QuadriNetElementItem>();

            foreach (SelectedItemBase selectedItem in SelectManager.Instance.CurrentSelection)
            {
                QuadriRefLink refLink = selectedItem.ObjectItem as QuadriRefLink;
                if (refLink != null)
                {
                    //check if we want to include selection from all models
                    if(model == refLink.Model)
                        selectedItems.Add(refLink);
                }
                else
                {
                    QuadriRefLinkPart refLinkPart = selectedItem.ObjectItem as QuadriRefLinkPart;
                    if (refLinkPart != null && model == refLinkPart.Model)
                        selectedItems.Add(refLinkPart.RefLink);
                }
            }

            var project = selectedItems.Count == 0 ? model.Project : selectedItems[0].Project;
            //No selection returns empty query
            var netElementQuery = QuadriNetElementQuery.CreateInstanceQuery(selectedItems);

            return new KeyValuePair<QuadriProjectBase, QuadriNetElementQuery>(project, netElementQuery);
        }

        /// <summary>
        /// Returns true at the first ref link, or ref link part, that belongs to the given model. A
        /// selection with only foreign-model items or other objects returns false.
        /// </summary>
        private static bool SectionSetContainsAtLeastOneRefLink(QuadriModel model)
        {
            foreach (SelectedItemBase selectedItem in SelectManager.Instance.CurrentSelection)
            {
                var refLink = selectedItem.ObjectItem as QuadriRefLink;
                if (refLink != null)
                {
                    //verify that selection is made from the same model
                    if (model != refLink.Model)
                        continue;
                    return true;
                }

                var refLinkPart = selectedItem.ObjectItem as QuadriRefLinkPart;
                if (refLinkPart != null)
                {
                    //verify that selection is made from the same model
                    if (model == refLinkPart.Model)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks for the project to validate in the active data window. The first display whose
        /// query is a QuadriSubModelQuery and whose object set is a QuadriBaseSet supplies the
        /// project. Otherwise, including when the active window is not a DataWindow, the root
        /// project is used.
        /// </summary>
        private static QuadriProjectBase FindProjectToEdit(QuadriModel model)
        {
            QuadriProjectBase rootProject = model.Project;
            DataWindow activeDataWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as DataWindow;

            if (activeDataWindow == null)
                return rootProject;

            foreach (SourceDisplayDataPair dataPair in activeDataWindow.Data)
            {
                QuadriSubModelQuery query = dataPair.Display.Query as QuadriSubModelQuery;
                if (query != null)
                {
                    QuadriBaseSet set = dataPair.Display.ObjectSet as QuadriBaseSet;
                    if (set != null)
                        return set.Project;
                }
            }

            //default value - if something is wrong
            return rootProject;
        }

        #endregion TopologyManager helpers
        #endregion

        #region Selection condition

        /// <summary>
        /// Builds the filter installed on Enter: an item must be a net element item or a ref link
        /// part, AND must belong to the active model. When there is no active model, the model
        /// group has no subconditions. Call this before Enter so that m_selectionCondition is set.
        /// </summary>
        public void SetupSelectionCondition()
        {
            GroupCondition netElementCond = new GroupCondition() {Operator = BoolOperator.OR_Op};
            netElementCond.SubConditions.Add(new ObjectItemInheritsFromTypeCondition(typeof(QuadriNetElementItem)));
            netElementCond.SubConditions.Add(new ObjectItemTypeCondition(typeof(QuadriRefLinkPart)));

            GroupCondition modelCond = new GroupCondition() {Operator = BoolOperator.OR_Op};
            if (ApplicationBase.DataManager.ActiveModel != null)
                modelCond.SubConditions.Add(new ModelCondition(ApplicationBase.DataManager.ActiveModel.ModelId));

            GroupCondition andCond = new GroupCondition() {Operator = BoolOperator.AND_Op};
            andCond.SubConditions.Add(netElementCond);
            andCond.SubConditions.Add(modelCond);

            m_selectionCondition = andCond;
        }

        /// <summary>
        /// Each concrete tool names its undo action. CanUndo looks the action up by this ID and
        /// assumes it is found.
        /// </summary>
        protected abstract string UndoActionClassId { get; }

        /// <summary>
        /// The logger is created on first use for the runtime type and then cached in m_userLog.
        /// </summary>
        protected IUserLog UserLog { get { return m_userLog ?? (m_userLog = ApplicationBase.GetUserLogger(GetType())); } }

        #endregion
    }
}
