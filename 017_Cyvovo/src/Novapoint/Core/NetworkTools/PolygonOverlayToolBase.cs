/*
 * Runs an interactive polygon overlay between two feature selections, each chosen through its own
 * FeatureQueryTool sub-tool. The action methods pick a PolygonBooleanOperation on the shared
 * PolygonOverlayToolOptions, and changes to the options or to either layer set m_IsOptionsChanged.
 * Preview and Confirm both call PolygonMethod, which reruns both queries, deletes the previous
 * task result and has the overlay wrapper create features of the type given by StoredOnFeatureId.
 * Enter begins the transaction helper and Exit ends it and clears the options. Confirm commits,
 * publishes the resulting features as the task's result query and writes the layers, operation and
 * type into the task serializer, which InitializeOptions reads back later.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Base tool for polygon overlay operations between two polygon layers
    /// </summary>
    /// <seealso cref="Cyvovo.Novapoint.Core.Tools.TaskPerformerComprehensiveTool" />
    public abstract class PolygonOverlayToolBase : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Created on first use by the Log property; m_UserLog is created the same way by UserLog.
        /// </summary>
        private static ILog m_Log;
        private static IUserLog m_UserLog;

        /// <summary>
        /// Set by Options_Changed and by both layer handlers. PolygonMethod does nothing while it
        /// is false and clears it after each run, so a Preview followed by Confirm with no change
        /// in between does not run the overlay a second time.
        /// </summary>
        protected bool m_IsOptionsChanged;
        /// <summary>
        /// Begun in Enter, committed in Confirm and ended in Exit.
        /// </summary>
        private readonly ToolTransactionHelper m_ToolTransactionHelper;

        /// <summary>
        /// Sub-tool whose selection query supplies layer A; SetupSubTools registers it with the
        /// layer B tool.
        /// </summary>
        private readonly FeatureQueryTool m_PolygonLayerAQueryTool;
        private readonly FeatureQueryTool m_PolygonLayerBQueryTool;

        public override string ModusText
        {
            get { return Resources.ToolModus_PolygonOverlayTool; }
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            subTools.Add(m_PolygonLayerAQueryTool);
            subTools.Add(m_PolygonLayerBQueryTool);
        }

        /// <summary>
        /// Restores the tool from a saved task. The serializer must be a
        /// PolygonOverlayTaskSerializerBase, or the cast throws InvalidCastException.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            QuadriModel model = Helper.EnsureCurrentModel();
            Options.CurrentModel = model;
            PolygonOverlayToolOptions overlayOptions = Options;
            overlayOptions.BooleanOperation = PolygonBooleanOperation.None;
            PolygonOverlayTaskSerializerBase serializer = (PolygonOverlayTaskSerializerBase)taskSerializer;

            // EndUpdate sits in finally so the options do not stay in update mode if applying
            // either query throws.
            overlayOptions.BeginUpdate();
            try
            {
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.PolygonLayerA, m_PolygonLayerAQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.PolygonLayerB, m_PolygonLayerBQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
                overlayOptions.BooleanOperation = serializer.BooleanOperation;
                // This setter raises no change notification, unlike BooleanOperation and the two
                // layers.
                overlayOptions.StoredOnFeatureId = serializer.StoredOnFeatureId;
            }
            finally
            {
                overlayOptions.EndUpdate();
            }
        }

        /// <summary>
        /// Mirrors InitializeOptions: stores both selection queries, the operation and the target
        /// feature type id.
        /// </summary>
        private void SaveTask(PolygonOverlayTaskSerializerBase serializer)
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");
            PolygonOverlayToolOptions options = Options;
            serializer.PolygonLayerA = m_PolygonLayerAQueryTool.Options.SelectionQuery;
            serializer.PolygonLayerB = m_PolygonLayerBQueryTool.Options.SelectionQuery;
            serializer.BooleanOperation = options.BooleanOperation;
            serializer.StoredOnFeatureId = options.StoredOnFeatureId;
        }

        /// <summary>Gets the verb.</summary>
        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Update; }
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>The options.</value>
        public PolygonOverlayToolOptions Options
        {
            get { return (PolygonOverlayToolOptions)base.Options; }
        }

        /// <summary>
        /// Points both query sub-tools at the current model and clears the change flag. The overlay
        /// then runs only after a later option or layer change.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            QuadriModel model = Helper.EnsureCurrentModel();
            m_PolygonLayerAQueryTool.Options.CurrentModel = model;
            m_PolygonLayerBQueryTool.Options.CurrentModel = model;
            m_ToolTransactionHelper.Begin();
            m_IsOptionsChanged = false;
        }

        /// <summary>
        /// Ends the transaction before clearing operation, target type and both layers, so the next
        /// Enter starts blank; base.Exit runs last.
        /// </summary>
        protected override void Exit()
        {
            m_ToolTransactionHelper.End();
            Options.BooleanOperation = PolygonBooleanOperation.None;
            Options.StoredOnFeatureId = 0;
            Options.PolygonLayerA = null;
            Options.PolygonLayerB = null;
            base.Exit();
        }

        /// <summary>
        /// Queries whether cancel should be performed.
        /// </summary>
        /// <returns><c>true</c> if cancel should be performed; Otherwise <c>false</c></returns>
        protected override bool QueryCancel()
        {
            // The dialog appears only when the model has recorded edits. Any answer other than OK
            // refuses the cancel.
            if (Helper.EnsureCurrentModel().HasRecordedChanges())
            {
                FrmCancelTool cancelToolForm = new FrmCancelTool();
                if (cancelToolForm.ShowDialog() != DialogResult.OK)
                    return false;
            }
            return true;
        }

        public FeatureQueryTool PolygonLayerAQueryTool
        {
            get { return m_PolygonLayerAQueryTool; }
        }

        public FeatureQueryTool PolygonLayerBQueryTool
        {
            get { return m_PolygonLayerBQueryTool; }
        }

        /// <summary>
        /// Needs the base conditions, a chosen operation and a non-zero target feature type id.
        /// CanPreview checks only the last two.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (base.CanConfirm() && Options.BooleanOperation != PolygonBooleanOperation.None && Options.StoredOnFeatureId != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Confirms this instance.
        /// </summary>
        protected override void Confirm()
        {
            // Does nothing if the options are unchanged since the last Preview, so that preview's
            // result is what gets committed.
            PolygonMethod(Options.BooleanOperation, Options.StoredOnFeatureId);

            m_ToolTransactionHelper.Confirm();
            QuadriModel model = Helper.EnsureCurrentModel();
            // The committed features are published as an instance query over ResultingFeatures.
            Helper.EnsureTaskExecution(true).ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(Options.ResultingFeatures);
            PolygonOverlayTaskSerializerBase serializer = (PolygonOverlayTaskSerializerBase)Helper.TaskSerializer;
            SaveTask(serializer);
        }

        /// <summary>
        /// Throws on null and always clears the item's PolygonObject reference.
        /// </summary>
        protected void PrepareResultItem(Utils.PolygonResultItem resultItm)
        {
            if (resultItm == null) throw new ArgumentNullException("resultItm");

            if (resultItm.FeatureStatus == Utils.PolygonResultItem.Status.MERGE_FEATURE)
            {
                QuadriFeatureItem conf = resultItm.OriginalFeatureCopy;
            }

            resultItm.PolygonObject = null;
        }

        private void PolygonMethod(PolygonBooleanOperation operation, int featureTypeId)
        {
            if (!m_IsOptionsChanged)
                return;
            Cursor preservedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            QuadriModel model = Helper.EnsureCurrentModel();
            // Closes the current change recording and opens a new one before the overlay edits the
            // model.
            model.EndRecordChanges(true);
            model.BeginRecordChanges();
            // Both selections are evaluated again against the model on every run.
            QuadriFeatureSet polygonFeatureSetLayerA = m_PolygonLayerAQueryTool.Options.RunCurrentQuery(true);
            QuadriFeatureSet polygonFeatureSetLayerB = m_PolygonLayerBQueryTool.Options.RunCurrentQuery(true);
            QuadriFeatureSet resultFeatureSet = model.Project.GetEmptyFeatureSet();
            QuadriFeatureTypeSet writableTypeSet = model.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureTypeItem featureType = writableTypeSet.GetItemFromID(featureTypeId);
            // An unknown id throws here, before BeginUpdate, so no update is open and no earlier
            // result has been deleted.
            if (featureType == null)
            {
                throw new ArgumentException(String.Format("featureTypeId {0} not found in specified model.", featureTypeId), "featureTypeId");
            }

            model.BeginUpdate();
            try
            {
                // Deleting the previous task result first makes repeated Previews replace their
                // output instead of adding to it.
                ClearPreviousResults();

                // Lives in Core
                Cyvovo.Novapoint.Core.Modeler.PolygonOverlay.PolygonOverlayWrapper.PolygonOverlay(model, resultFeatureSet, polygonFeatureSetLayerA, polygonFeatureSetLayerB, Options.BooleanOperation, featureTypeId);

                // Rebuilt from the set the wrapper filled, reading items by index.
                Options.ResultingFeatures.Clear();
                for (int i = 0; i < resultFeatureSet.Count; i++)
                {
                    Options.ResultingFeatures.Add(resultFeatureSet.GetItem(i));
                }
            }
            catch (Exception e)
            {
                // The failure is written to the user log and swallowed, so Confirm still goes on
                // to commit and save the task.
                UserLog.Fatal("Fail in Polygon Overlay function", e);
            }
            finally
            {
                model.EndUpdate();
                // Keeps writableTypeSet reachable up to this point, since featureType was taken
                // from it.
                GC.KeepAlive(writableTypeSet);
                Cursor.Current = preservedCursor;
                // Cleared even after a failure, so the same options do not run again until
                // something changes.
                m_IsOptionsChanged = false;
            }
        }

        /// <summary>
        /// Bulk is offered when at least one of the two selections is non-empty.
        /// </summary>
        [ActionMethod(DefaultText="", AllowedToRunMethodName="CanStartMethod1Action")]
        public void Method1Action()
        {
            Options.BooleanOperation = PolygonBooleanOperation.Bulk;
        }

        public bool CanStartMethod1Action()
        {
            if (!m_PolygonLayerAQueryTool.Options.SelectionQuery.IsEmpty() || !m_PolygonLayerBQueryTool.Options.SelectionQuery.IsEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Split is offered only when both selections are non-empty.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartMethod2Action")]
        public void Method2Action()
        {
            Options.BooleanOperation = PolygonBooleanOperation.Split;
        }

        public bool CanStartMethod2Action()
        {
            if (!m_PolygonLayerAQueryTool.Options.SelectionQuery.IsEmpty() && !m_PolygonLayerBQueryTool.Options.SelectionQuery.IsEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Union is offered only when both selections are non-empty.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartMethod3Action")]
        public void Method3Action()
        {
            Options.BooleanOperation = PolygonBooleanOperation.Union;
        }

        public bool CanStartMethod3Action()
        {
            if (!m_PolygonLayerAQueryTool.Options.SelectionQuery.IsEmpty() && !m_PolygonLayerBQueryTool.Options.SelectionQuery.IsEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Subtract is offered when at least one selection is non-empty.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartMethod4Action")]
        public void Method4Action()
        {
            Options.BooleanOperation = PolygonBooleanOperation.Subtract;
        }

        public bool CanStartMethod4Action()
        {
            if (!m_PolygonLayerAQueryTool.Options.SelectionQuery.IsEmpty() || !m_PolygonLayerBQueryTool.Options.SelectionQuery.IsEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Also selects Bulk, but this action is offered only when both selections are non-empty.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartMethod5Action")]
        public void Method5Action()
        {
            Options.BooleanOperation = PolygonBooleanOperation.Bulk;
        }

        public bool CanStartMethod5Action()
        {
            if (!m_PolygonLayerAQueryTool.Options.SelectionQuery.IsEmpty() && !m_PolygonLayerBQueryTool.Options.SelectionQuery.IsEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Merge is offered only when both selections are non-empty.
        /// </summary>
        [ActionMethod(DefaultText = "", AllowedToRunMethodName = "CanStartMethod6Action")]
        public void Method6Action()
        {
            Options.BooleanOperation = PolygonBooleanOperation.Merge;
        }

        public bool CanStartMethod6Action()
        {
            if (!m_PolygonLayerAQueryTool.Options.SelectionQuery.IsEmpty() && !m_PolygonLayerBQueryTool.Options.SelectionQuery.IsEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Runs the same overlay as Confirm, but does not commit the transaction, publish a result
        /// query or save the task.
        /// </summary>
        [ActionMethod(DefaultText = "Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            PolygonMethod(Options.BooleanOperation, Options.StoredOnFeatureId);
        }

        public bool CanPreview()
        {
            if (Options.BooleanOperation != PolygonBooleanOperation.None && Options.StoredOnFeatureId != 0)
                return true;
            return false;
        }

        public bool CanRegister()
        {
            return true;
        }

        protected void RestoreData(PolygonOverlayTaskSerializerBase taskSerializer)
        {
        }

        protected void RemoveInteractionHandlers()
        {
        }

        /// <summary>
        /// Any options change marks the overlay stale. Unlike the layer handlers, it does not check
        /// the operation.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            m_IsOptionsChanged = true;
        }

        /// <summary>
        /// Without a current task result query nothing is deleted. Otherwise, every feature that
        /// query returns from the current model is removed.
        /// </summary>
        protected void ClearPreviousResults()
        {
            QuadriFeatureQuery resultQuery = Helper.CurrentTaskResultQuery;
            if (resultQuery == null)
                return;
            QuadriModel currentModel = Helper.EnsureCurrentModel();
            QuadriFeatureSet clearFeatures = currentModel.Project.GetFeatures(resultQuery, false);
            clearFeatures.DeleteFeatures();
        }

        /// <summary>
        /// Copies layer A's selection into the options, raises a change through LayersChanged and
        /// drops an operation that no longer fits; LayerB_Changed does the same for layer B.
        /// </summary>
        private void LayerA_Changed(object sender, EventArgs e)
        {
            Options.PolygonLayerA = m_PolygonLayerAQueryTool.Options.SelectionQuery;
            Options.LayersChanged = true;
            CheckResetMethod();
            m_IsOptionsChanged = true;
        }

        private void LayerB_Changed(object sender, EventArgs e)
        {
            Options.PolygonLayerB = m_PolygonLayerBQueryTool.Options.SelectionQuery;
            Options.LayersChanged = true;
            CheckResetMethod();
            m_IsOptionsChanged = true;
        }

        /// <summary>
        /// Example: A has features and B is empty, so Union, Merge, Split or Bulk becomes None
        /// while Subtract is kept. If either layer is null or both are empty, any operation becomes
        /// None.
        /// </summary>
        private void CheckResetMethod()
        {
            if (Options.PolygonLayerA == null || Options.PolygonLayerB == null)
            {
                Options.BooleanOperation = PolygonBooleanOperation.None;
                return;
            }
            if (Options.PolygonLayerA.IsEmpty() && Options.PolygonLayerB.IsEmpty())
            {
                Options.BooleanOperation = PolygonBooleanOperation.None;
                return;
            }
            if (Options.PolygonLayerA.IsEmpty() || Options.PolygonLayerB.IsEmpty())
            {
                if (Options.BooleanOperation == PolygonBooleanOperation.Bulk ||
                    Options.BooleanOperation == PolygonBooleanOperation.Split ||
                    Options.BooleanOperation == PolygonBooleanOperation.Union ||
                    Options.BooleanOperation == PolygonBooleanOperation.Merge)
                {
                    Options.BooleanOperation = PolygonBooleanOperation.None;
                }
            }
        }

        /// <summary>
        /// Looked up on first access and cached in the static field.
        /// </summary>
        private static ILog Log
        {
            get
            {
                return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
    }


}
