/*
 * Manages a session in which the user creates, edits and checks classification location features
 * on a network model. Enter saves the project's automatic validation and undo state and starts
 * change recording. It also loads features from the current task result into
 * Options.ResultingFeatures, swaps the selection condition and subscribes to data manager events
 * that keep that collection in step. Exit reverses these steps and ends recording with a flag that
 * depends on whether Confirm ran. New features come from the create-and-place subtool: the dialog
 * actions store parameters in m_InteractionResultData and a one-shot start delegate, and
 * OnInteractionResult runs that delegate and then writes codes, parent and names onto each placed
 * feature. Apply, Confirm and the refresh actions check ResultingFeatures for overlaps and
 * duplicate codes and report through user logs, while copy and paste move locational attributes
 * through a static list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using static Cyvovo.Novapoint.Core.NetworkTools.Utils.ModelUtil;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	/// <summary>
	/// Task performer that owns two subtools: one places new location features on the network and
	/// one edits the selected feature's locations. Its Options object carries the model, project,
	/// date and the ResultingFeatures collection that every validation and refresh action works on.
	/// </summary>
	public class ClassificationLocationTool : TaskPerformerComprehensiveTool
	{
		#region ClassificationLocationTool

		/// <summary>
		/// Created in SetupSubTools. ApplyNewLocationFeature, CreateSingleFeature and
		/// CreateMultipleFeatures each set its controller's FeatureType and flags before activating
		/// it, so the settings of the last activation stay in place until the next one.
		/// </summary>
		protected CreateAndPlaceFeatureFSMTool m_CreateAndPlaceFeatureTool;
		/// <summary>
		/// Edits the locational attributes of one feature; UpdateOptionCurrentFeature points its
		/// controller's Parent at a selected feature from ResultingFeatures.
		/// </summary>
		protected InteractionTool m_editObjectTool;
		/// <summary>
		/// Project setting saved in Enter before automatic validation is switched off. Exit
		/// restores it and only validates the result features when this was true.
		/// </summary>
		private bool m_modelIsUsingAutomaticValidation;
		/// <summary>
		/// Undo state as found in Enter, restored by Exit after recording ends.
		/// </summary>
		private bool m_wasUndoActive;
		/// <summary>
		/// Set only by a successful Confirm and reset in Enter. Exit uses it to pick the
		/// EndRecordChanges flag and to decide whether to validate.
		/// </summary>
		private bool m_hasConfirmed;
		/// <summary>
		/// Built once on the first Enter and reused on later entries. m_OriginalSelectionCondition
		/// keeps whatever condition was installed before, so Exit can put it back.
		/// </summary>
		private BaseCondition m_SelectionCondition;
		private BaseCondition m_OriginalSelectionCondition;
		/// <summary>
		/// Re-entrancy guard for SelectMgrCurrentSelectionChanged.
		/// </summary>
		private bool m_Updating;
		/// <summary>
		/// Both activation flags follow the create subtool's IsActive. While either is true,
		/// CanStandardFeatures and CanCustomizedFeatures return false.
		/// </summary>
		private bool m_bStandardToolIsActivating;
		private bool m_bCustomizedToolIsActivating;
		/// <summary>
		/// True while Apply or RefreshClassificationFeatures change features, so
		/// DataManager_ObjectsUpdated does not react to the tool's own updates.
		/// </summary>
		private bool m_updateByThisTool;
		/// <summary>
		/// Context menu controller that Enter wires to the current model, project, date and edit
		/// tool and activates; Exit deactivates it.
		/// </summary>
		protected RoadObjectContextMenuInteractionController m_ContextMenuInteractionController = new RoadObjectContextMenuInteractionController();

		private static readonly ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Construction

		public ClassificationLocationTool()
			: base(new ClassificationLocationToolOptions(), false)
		{
		}

		#endregion Construction

		/// <summary>
		/// InitializeOptions and Confirm both cast the serializer to
		/// ClassificationLocationTaskSerializer, so this override must keep returning that type.
		/// </summary>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new ClassificationLocationTaskSerializer();
		}

		/// <summary>
		/// Loads the default location feature codes and their descriptions from the stored task
		/// into the options. Confirm writes the same two values back, so settings edited during the
		/// session survive confirmation.
		/// </summary>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			ClassificationLocationTaskSerializer locationTaskSerializer = (ClassificationLocationTaskSerializer)taskSerializer;
			var options = this.Options;

			options.DefaultLocationFeatureCodes = locationTaskSerializer.DefaultLocationFeatureCodes;
			options.DefaultLocationFeatureDecriptions = locationTaskSerializer.DefaultLocationFeatureDescriptions;
		}

		public override TaskPerformerVerb Verb
		{
			get { return TaskPerformerVerb.Perform; }
		}

		/// <summary>
		/// Typed view of the base options; the cast assumes the base holds the
		/// ClassificationLocationToolOptions passed in by the constructor.
		/// </summary>
		public ClassificationLocationToolOptions Options
		{
			get { return (ClassificationLocationToolOptions)base.Options; }
		}

		/// <summary>
		/// Builds the two subtools in order: the create tool and then the edit tool.
		/// OnInteractionResult is registered as the create controller's callback, so every finished
		/// placement returns through it.
		/// </summary>
		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			var interactionResultCallback = new InteractionResultDelegate(OnInteractionResult);
			var interactionController = new CreateAndLocateObjectOnNetworkInteractionController(interactionResultCallback);
			// Reference feature type 0 with location included. Default attributes are not filled
			// here because OnInteractionResult and the start delegates write codes and names
			// themselves. A new object is deleted if the user cancels or it gets no extent.
			interactionController.ReferenceFeatureTypeId = 0;
			interactionController.IncludeLocation = true;
			interactionController.FillDefaultAttribute = false;
			interactionController.FilterSnapableObjectByVisibility = true;
			interactionController.DeleteNewObjectIfUserCancel = true;
			interactionController.DeleteNewObjectIfNoExtent = true;
			m_CreateAndPlaceFeatureTool = new CreateAndPlaceFeatureFSMTool("CreateAndPlaceFeatureTool",
				Resources.ToolModus_NewClassifyObject, interactionController);

			subTools.Add(m_CreateAndPlaceFeatureTool);
			// Lets the tool track when the create subtool starts or stops, which drives the two
			// activation flags.
			m_CreateAndPlaceFeatureTool.IsActiveChanged += OnCreateAndPlaceFeatureToolIsActiveChanged;

			// The edit controller receives the options date at construction time;
			// UpdateOptionCurrentDate later overwrites its ModifyDate.
			var editObjectInteractionController = new EditLocationalObjectInteractionController(this.Options.CurrentDate);
			editObjectInteractionController.IncludeLocation = true;
			editObjectInteractionController.ReferenceFeatureTypeId = 0;
			m_editObjectTool = new InteractionTool("Edit", Resources.ToolModus_EditClassifyObject,
				editObjectInteractionController);

			subTools.Add(m_editObjectTool);

			// Each subtool that is an InteractionTool, including any already in the list, passes
			// its modus text to its controller.
			foreach (var innerTool in subTools.OfType<InteractionTool>())
			{
				innerTool.InteractionController.ModusText = innerTool.ModusText;
			}
		}

		/// <summary>
		/// base.Enter runs first, then the model is stored in Options before
		/// UpdateOptionCurrentModel reads it back for the subtools and project-based controllers.
		/// </summary>
		protected override void Enter()
		{
			base.Enter();

			var model = this.Helper.EnsureCurrentModel();

			this.Options.CurrentModel = model;
			// Reset for each session, so a Confirm from an earlier run cannot change how this
			// session's Exit ends recording.
			m_hasConfirmed = false;

			m_bCustomizedToolIsActivating = false;
			m_bStandardToolIsActivating = false;
			m_updateByThisTool = false;

			// These three calls push the options date to both controllers, the model and its
			// project to the subtools, and the current selection to the edit controller.
			UpdateOptionCurrentDate();
			UpdateOptionCurrentModel();
			UpdateOptionCurrentFeature();

			if (model != null)
			{
				// Automatic validation is switched off for the whole session; Exit restores the
				// saved value and may validate the result features in one pass.
				m_modelIsUsingAutomaticValidation = ((QuadriProjectBase)model.Project).AutomaticValidation;
				((QuadriProjectBase)model.Project).AutomaticValidation = false;

				// Undo is forced on and change recording starts here; Exit ends the recording and
				// restores the saved undo state.
				m_wasUndoActive = model.IsUndoActive();
				model.ActivateUndo(true);
				model.BeginRecordChanges();

				this.m_CreateAndPlaceFeatureTool.CurrentModel = model;
				m_editObjectTool.CurrentModel = model;

				// Features already produced by this task, found through its result query, join
				// ResultingFeatures so that validation, Apply and refresh also cover them.
				var resultQuery = this.Helper.CurrentTaskResultQuery;

				if (resultQuery != null)
				{
					var resulttingFeatures = Options.CurrentProject.GetFeatures(resultQuery, true);
					if (resulttingFeatures != null)
					{
						for (int i = 0; i < resulttingFeatures.Count; i++)
						{
							var feature = resulttingFeatures.GetItemFromIndex(i);
							this.Options.ResultingFeatures.Add(feature);
						}
					}
				}
			}

			// The condition is an Or of two And groups: the item inherits from QuadriFeatureItem,
			// or it matches the active model's id. The model part uses the active model at the
			// first Enter only, because later entries reuse the stored condition.
			if (m_SelectionCondition == null)
			{
				var classCondition = new GroupCondition();
				classCondition.Operator = BoolOperator.And;
				classCondition.SubConditions.Add(new ObjectItemInheritsFromTypeCondition(typeof(QuadriFeatureItem)));

				var modelCondition = new GroupCondition();
				modelCondition.Operator = BoolOperator.And;

				if (ApplicationBase.DataManager.ActiveModel != null)
				{
					modelCondition.SubConditions.Add(new ModelCondition(ApplicationBase.DataManager.ActiveModel.ModelId));
				}

				var conditionGroup = new GroupCondition();
				conditionGroup.Operator = BoolOperator.Or;
				conditionGroup.SubConditions.Add(classCondition);
				conditionGroup.SubConditions.Add(modelCondition);

				m_SelectionCondition = conditionGroup;
			}

			// The previous condition is saved before it is replaced. ClearUnselectableItems then
			// runs against the new condition.
			var selectManager = SelectManager.Instance;
			m_OriginalSelectionCondition = selectManager.SelectCondition;
			selectManager.SelectCondition = m_SelectionCondition;
			selectManager.ClearUnselectableItems();
			selectManager.CurrentSelectionChanged += SelectMgrCurrentSelectionChanged;

			m_ContextMenuInteractionController.CurrentModel = this.Options.CurrentModel;
			m_ContextMenuInteractionController.CurrentProject = this.Options.CurrentProject;
			m_ContextMenuInteractionController.EditObjectTool = m_editObjectTool;
			m_ContextMenuInteractionController.OperateDate = this.Options.CurrentDate;
			m_ContextMenuInteractionController.ReferenceFeatureTypeId = 0;
			// A wider intersection distance of 12.0 applies while the tool is active; Exit
			// restores the default distance.
			OsgEditionHelper.SetIntersectionDistance(12.0);

			ApplicationBase.Instance.InteractionManager.Activate(m_ContextMenuInteractionController);
			// These subscriptions keep ResultingFeatures in step with objects added, removed or
			// updated anywhere in the data manager. Exit removes each of them.
			ApplicationBase.DataManager.ObjectsRemoved += DataManager_ObjectsRemoved;
			ApplicationBase.DataManager.ObjectsAdded += DataManager_ObjectsAdded;
			ApplicationBase.DataManager.ObjectsUpdated += DataManager_ObjectsUpdated;

			ClassificationConfig.CheckForConfig(model);
		}

		/// <summary>
		/// Features updated from outside this tool's own Apply and refresh runs join
		/// ResultingFeatures; non-feature objects are ignored.
		/// </summary>
		private void DataManager_ObjectsUpdated(object sender, ObjectModelEventArgs e)
		{
			if (m_updateByThisTool)
				return;
			foreach (var obj in e.ObjectCollection)
			{
				var item = obj as QuadriFeatureItem;
				if (item != null)
					this.Options.ResultingFeatures.Add(item);
			}
		}

		/// <summary>
		/// Every added feature joins ResultingFeatures, whether or not this tool created it.
		/// </summary>
		private void DataManager_ObjectsAdded(object sender, ObjectModelEventArgs e)
		{
			foreach (var obj in e.ObjectCollection)
			{
				var item = obj as QuadriFeatureItem;
				if (item != null)
					this.Options.ResultingFeatures.Add(item);
			}
		}

		/// <summary>
		/// Removed features leave ResultingFeatures, so later validation does not touch deleted
		/// items.
		/// </summary>
		private void DataManager_ObjectsRemoved(object sender, ObjectModelEventArgs e)
		{
			foreach (var obj in e.ObjectCollection)
			{
				var item = obj as QuadriFeatureItem;
				if (item != null)
					this.Options.ResultingFeatures.Remove(item);
			}
		}

		/// <summary>
		/// Unsubscribes and restores state in roughly the reverse order of Enter, and calls
		/// base.Exit last.
		/// </summary>
		protected override void Exit()
		{
			var selectManager = SelectManager.Instance;
			selectManager.CurrentSelectionChanged -= SelectMgrCurrentSelectionChanged;
			// The original condition comes back only if nothing else has replaced ours in the
			// meantime.
			if (selectManager.SelectCondition == m_SelectionCondition)
			{
				selectManager.SelectCondition = m_OriginalSelectionCondition;
			}
			selectManager.ClearCurrentSelection();

			ApplicationBase.Instance.InteractionManager.Deactivate(m_ContextMenuInteractionController);
			ApplicationBase.DataManager.ObjectsRemoved -= DataManager_ObjectsRemoved;
			ApplicationBase.DataManager.ObjectsAdded -= DataManager_ObjectsAdded;
			ApplicationBase.DataManager.ObjectsUpdated -= DataManager_ObjectsUpdated;

			var model = this.Options.CurrentModel;
			if (model != null)
			{
				// A confirmed session ends recording with false and an unconfirmed one with true;
				// this is the only difference between the two paths.
				if (m_hasConfirmed)
				{
					model.EndRecordChanges(false);
				}
				else
				{
					model.EndRecordChanges(true);
				}
				// Undo and validation settings are restored only after recording has ended.
				model.ActivateUndo(m_wasUndoActive);
				((QuadriProjectBase)model.Project).AutomaticValidation = m_modelIsUsingAutomaticValidation;

				// Runs a single validation pass over all result features, but only when the
				// project had automatic validation on, the session was confirmed and at least one
				// feature exists. The out flag from ValidateFeatures is not used.
				if (m_modelIsUsingAutomaticValidation && m_hasConfirmed && this.Options.ResultingFeatures.Count > 0)
				{
					var objectSet = ((QuadriProjectBase)model.Project).GetEmptyFeatureSet();

					foreach (var feature in this.Options.ResultingFeatures)
					{
						objectSet.AddItem(feature);
					}

					bool directBroadcastToClients;
					objectSet.ValidateFeatures(false, true, out directBroadcastToClients);
				}
			}

			OsgEditionHelper.SetIntersectionDistance(OsgEditionHelper.GetDefaultIntersectionDistance());

			base.Exit();
		}

		/// <summary>
		/// Both controllers are reached through as-casts and skipped when they are of another type.
		/// The edit controller gets the date as ModifyDate and the create controller as
		/// CurrentDate.
		/// </summary>
		protected void UpdateOptionCurrentDate()
		{
			var currentDate = Options.CurrentDate;

			var creatTool = this.m_CreateAndPlaceFeatureTool.InteractionController as CreateAndLocateObjectOnNetworkInteractionController;
			var editobjectInterationController = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;

			if (editobjectInterationController != null)
				editobjectInterationController.ModifyDate = currentDate;

			if (creatTool != null)
				creatTool.CurrentDate = currentDate;
		}

		/// <summary>
		/// Runs only while the tool has activation arguments. The m_Updating flag stops a nested
		/// call from entering UpdateOptionCurrentFeature again.
		/// </summary>
		private void SelectMgrCurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_Updating)
				return;

			if (this.CurrentActivationArgs != null)
			{
				m_Updating = true;
				UpdateOptionCurrentFeature();
				m_Updating = false;
			}
		}
		/// <summary>
		/// Gives both subtools the options model, then passes that model's project (or null when
		/// there is no model) to every project-based controller.
		/// </summary>
		protected void UpdateOptionCurrentModel()
		{
			var currentModel = this.Options.CurrentModel;

			m_editObjectTool.CurrentModel = currentModel;
			m_CreateAndPlaceFeatureTool.CurrentModel = currentModel;
			UpdateOptionCurrentProject(currentModel?.Project);
		}

		/// <summary>
		/// Walks this.Tools and sets the project on every InteractionTool whose controller derives
		/// from ProjectBasedInteractionControllerBase; any other tool is left as it is.
		/// </summary>
		protected void UpdateOptionCurrentProject(QuadriProject quadriProject)
		{
			foreach (var innerTool in this.Tools)
			{
				var innerInteractionTool = innerTool as InteractionTool;
				var projectBasedInteractionController = innerInteractionTool?.InteractionController as ProjectBasedInteractionControllerBase;

				if (projectBasedInteractionController != null)
				{
					projectBasedInteractionController.CurrentProject = quadriProject;
				}
			}
		}

		/// <summary>
		/// Picks the first selected feature that is also in ResultingFeatures, so the edit tool
		/// only edits features of this task. Example: if the selection is A then B and only B is a
		/// result feature, Parent becomes B. With no match, Parent and CurrentModel become null.
		/// </summary>
		protected void UpdateOptionCurrentFeature()
		{
			var featureItems = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>();
			QuadriFeatureItem selectedfeature = null;
			foreach (var item in featureItems)
			{
				if (Options.ResultingFeatures.Contains(item))
				{
					selectedfeature = item;
					break;
				}
			}

			var editObjectInteractionController = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;
			if (editObjectInteractionController != null)
			{
				editObjectInteractionController.Parent = selectedfeature;
				editObjectInteractionController.CurrentModel = selectedfeature?.Model;
			}
		}

		/// <summary>
		/// Returns false without changes when the config has no location feature for this feature
		/// type. Otherwise it writes the default code when one exists, then sets the parent,
		/// localisation name, source and phase, and returns true.
		/// </summary>
		private bool UpdateLocationFeatureAttribute(QuadriFeatureItem f, ClassificationConfig config)
		{
			const string parentAttributeName = "Parent";

			var locFeatureInfo = config.FindLocationFeature(f.FeatureTypeId, false);
			if (locFeatureInfo == null)
				return false;

			//set code property, if figured out
			string defaultCode;
			// The default code is written only when the options hold a code for this feature type
			// and the config names a non-zero code attribute.
			if (Options.DefaultLocationFeatureCodes != null && Options.DefaultLocationFeatureCodes.TryGetValue(f.FeatureTypeId, out defaultCode) && locFeatureInfo.CodeAttrTypeId != 0)
			{
				var attrSet = f.Attributes;

				QuadriBaseAttribute attr;
				// A missing code attribute is created only if the feature type defines that
				// attribute type. If neither the instance nor the type has it, attr stays null and
				// a warning is logged instead.
				if (!attrSet.TryGetAttribute(locFeatureInfo.CodeAttrTypeId, out attr) && f.FeatureType.AttributeTypes.Find(locFeatureInfo.CodeAttrTypeId) != null)
				{
					attr = attrSet.CreateNewAttribute(locFeatureInfo.CodeAttrTypeId);
				}

				if (attr != null)
					attr.SetValue(defaultCode);
				else
					UserLogManager.GetLogger("CreateLocFeature").WarnFormat(Resources.CannotSetAttribute, locFeatureInfo.CodeAttrTypeId, f);
			}

			//setting parent
			if (CoClass.SetParentBySegment(f, 0, null, parentAttributeName, true) == CoClass.ErrorCode.ParentNotFound)
			{
				// A missing parent is logged as a warning only; the localisation name, source and
				// phase are still set afterwards.
				UserLogManager.GetLogger("SetParent").Warn(new UserLogItem(int.MaxValue, Resources.CannoFindParent) { Item = f });
			}

			//setting location name.
			CoClass.UpdateLocalisationName(f, parentAttributeName, config.LocalisationIndication, config.CategoriesDivider, config.GetCoClassLocInfo());

			ModelUtil.SetCoClassSource(f, null, locFeatureInfo, Options.GetDefCodeDescription(f.FeatureTypeId));
			ModelUtil.SetPhase(f);
			return true;
		}

		/// <summary>
		/// Both flags take the subtool's state, so they clear together when it deactivates, even
		/// after StandardFeatures has set only the standard flag.
		/// </summary>
		private void OnCreateAndPlaceFeatureToolIsActiveChanged(object sender, EventArgs e)
		{
			m_bStandardToolIsActivating = m_CreateAndPlaceFeatureTool.IsActive;
			m_bCustomizedToolIsActivating = m_CreateAndPlaceFeatureTool.IsActive;
		}

		/// <summary>
		/// Callback for every finished placement. It ignores other result types and returns without
		/// changes when the model has no classification config.
		/// </summary>
		private void OnInteractionResult(InteractionResult interactionResult)
		{
			var placeNetworkResult = interactionResult as CreateAndLocateObjectOnNetworkInteractionResult;
			if (placeNetworkResult == null)
				return;

			var model = Options.CurrentModel;
			var config = ClassificationConfig.GetConfig(model);
			if (config == null)
				return;

			try
			{
				// The model update starts before the start delegate runs, so the single or
				// multiple handler and the per-item attribute update happen inside one
				// BeginUpdate/EndUpdate pair. The finally block closes it even if either step
				// throws.
				model.BeginUpdate();
				m_StartInteractionResultDelegate?.Invoke(interactionResult);

				for (int i = 0; i < placeNetworkResult.Items.Count; i++)
				{
					var item = placeNetworkResult.Items[i] as QuadriFeatureItem;
					if (item != null)
					{
						// Each placed feature is added to ResultingFeatures before its attributes
						// are updated; the start delegate has already run for it at this point.
						Options.ResultingFeatures.Add(item);
						UpdateLocationFeatureAttribute(item, config);
					}
				}
			}
			finally
			{
				m_EndInteractionResultDelegate?.Invoke(interactionResult);
				model.EndUpdate();
			}
		}

		#endregion ClassificationLocationTool

		#region Command Reaction

		#region Standard Features

		/// <summary>
		/// Lets the user pick a standard classification node and then create one feature from it or
		/// a set of space features. Nothing happens while the create subtool is active or if any
		/// dialog is cancelled.
		/// </summary>
		[ActionMethod("StandardFeatures", "", AllowedToRunMethodName = "CanStandardFeatures")]
		public void StandardFeatures()
		{
			if (m_bStandardToolIsActivating)
				return;

			var figConfig = ClassificationConfig.GetConfig(Options.CurrentModel);
			StandardLocationObjectsDialog selectLocationFeature = new StandardLocationObjectsDialog(figConfig);
			selectLocationFeature.Config = figConfig;

			if (selectLocationFeature.ShowDialog() != DialogResult.OK)
				return;

			var createFeatureSelection = selectLocationFeature.CreateFeatureSelection;
			if (createFeatureSelection == StandardLocationObjectsDialog.CreateFeatureSelectionEnum.Single)
			{
				var selectedNodeStandardLocationObjects = selectLocationFeature.GetSelectedNode();
				// Only space nodes ask for a side position; other nodes use
				// QuadriSidePosition.None.
				var isSpace = selectedNodeStandardLocationObjects.categoryEnum == GenericClassificationNodeCategory.Space;

				RunningNumberDialog runningNumberDialog = new RunningNumberDialog(isSpace);
				// Repeats the running number dialog until CreateSingleFeature returns true; it
				// returns true on each of its paths, so the first OK ends the loop. Cancelling
				// leaves without creating anything.
				while (runningNumberDialog.ShowDialog() == DialogResult.OK)
				{
					// Set before the subtool activates so CanStandardFeatures turns false at once;
					// OnCreateAndPlaceFeatureToolIsActiveChanged later replaces the value.
					m_bStandardToolIsActivating = true;
					var sidePos = isSpace ? runningNumberDialog.GetSidePosition() : QuadriSidePosition.None;
					var selectedNode = selectedNodeStandardLocationObjects;
					var runningNum = runningNumberDialog.GetRunningNumber();
					if (CreateSingleFeature(selectedNode, runningNum.Value, sidePos))
						break;
				}
			}
			else if (createFeatureSelection == StandardLocationObjectsDialog.CreateFeatureSelectionEnum.Multiple)
			{
				// All values from the lanes dialog, including the segment length, go unchanged to
				// CreateMultipleFeatures, which stores them for
				// OnStartInteractionResultMultipleFeatures.
				var createMultipleFeaturesDialog = new CreateMultipleFeaturesDialog();
				if (createMultipleFeaturesDialog.ShowDialog() == DialogResult.OK)
				{
					m_bStandardToolIsActivating = true;
					CreateMultipleFeatures(selectLocationFeature.GetSelectedNode(), createMultipleFeaturesDialog.IncreasingRNToNorth,
						createMultipleFeaturesDialog.NumberOfNorthboundLanes, createMultipleFeaturesDialog.NumberOfSouthboundLanes,
						createMultipleFeaturesDialog.CodeForBothDirection, createMultipleFeaturesDialog.codeForNorthDirection,
						createMultipleFeaturesDialog.CodeForSouthDirection, createMultipleFeaturesDialog.MiddleDigit,
						createMultipleFeaturesDialog.SegmentLength);
				}
			}
		}

		/// <summary>
		/// Available only when the create subtool is inactive and the current model has a
		/// classification config.
		/// </summary>
		public bool CanStandardFeatures()
		{
			return m_bStandardToolIsActivating == false && m_bCustomizedToolIsActivating == false && ClassificationConfig.HasConfig(this.Options.CurrentModel);
		}

		#endregion Standard Features

		#region Customized Features

		[ActionMethod("CustomizedFeatures", "", AllowedToRunMethodName = "CanCustomizedFeatures")]
		public void CustomizedFeatures()
		{
		}

		/// <summary>
		/// Same condition as CanStandardFeatures.
		/// </summary>
		public bool CanCustomizedFeatures()
		{
			return m_bStandardToolIsActivating == false && m_bCustomizedToolIsActivating == false && ClassificationConfig.HasConfig(this.Options.CurrentModel);
		}

		/// <summary>
		/// Prepares the create subtool for the configured feature type and activates it. Returns
		/// false when there is no project or the type is unknown. No start delegate is set on this
		/// path.
		/// </summary>
		public bool ApplyNewLocationFeature(ClassificationLocationFeature locFeatureInfo)
		{
			var currentProject = this.Options.CurrentProject;
			if (currentProject == null)
				return false;

			var featureTypes = currentProject.FeatureTypes;
			QuadriFeatureTypeItem featureType = null;
			if (!featureTypes.TryGetValue(locFeatureInfo.FeatureTypeId, out featureType))
			{
				return false;
			}

			var ci = m_CreateAndPlaceFeatureTool.InteractionController;
			ci.FeatureType = featureType;
			ci.EditAfterFinish = true;
			ci.CheckExistingObjects = false;

			this.Manager.Activate(m_CreateAndPlaceFeatureTool);
			return true;
		}

		#endregion Customized Features

		#region ApplyNewClassificationFeature

		/// <summary>
		/// Resolves the parent the same way as the other callers, but passes the parent node's code
		/// and code attribute when the config has an entry for the parent category. It then sets
		/// the localisation name, source (with the node) and phase, and always returns true.
		/// </summary>
		private bool UpdateSingleFeature(QuadriFeatureItem f, ClassificationConfig config, GenericClassificationNode node,
			ClassificationLocationFeature locFeatureInfo)
		{
			int parentCodeAttrType = 0;
			string parentCode = null;
			if (node.parent != null)
			{
				// Category ids are compared with exact equality here. When there is no parent node
				// or no matching entry, 0 and null are passed, as in
				// UpdateLocationFeatureAttribute.
				var parentLocFeature = config.LocationFeatureWithStructCats.Find(x => x.CategoryId == node.parent.categoryIdentifier);
				if (parentLocFeature != null)
				{
					parentCodeAttrType = parentLocFeature.CodeAttrTypeId;
					parentCode = node.parent.code;
				}
			}

			const string parentAttributeName = "Parent";

			//setting parent
			if (CoClass.SetParentBySegment(f, parentCodeAttrType, parentCode, parentAttributeName, true) == CoClass.ErrorCode.ParentNotFound)
			{
				UserLogManager.GetLogger("SetParent").Warn(new UserLogItem(int.MaxValue, Resources.CannoFindParent) { Item = f });
			}

			//setting location name.
			CoClass.UpdateLocalisationName(f, parentAttributeName, config.LocalisationIndication, config.CategoriesDivider, config.GetCoClassLocInfo());

			//setting source name
			ModelUtil.SetCoClassSource(f, node, locFeatureInfo, Options.GetDefCodeDescription(f.FeatureTypeId));
			ModelUtil.SetPhase(f);

			return true;
		}

		#region OnStartInteractionResultSigleFeature

		/// <summary>
		/// The start delegate is set by CreateSingleFeature or CreateMultipleFeatures and invoked
		/// by OnInteractionResult. m_InteractionResultData is a positional list whose layout
		/// depends on which method filled it, and the handlers read it back by index.
		/// </summary>
		private delegate void InteractionResultDelegateFunction(InteractionResult interactionResult);
		private InteractionResultDelegateFunction m_StartInteractionResultDelegate;
		private InteractionResultDelegateFunction m_EndInteractionResultDelegate;
		private List<object> m_InteractionResultData = null;

		/// <summary>
		/// Reads the single-feature layout [node, running number attribute type id, running number,
		/// config, location info, side position] and writes code, running number and side onto each
		/// placed feature. The delegate is cleared first so it fires for one interaction result
		/// only.
		/// </summary>
		private void OnStartInteractionResultSingleFeature(InteractionResult interactionResult)
		{
			m_StartInteractionResultDelegate = null;

			var placeNetworkResult = interactionResult as CreateAndLocateObjectOnNetworkInteractionResult;
			if (placeNetworkResult == null)
				return;

			var selectedNode = (GenericClassificationNode)m_InteractionResultData[0];
			var locFeatureTypeId = (int)m_InteractionResultData[1];
			
			// The (int) unboxing works because CreateSingleFeature stores an int here; any other
			// boxed type would throw InvalidCastException.
			var runningNumber = (int)m_InteractionResultData[2];
			
			var config = (ClassificationConfig)m_InteractionResultData[3];
			var locFeatureInfo = (ClassificationLocationFeatureWithStructCat) m_InteractionResultData[4];
			// The side position is read only when the list has a sixth entry; otherwise None is
			// used.
			QuadriSidePosition sidePos = m_InteractionResultData.Count > 5 ? (QuadriSidePosition)m_InteractionResultData[5] : QuadriSidePosition.None;

			for (var i = 0; i < placeNetworkResult.Items.Count; i++)
			{
				var f = placeNetworkResult.Items[i] as QuadriFeatureItem;
				var attrSet = f.Attributes;
				var attrTypeSet = f.FeatureType.AttributeTypes;
				
				// A failed running number write is only logged, and processing of the feature
				// continues.
				if(!ModelUtil.SetAttributeValue(attrSet, attrTypeSet, locFeatureInfo.CodeRunningNumberAttrTypeId, runningNumber))
					UserLogManager.GetLogger("CreateLocFeature").WarnFormat(Resources.CannotSetRunningNumber, locFeatureInfo.CategoryId, f, locFeatureInfo.CodeRunningNumberAttrTypeId);

				// The code is written only when the node has a non-empty code.
				if (!string.IsNullOrEmpty(selectedNode.code) && !ModelUtil.SetAttributeValue(attrSet, attrTypeSet, locFeatureInfo.CodeAttrTypeId, selectedNode.code))
					UserLogManager.GetLogger("CreateLocFeature").WarnFormat(Resources.CannotSetCode, locFeatureInfo.CategoryId, f, locFeatureInfo.CodeAttrTypeId);

				//设置Location 为中心中的方向
				if (sidePos != QuadriSidePosition.None)
					SetSidePos(f.LocationalAttributes as QuadriBaseLocationalAttributeSet, sidePos);

				// Parent, localisation name, source and phase are set after the code and running
				// number. OnInteractionResult then runs UpdateLocationFeatureAttribute on the same
				// items.
				UpdateSingleFeature(f, config, selectedNode, locFeatureInfo);
			}

			// Cleared so a later result from another path cannot read stale parameters.
			m_InteractionResultData = null;
		}

		/// <summary>
		/// Walks the set from its last entry to its first and applies the side to each entry
		/// through the single-attribute overload.
		/// </summary>
		private void SetSidePos(QuadriBaseLocationalAttributeSet locSet, QuadriSidePosition sidePos)
		{
			for (int i = locSet.Count - 1; i >= 0; i--)
			{
				var loc = locSet.GetLocationalAttributeAt(i);
				SetSidePos(loc, sidePos);
			}
		}

		/// <summary>
		/// List extents recurse into their inner set, and line and point extents receive the side.
		/// Any other locational attribute type is left unchanged.
		/// </summary>
		private void SetSidePos(QuadriBaseLocationalAttribute loc, QuadriSidePosition sidePos)
		{
			var listLoc = loc as QuadriListExtentAttribute;
			if (listLoc != null)
			{
				var list = listLoc.List;
				SetSidePos(list, sidePos);
			}
			else
			{
				var lineLoc = loc as QuadriLineExtentAttribute;
				if (lineLoc != null)
				{
					lineLoc.SidePosition = sidePos;
				}
				else
				{
					var pointLoc = loc as QuadriPointExtentAttribute;
					if (pointLoc != null)
					{
						pointLoc.SidePosition = sidePos;
					}
				}
			}
		}

		/// <summary>
		/// Returns the side of the first entry, counting from the end, whose extent lies on
		/// refLink, with found set to true. Example: for [line on L1 with Left, point on L2 with
		/// Right] and L1, the point is checked first and fails, then the line gives Left. With no
		/// match, the result is None and found is false.
		/// </summary>
		private QuadriSidePosition GetSidePos(QuadriBaseLocationalAttributeSet locSet, QuadriRefLink refLink, out bool found)
		{
			found = false;
			for (int i = locSet.Count - 1; i >= 0; i--)
			{
				var loc = locSet.GetLocationalAttributeAt(i);
				var locSidePos = GetSidePos(loc, refLink, out found);
				if (found)
					return locSidePos;
			}
			return QuadriSidePosition.None;
		}

		/// <summary>
		/// Line and point extents report their side even when the link differs, but found is only
		/// true when RefLink equals refLink, so the caller skips those values.
		/// </summary>
		private QuadriSidePosition GetSidePos(QuadriBaseLocationalAttribute loc, QuadriRefLink refLink, out bool found)
		{
			found = false;
			var listLoc = loc as QuadriListExtentAttribute;
			if (listLoc != null)
			{
				var list = listLoc.List;
				return GetSidePos(list, refLink, out found);
			}

			var lineLoc = loc as QuadriLineExtentAttribute;
			if (lineLoc != null)
			{
				found = lineLoc.RefLink.Equals(refLink);
				return lineLoc.SidePosition;
			}

			var pointLoc = loc as QuadriPointExtentAttribute;
			if (pointLoc != null)
			{
				found = pointLoc.RefLink.Equals(refLink);
				return pointLoc.SidePosition;
			}

			return QuadriSidePosition.None;
		}

		#endregion OnStartInteractionResultSigleFeature

		#region CreateSingleFeature

		/// <summary>
		/// Uses the first config entry whose category id matches the node's, ignoring case. It
		/// stores the single-feature parameters and the start delegate, then activates the create
		/// subtool. The user places the feature and OnInteractionResult finishes it.
		/// </summary>
		private bool CreateSingleFeature(GenericClassificationNode node, int runningNumber, QuadriSidePosition sidePos)
		{
			var currentProject = Options.CurrentProject;

			//get feature type
			int locFetureTypeId = -1;
			int locFeatureRunningNumberAttrTypeId = -1;
			var config = ClassificationConfig.GetConfig(Options.CurrentModel);
			ClassificationLocationFeatureWithStructCat locFeatureInfo = null;
			foreach (var loc in config.LocationFeatureWithStructCats)
			{
				if (string.Equals(loc.CategoryId, node.categoryIdentifier, System.StringComparison.InvariantCultureIgnoreCase))
				{
					locFetureTypeId = loc.FeatureTypeId;
					locFeatureRunningNumberAttrTypeId = Convert.ToInt32(loc.CodeRunningNumberAttrTypeId);
					locFeatureInfo = loc;
					break;
				}
			}

			// -1 means no config entry matched; like an unknown feature type, this returns true
			// without activating anything.
			if (locFetureTypeId == -1)
				return true;

			var featureTypes = currentProject.FeatureTypes;
			QuadriFeatureTypeItem featureType = null;
			if (!featureTypes.TryGetValue(locFetureTypeId, out featureType))
				return true;

			var ci = (CreateAndLocateObjectOnNetworkInteractionController)m_CreateAndPlaceFeatureTool.InteractionController;
			ci.FeatureType = featureType;
			ci.EditAfterFinish = true;
			m_StartInteractionResultDelegate = OnStartInteractionResultSingleFeature;
			m_InteractionResultData = new List<object>();
			m_InteractionResultData.Add(node);
			m_InteractionResultData.Add(locFeatureRunningNumberAttrTypeId);
			m_InteractionResultData.Add(runningNumber);
			m_InteractionResultData.Add(config);
			m_InteractionResultData.Add(locFeatureInfo);
			m_InteractionResultData.Add(sidePos);

			// Existing objects are not checked and the new feature opens for editing after
			// placement.
			ci.CheckExistingObjects = false;
			this.Manager.Activate(m_CreateAndPlaceFeatureTool);

			return true;
		}

		#endregion CreateSingleFeature

		#region CreateMultipleFeatures

		/// <summary>
		/// Looks up the config entry for the node's category, ignoring case, and returns silently
		/// when it or its feature type is missing. It then fills SpaceSettings from the entry and
		/// the lanes dialog and activates the create subtool. The stored layout is [node, location
		/// info, SpaceSettings, middle digit, config].
		/// </summary>
		private void CreateMultipleFeatures(GenericClassificationNode node, bool increasingRNToNorth,
			int numberOfNorthboundLanes, int numberOfSouthboundLanes, byte codeForBothDirection,
			byte codeForNorthDirection, byte codeForSouthDirection, byte middleDigit, double segmentLength = 1000.0)
		{
			var currentProject = Options.CurrentProject;
			if (currentProject == null)
				return;

			var config = ClassificationConfig.GetConfig(Options.CurrentModel);

			var locFeatureInfo = config.LocationFeatureWithStructCats.Find(x => string.Equals(x.CategoryId, node.categoryIdentifier, System.StringComparison.InvariantCultureIgnoreCase));
			if (locFeatureInfo == null)
				return;

			var featureTypes = currentProject.FeatureTypes;
			QuadriFeatureTypeItem featureType = null;
			if (!featureTypes.TryGetValue(locFeatureInfo.FeatureTypeId, out featureType))
				return;

			var ci = (CreateAndLocateObjectOnNetworkInteractionController)m_CreateAndPlaceFeatureTool.InteractionController;
			ci.FeatureType = featureType;
			// Unlike the single-feature path, the placed feature is not opened for editing
			// afterwards.
			ci.EditAfterFinish = false;
			m_StartInteractionResultDelegate = this.OnStartInteractionResultMultipleFeatures;

			m_InteractionResultData = new List<object>();
			m_InteractionResultData.Add(node);
			m_InteractionResultData.Add(locFeatureInfo);
			var spaceConfig = new SpaceSettings();
			spaceConfig.SpaceCategoryId = locFeatureInfo.CategoryId;
			spaceConfig.SpaceFeatureTypeId = locFeatureInfo.FeatureTypeId;
			spaceConfig.SpaceCodeAttributeId = locFeatureInfo.CodeAttrTypeId;
			spaceConfig.SpaceRNAttributeId = locFeatureInfo.CodeRunningNumberAttrTypeId;
			spaceConfig.IncreasingRNToNorth = increasingRNToNorth;
			spaceConfig.NumberOfNorthboundLanes = numberOfNorthboundLanes;
			spaceConfig.NumberOfSouthboundLanes = numberOfSouthboundLanes;
			spaceConfig.CodeForBothDirection = codeForBothDirection;
			spaceConfig.CodeForNorthDirection = codeForNorthDirection;
			spaceConfig.CodeForSouthDirection = codeForSouthDirection;
			spaceConfig.SegmentLength = segmentLength;
			m_InteractionResultData.Add(spaceConfig);
			m_InteractionResultData.Add(middleDigit);
			m_InteractionResultData.Add(config);

			ci.CheckExistingObjects = false;
			this.Manager.Activate(m_CreateAndPlaceFeatureTool);
		}

		/// <summary>
		/// Runs CreateSpaceTool on each placed feature. Every feature in its result then joins
		/// ResultingFeatures and gets its localisation name, source and phase.
		/// </summary>
		private void OnStartInteractionResultMultipleFeatures(InteractionResult interactionResult)
		{
			m_StartInteractionResultDelegate = null;

			var placeNetworkResult = interactionResult as CreateAndLocateObjectOnNetworkInteractionResult;
			if (placeNetworkResult == null)
				return;

			var selectedNode = (GenericClassificationNode)m_InteractionResultData[0];
			var locFeatureInfo = (ClassificationLocationFeatureWithStructCat)m_InteractionResultData[1];
			var spaceSetting = (SpaceSettings)m_InteractionResultData[2];
			// The (byte) unboxing matches the byte that CreateMultipleFeatures stores; a boxed int
			// here would throw InvalidCastException.
			byte middleDigit = (byte)m_InteractionResultData[3];
			var createSpaceTool = new CreateSpaceTool(selectedNode,spaceSetting, middleDigit);
			for (var i = 0; i < placeNetworkResult.Items.Count; i++)
			{
				var featureItem = placeNetworkResult.Items[i] as QuadriFeatureItem;
				if (featureItem != null)
				{
					createSpaceTool.Execute(featureItem, true);
				}
			}

			var config = (ClassificationConfig)m_InteractionResultData[4];
			var locInfo = config.GetCoClassLocInfo();

			foreach (var selectedItemBase in createSpaceTool.Result)
			{
				var item = (QuadriFeatureItem)selectedItemBase.ObjectItem;
				Options.ResultingFeatures.Add(item);
				CoClass.UpdateLocalisationName(item, "Parent", config.LocalisationIndication, config.CategoriesDivider, locInfo);
				ModelUtil.SetCoClassSource(item, selectedNode, locFeatureInfo, Options.GetDefCodeDescription(item.FeatureTypeId));
				ModelUtil.SetPhase(item);
			}

			m_InteractionResultData = null;
		}

		#endregion CreateMultipleFeatures

		#endregion ApplyNewClassificationFeature


		/// <summary>
		/// Runs the overlap and space checks first and stops with a warning if any check fails. It
		/// then reports result features whose coded values need updating and logs an error for each
		/// feature whose parent needs updating by segment. It reports problems but does not confirm
		/// the task.
		/// </summary>
		[ActionMethod("Apply", AllowedToRunMethodName = "CanApply")]
		public void Apply()
		{
			if (!Validate())
			{
				UserLogManager.GetLogger(MethodBase.GetCurrentMethod().Name).Warn(Resources.AbortApplyCoClassCode);
				return;
			}

			ValidateForCodeChanged(true);
			if (this.Options.ResultingFeatures.Count > 0)
			{
				var model = Options.CurrentModel;
				try
				{
					var config = ClassificationConfig.GetConfig(model);
					// Set before BeginUpdate and cleared after EndUpdate, so updates made inside
					// the block are not added back through DataManager_ObjectsUpdated.
					m_updateByThisTool = true;
					model.BeginUpdate();
					var service = ApplicationBase.Instance.ObjectInfoProvider;
					foreach (var f in this.Options.ResultingFeatures)
					{
						if (CoClass.IsParentNeedUpdatedBySegment(f, "Parent"))
						{
							UserLogManager.GetLogger("SetParent").Error(new UserLogItem(int.MaxValue,
								string.Format(Resources.FeatureNeedToUpdateParent, service.GetObjectName(f)))
							{ Item = f });
						}
					}
				}
				finally
				{
					model.EndUpdate();
					m_updateByThisTool = false;
				}
			}
		}

		/// <summary>
		/// Registers every location feature and structured-category entry from the config with
		/// ValidateCoClassFeature and validates the result features in a modal progress run. It
		/// returns the features that need a code refresh, or null when there is no config or no
		/// result features.
		/// </summary>
		protected QuadriFeatureSet ValidateForCodeChanged(bool setDirty)
		{
			var model = this.Helper.EnsureCurrentModel();          

			var config = ClassificationConfig.GetConfig(model);
			if (config != null && this.Options.ResultingFeatures.Count > 0)
			{
				var validateChange = new ValidateCoClassFeature();
				foreach (var locFeature in config.LocationFeatures)
				{
					validateChange.AddInfo(locFeature.FeatureTypeId, locFeature.CodeAttrTypeId, locFeature.CodeRunningNumberAttrTypeId,
						locFeature.MappedCodeAttrTypeId, locFeature.MappedCodeRunningNumberAttrTypeId);
				}

				foreach (var locFeature in config.LocationFeatureWithStructCats)
				{
					validateChange.AddInfo(locFeature.FeatureTypeId, locFeature.CodeAttrTypeId, locFeature.CodeRunningNumberAttrTypeId,
						locFeature.MappedCodeAttrTypeId, locFeature.MappedCodeRunningNumberAttrTypeId);
				}

				var changedFeatures = ((QuadriProjectBase)model.Project).GetEmptyFeatureSet();
				foreach (var feature in this.Options.ResultingFeatures)
				{
					changedFeatures.AddItem(feature);
				}

				try
				{
					// With setDirty the validation runs inside a model update and its findings are
					// logged; without it the caller, such as RefreshCoClassFeature, only receives
					// the set.
					if (setDirty)
						model.BeginUpdate();

					QuadriFeatureSet resultFeatures = null;
					ProgressManager.StartProgress(
						   ProgressFlags.IsModal,
						   item =>
						   {
							   // resultFeatures is assigned inside the progress callback; if it
							   // stays null, the checks below treat it as no findings.
							   resultFeatures = validateChange.Validate(changedFeatures, setDirty, item);
							   return true;
						   });
					var log = UserLogManager.GetLogger("NeedRefreshCoClassFeaure");
					if (setDirty)
					{
						if (resultFeatures != null && resultFeatures.Count > 0)
						{
							log.ErrorFormat(Resources.NumOfFeaturesNeedUpdateCoClassCode, resultFeatures.Count);
							// At most ten features are named. Example: with 13 findings, the count
							// message lists 13, ten error items follow and one info line says
							// there are more.
							const int maxNumbeOfFeatures = 10;
							var moreFeatures = resultFeatures.Count > maxNumbeOfFeatures;
							int numOfFeatures = moreFeatures ? maxNumbeOfFeatures : resultFeatures.Count;
							var service = ApplicationBase.Instance.ObjectInfoProvider;
							for (int i = 0; i < numOfFeatures; i++)
							{
								var feature = resultFeatures.GetItemFromIndex(i);
								log.Error(new UserLogItem(int.MaxValue,
									string.Format(Resources.FeatureNeedUpdateCoClassCode, service.GetObjectName(feature)))
								{ Item = feature });
							}
							if (moreFeatures)
							{
								log.Info(Resources.FeatureNeedUpdateCoClassCodeMore);
							}
						}
						else if (setDirty)
						{
							log.Info(Resources.NoFeaturesNeedUpdateCoClassCodeAndValidated);
						}
						else
						{
							log.Info(Resources.NoFeaturesNeedUpdateCoClassCode);
						}
					}
					return resultFeatures;
				}
				finally
				{
					if (setDirty)
					{
						model.EndUpdate();
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Apply and RefreshCoClassFeature are enabled by the same condition, at least one result
		/// feature.
		/// </summary>
		public bool CanApply()
		{
			return this.Options.ResultingFeatures.Count > 0;
		}

		public bool CanRefreshClassificationFeatures()
		{
			return this.Options.ResultingFeatures.Count > 0 && ClassificationConfig.HasConfig(this.Options.CurrentModel);
		}

		/// <summary>
		/// Recomputes parent, localisation name and source for every result feature, then refreshes
		/// coded values. It passes false to RefreshCoClassFeature because this method already holds
		/// a BeginUpdate.
		/// </summary>
		[ActionMethod("RefreshClassificationFeatures", AllowedToRunMethodName = "CanRefreshClassificationFeatures")]
		public void RefreshClassificationFeatures()
		{
			if (this.Options.ResultingFeatures.Count > 0)
			{
				var model = Options.CurrentModel;
				try
				{
					var config = ClassificationConfig.GetConfig(model);
					m_updateByThisTool = true;
					model.BeginUpdate();
					foreach (var f in this.Options.ResultingFeatures)
					{
						if (CoClass.SetParentBySegment(f, 0, null, "Parent", true) == CoClass.ErrorCode.ParentNotFound)
						{
							UserLogManager.GetLogger("SetParent").Warn(new UserLogItem(int.MaxValue, Resources.CannoFindParent) { Item = f });
						}
						CoClass.UpdateLocalisationName(f, "Parent", config.LocalisationIndication, config.CategoriesDivider, config.GetCoClassLocInfo());
						ModelUtil.SetCoClassSource(f, null, config, Options.GetDefCodeDescription(f.FeatureTypeId));
					}
					RefreshCoClassFeature(false);
				}
				finally
				{
					model.EndUpdate();
					m_updateByThisTool = false;
				}
			}
		}

		/// <summary>
		/// Action entry point that lets RefreshCoClassFeature open and close its own model update.
		/// </summary>
		[ActionMethod("RefreshCoClassFeature", AllowedToRunMethodName = "CanRefreshCoClassFeature")]
		public void RefreshCoClassFeature()
		{
			RefreshCoClassFeature(true);
		}

		/// <summary>
		/// Takes the features that ValidateForCodeChanged reports as outdated and gathers the
		/// writable task definitions that own them, grouped by task type tag. Each group is then
		/// re-run through the registered SegmentedClassification update performer or the
		/// FeatureClassificationTool helpers, and the number refreshed is logged.
		/// </summary>
		public void RefreshCoClassFeature(bool callModelBeginEndUpdate)
		{
			var model = Helper.EnsureCurrentModel();

			QuadriFeatureSet features = ValidateForCodeChanged(false);// refreshed features
			if (features == null || features.Count == 0)
				return;

			var segCategories = new HashSet<QuadriTaskDefinition>();
			var spaceCategories = new HashSet<QuadriTaskDefinition>();
			int count = 0;
			// count grows once for every SegmentedClassification definition met, even when the
			// same definition is found through several features and the HashSet already holds it.
			for (int i = features.Count - 1; i >= 0; i--)
			{
				var item = features.GetItemFromIndex(i);
				var taskDefs = model.TaskTree.GetTaskDefinitions(item.FeatureId);
				if (taskDefs != null)
				{
					foreach (var taskDef in taskDefs)
					{
						if (!taskDef.ReadOnly)
						{
							if (taskDef.TaskTypeTag == "FeatureClassification")
							{
								segCategories.Add(taskDef);
							}
							else if (taskDef.TaskTypeTag == "SegmentedClassification")
							{
								spaceCategories.Add(taskDef);
								count++;
							}
						}
					}
				}
			}

			if (spaceCategories.Count > 0 || segCategories.Count > 0)
			{
				var numSegCategories = 0;
				try
				{
					if (callModelBeginEndUpdate)
						model.BeginUpdate();

					if (spaceCategories.Count > 0)
					{
						// If the registry service or the performer cannot be found, those task
						// definitions are skipped but remain included in count.
						var taskPerformer = (ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) as TaskPerformerRegistry)?.FindTaskPerformer(
							"SegmentedClassification", TaskPerformerVerb.Update);
						if (taskPerformer != null)
						{
							foreach (var category in spaceCategories)
							{
								taskPerformer.PerformTask(category);
							}
						}
					}
					if (segCategories.Count > 0)
					{
						var options = new FeatureClassificationToolOptions();
						var taskSerializer = new FeatureClassificationTaskSerializer();

						foreach (var category in segCategories)
						{
							// One options object and one serializer are reused for each task
							// definition; InitializeNormal and InitializeOptions reload them from
							// each definition before the refresh.
							taskSerializer.InitializeNormal(category);
							FeatureClassificationTool.InitializeOptions(taskSerializer, options);
							FeatureClassificationTool.InitResultingFeatures(options, category);
							numSegCategories+=FeatureClassificationTool.RefreshClassificationProperties(options, model);
						}
					}
				}
				finally
				{
					if (callModelBeginEndUpdate)
						model.EndUpdate();
				}

				// Example: 5 outdated features, count 2 and 4 refreshed by the feature tool give
				// 6, so the info message reports 5 and no warning follows. With count 1 and 1
				// refreshed, it reports 2 and warns that 3 were not updated.
				var numRefreshed = count + numSegCategories;
				if (numRefreshed > 0)
				{
					UserLogManager.GetLogger("RefreshCoClassFeature").InfoFormat(Resources.NumOfFeaturesUpdatedCoClassCode,
						(numRefreshed > features.Count ? features.Count : numRefreshed));
				}
				if (numRefreshed < features.Count)
				{
					UserLogManager.GetLogger("RefreshCoClassFeature").WarnFormat(Resources.NumOfFeaturesNotUpdatedCoClassCode,
						(features.Count - numRefreshed));
				}
			}
		}

		public bool CanRefreshCoClassFeature()
		{
			return CanApply();
		}

		/// <summary>
		/// Collects the feature types that the config marks for overlap checks and every ref link
		/// connected to a result feature. It returns false at the first failing check, so space
		/// validation does not run when overlaps fail.
		/// </summary>
		protected bool Validate()
		{
			if (Options.ResultingFeatures.Count > 0)
			{
				var config = ClassificationConfig.GetConfig(Options.CurrentModel);

				var refLinks = new HashSet<QuadriRefLink>();
				var locFeatureTypes = new HashSet<int>();
				foreach (var f in this.Options.ResultingFeatures)
				{
					if (!locFeatureTypes.Contains(f.FeatureTypeId) && config.IsLocationFeatureNeedCheckOverlap(f.FeatureTypeId))
					{
						locFeatureTypes.Add(f.FeatureTypeId);
					}

					var connetedNetElementSet = f.GetConnectedNetElements();

					for (int i = 0; i < connetedNetElementSet.Count; i++)
					{
						var refLink = connetedNetElementSet.GetItem(i) as QuadriRefLink;

						if (refLink != null)
						{
							refLinks.Add(refLink);
							continue;
						}
					}
				}

				if (!ValidateOverlapOfLocationFeatures(refLinks, locFeatureTypes, config))
					return false;

				if (!ValidateSpace(Options.CurrentModel, refLinks, config))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Builds "name[start - end]" with three decimals in the current culture's N format, for
		/// example 12.5 and 1034.25 give "name[12.500 - 1,034.250]" under an English culture.
		/// </summary>
		protected string FormatExtent(QuadriRefLink link, double start, double end)
		{
			var service = ApplicationBase.Instance.ObjectInfoProvider;
			var text = new StringBuilder();
			text.Append(service.GetObjectName(link));
			text.Append('[');
			text.Append(start.ToString("N3"));
			text.Append(" - ");
			text.Append(end.ToString("N3"));
			text.Append(']');
			return text.ToString();
		}

		/// <summary>
		/// Ids not found in the set are skipped; the names are joined with ", ", and an empty
		/// string is returned when none were found.
		/// </summary>
		public static string FormatFeatures(QuadriFeatureSet features, IEnumerable<int> fIds)
		{
			var fNames = new List<string>();
			var service = ApplicationBase.Instance.ObjectInfoProvider;
			foreach (var fId in fIds)
			{
				var f = features.GetItemFromID(fId);
				if (f != null)
				{
					fNames.Add(service.GetObjectName(f));
				}
			}
			if (fNames.Count == 0)
				return string.Empty;
			return string.Join(", ", fNames);
		}

		/// <summary>
		/// For each ref link and feature type, asks CoClass for overlapping intervals. For segment
		/// categories an interval is an error only when two of its features share code and running
		/// number; for any other type every overlap is an error. It logs every error before
		/// returning.
		/// </summary>
		protected bool ValidateOverlapOfLocationFeatures(HashSet<QuadriRefLink> refLinks, HashSet<int> locFeatureTypes, ClassificationConfig config)
		{
			if (refLinks.Count > 0 && locFeatureTypes.Count > 0)
			{
				bool hasNoError = true;
				var log = UserLogManager.GetLogger(GetType());
				var q = new QuadriFeatureQuery(Options.CurrentModel.ModelId, locFeatureTypes);
				var features = this.Options.CurrentProject.GetFeatures(q, true);

				foreach (var refLink in refLinks)
				{
					foreach (var locFeatureTypeId in locFeatureTypes)
					{
						var overlappedFeatures = Cyvovo.Novapoint.Core.Network.CoClass.GetOverlaps(refLink, locFeatureTypeId);
						if (overlappedFeatures != null && overlappedFeatures.Count > 0)
						{
							var fInfo = config.FindLocationFeature(locFeatureTypeId, true) as ClassificationLocationFeatureWithStructCat;
							if (fInfo != null &&
								GenericClassificationNode.CategoryIdentifierToEnum(fInfo.CategoryId) == GenericClassificationNodeCategory.Segment)
							{
								var sameCode = new Dictionary<string, List<int>>();
								foreach (var overlapInfo in overlappedFeatures)
								{
									// The dictionary is cleared for each interval, so codes are
									// only compared among features that overlap in the same
									// stretch.
									sameCode.Clear();
									FindSameCode(fInfo, overlapInfo, features, refLink, sameCode, false, 0);
									foreach (var item in sameCode)
									{
										if (item.Value.Count > 1)
										{
											hasNoError = false;
											string msg = string.Format(Resources.LocationFeatureOverlap, FormatExtent(refLink, overlapInfo.StartPos, overlapInfo.EndPos), FormatFeatures(features, overlapInfo.FeatureIds));
											var logItem = new UserLogItem(int.MaxValue, msg) { Item = refLink };
											log.Error(logItem);
										}
									}
								}
							}
							else
							{
								hasNoError = false;
								foreach (var overlapInfo in overlappedFeatures)
								{
									string msg = string.Format(Resources.LocationFeatureOverlap, FormatExtent(refLink, overlapInfo.StartPos, overlapInfo.EndPos), FormatFeatures(features, overlapInfo.FeatureIds));
									var logItem = new UserLogItem(int.MaxValue, msg) { Item = refLink };
									log.Error(logItem);
								}
							}
						}
					}
				}
				return hasNoError;
			}
			return true;
		}

		/// <summary>
		/// Only segment nodes are checked. An existing feature with the same code and running
		/// number makes this return false after logging the matches, with the first match as the
		/// log item.
		/// </summary>
		public bool ValidateEntity(QuadriModel model, ClassificationLocationFeature entCfg, GenericClassificationNode node, int rn)
		{
			if (node.categoryEnum == GenericClassificationNodeCategory.Segment)
			{
				var featureIds = CoClass.FindFeatureBaseOnCodeAndRunningNumber(
						model, entCfg.FeatureTypeId, entCfg.CodeAttrTypeId, node.code, entCfg.CodeRunningNumberAttrTypeId, rn);
				if (featureIds == null || featureIds.Count == 0)
					return true;

				var log = UserLogManager.GetLogger(GetType());
				var q = new QuadriFeatureQuery(Options.CurrentModel.ModelId, new int[] { entCfg.FeatureTypeId });
				var features = Options.CurrentProject.GetFeatures(q, true);
				string msg = string.Format(Resources.EntityValidator_Error, node.code, rn, FormatFeatures(features, featureIds));
				var logItem = new UserLogItem(int.MaxValue, msg) { Item = features.GetItemFromID(featureIds[0]) };
				log.Error(logItem);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Groups the interval's features by a key built as code_runningNumber, plus _side when
		/// checkSidePos is set and _parentId when parentTypeId is non-zero. Features missing from
		/// the set or without a code are skipped. Example: code B, running number 2, side Left and
		/// parent 41 give "B_2_Left_41".
		/// </summary>
		protected void FindSameCode(ClassificationLocationFeature config, CoClass.OverlappedInfo overlapInfo, QuadriFeatureSet allFeatures,
			QuadriRefLink refLink, System.Collections.Generic.Dictionary<string, List<int>> sameCode, bool checkSidePos, int parentTypeId)
		{
			foreach (var fId in overlapInfo.FeatureIds)
			{
				var f = allFeatures.GetItemFromID(fId);
				if (f == null)
					continue;
				string codeKey = null;
				var attrSet = f.Attributes;

				QuadriBaseAttribute attr;
				if (attrSet.TryGetAttribute(config.CodeAttrTypeId, out attr))
				{
					codeKey = attr.GetValue()?.ToString();
				}

				if (!string.IsNullOrEmpty(codeKey))
				{
					// A feature without a running number attribute counts as running number "0".
					string rn = "0";
					if (attrSet.TryGetAttribute(config.CodeRunningNumberAttrTypeId, out attr))
					{
						rn = attr.GetValue().ToString();
					}
					codeKey = codeKey + '_' + rn;
					if (checkSidePos)
					{
						bool f1;
						var sidePos = GetSidePos(f.LocationalAttributes as QuadriBaseLocationalAttributeSet, refLink, out f1);
						codeKey = codeKey + '_' + sidePos.ToString();
					}

					if (parentTypeId != 0)
					{
						int parentId = CoClass.GetParentId(f, parentTypeId);
						codeKey = codeKey + '_' + parentId.ToString();
					}

					List<int> featureIds = null;
					if (!sameCode.TryGetValue(codeKey, out featureIds))
					{
						featureIds = new List<int>();
						sameCode.Add(codeKey, featureIds);
					}
					featureIds.Add(fId);
				}
			}
		}

		/// <summary>
		/// Treats the last structured-category entry in the config as the space type and the first
		/// as its parent type. Space features among the results are checked for covering more than
		/// one entity, for repeated code and running number, and for equal code, side and parent in
		/// one overlap on a ref link. Returns true when no result feature is a space.
		/// </summary>
		public bool ValidateSpace(QuadriModel model, HashSet<QuadriRefLink> refLinks, ClassificationConfig config)
		{
			if (Options.ResultingFeatures.Count > 0)
			{
				var allspaceFeatures = ((QuadriProjectBase)model.Project).GetEmptyFeatureSet();
				var spaceInfo = config.LocationFeatureWithStructCats.Last();
				var spaceParentInfo = config.LocationFeatureWithStructCats[0];
				var log = UserLogManager.GetLogger(GetType());

				foreach (var feature in Options.ResultingFeatures)
				{
					if (feature.FeatureTypeId == spaceInfo.FeatureTypeId)
						allspaceFeatures.AddItem(feature);
				}

				if (allspaceFeatures.Count > 0)
				{
					List<int> moreThanOneCount;
					List<List<int>> sameSpaceCodeAndRNCount;
					CoClass.ValidateSpaceFeatures(allspaceFeatures, spaceInfo.ToCoClassLocationInfo(), spaceParentInfo.ToCoClassLocationInfo(), out moreThanOneCount, out sameSpaceCodeAndRNCount);
					if (moreThanOneCount != null)
					{
						foreach (var entity in moreThanOneCount)
						{
							var f = allspaceFeatures.GetItemFromID(entity);
							var msg = string.Format(Resources.Space_Cover_More_Than_One_Entity, ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(f));
							var logItem = new UserLogItem(int.MaxValue, msg) { Item = f };
							log.Error(logItem);
						}
					}
					if (sameSpaceCodeAndRNCount != null)
					{
						foreach (var items in sameSpaceCodeAndRNCount)
						{
							var f = allspaceFeatures.GetItemFromID(items[0]);
							var msg = string.Format(Resources.Spaces_Has_Same_Code_And_RN, FormatFeatures(allspaceFeatures, items));
							var logItem = new UserLogItem(int.MaxValue, msg) { Item = f };
							log.Error(logItem);
						}
					}

					// Set from the CoClass checks first; the overlap loop below can only turn it
					// false.
					bool hasNoError = moreThanOneCount == null && sameSpaceCodeAndRNCount == null;

					var q = new QuadriFeatureQuery(Options.CurrentModel.ModelId, new int[] { spaceInfo.FeatureTypeId });
					var features = Options.CurrentProject.GetFeatures(q, true);

					foreach (var refLink in refLinks)
					{
						var overlappedFeatures = Cyvovo.Novapoint.Core.Network.CoClass.GetOverlaps(refLink, spaceInfo.FeatureTypeId);
						if (overlappedFeatures != null && overlappedFeatures.Count > 0)
						{
							var sameCode = new Dictionary<string, List<int>>();
							foreach (var overlapInfo in overlappedFeatures)
							{
								sameCode.Clear();
								FindSameCode(spaceInfo, overlapInfo, features, refLink, sameCode, true, spaceParentInfo.FeatureTypeId);
								foreach (var item in sameCode)
								{
									if (item.Value.Count > 1)
									{
										// The key comes from FindSameCode with side and parent, so
										// part 0 is the code and part 2 is the side name used to
										// look up the localized side text.
										var names = item.Key.Split('_');
										hasNoError = false;
										string msg = string.Format(Resources.Spaces_Has_Same_Code_And_SidePos,
											names[0], Resources.ResourceManager.GetString(names[2]), FormatExtent(refLink, overlapInfo.StartPos, overlapInfo.EndPos));

										var logItem = new UserLogItem(int.MaxValue, msg) { Item = refLink };
										log.Error(logItem);
									}
								}
							}
						}
					}

					return hasNoError;
				}
			}
			return true;
		}

		/// <summary>
		/// Static, so features copied from one tool instance stay available for pasting in another
		/// until the next copy replaces the list.
		/// </summary>
		private static List<QuadriFeatureItem> m_copyFromFeatures = null;

		#region Copy

		[ActionMethod("CopyFeatureLocationalAttributes", "Copies the selected feature's locational attributes.",
			AllowedToRunMethodName = "CanCopyFeatureLocationalAttributes")]
		public void CopyFeatureLocationalAttributes()
		{
			// Takes a snapshot of the features selected at copy time.
			m_copyFromFeatures = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().ToList();
		}

		public bool CanCopyFeatureLocationalAttributes()
		{
			if (this.Options.CurrentProject == null)
				return false;

			return AreSomeFeaturesSelected();
		}

		/// <summary>
		/// True only when the selection is non-empty and every selected item is a feature.
		/// </summary>
		private bool AreSomeFeaturesSelected()
		{
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
				return false;

			return selectionSet.AllObjectItems.All(item => item is QuadriFeatureItem);
		}

		#endregion Copy

		#region Paste

		/// <summary>
		/// A feature can receive pasted attributes only if a model and project are current and the
		/// feature is not read-only. It must also be new, released, or open for correction in its
		/// project.
		/// </summary>
		private bool CanPasteFeatureLocationalAttributes(QuadriFeatureItem item)
		{
			var model = this.Options.CurrentModel;
			if (model == null)
				return false;

			if (this.Options.CurrentProject == null)
				return false;

			// Cannot edit readonly features
			if (item.ReadOnly)
				return false;

			// Regular features - new or released
			if (QuadriItemServerState.New == item.FeatureState ||
				item.FeatureState == QuadriItemServerState.Released)
				return true;

			// Archive features can only be edited if they reside in any temporal position project.
			if (item.Model.Project.FeatureIDsOpenForCorrection.Contains(item.FeatureId))
				return true;

			return false;
		}

		/// <summary>
		/// Requires a copied list whose features all still exist, and a non-empty selection in
		/// which every selected feature passes the per-item check; non-feature items are not
		/// checked.
		/// </summary>
		public bool CanPasteFeatureLocationalAttributes()
		{
			var model = this.Options.CurrentModel;
			if (model == null)
				return false;

			if (this.Options.CurrentProject == null)
				return false;

			if (m_copyFromFeatures == null)
				return false;

			if (!m_copyFromFeatures.All(item => item.IsAlive))
				return false;

			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
				return false;

			return selectionSet.AllObjectItems.OfType<QuadriFeatureItem>().All(item => CanPasteFeatureLocationalAttributes(item));
		}

		/// <summary>
		/// Records the paste as one named undo step around the replace-mode paste.
		/// </summary>
		[ActionMethod("PasteFeatureLocationalAttributes", "Pastes the previously copied locational attributes to all selected features.",
			AllowedToRunMethodName = "CanPasteFeatureLocationalAttributes")]
		public void PasteFeatureLocationalAttributes()
		{
			var model = Options.CurrentModel;
			model.UndoBeginRecordChanges(RibbonResources.PasteFeatureLocationalAttributes);
			PasteFeatureLocationalAttributes(false);
			model.UndoEndRecordChanges();
		}

		/// <summary>
		/// Aborts the current state machine and cancels any other active tool first, and gives up
		/// if that cancel is refused. It then copies or appends the copied locations to each
		/// editable selected feature and rebuilds network attributes, associations and parent for
		/// each one that succeeded.
		/// </summary>
		private void PasteFeatureLocationalAttributes(bool append)
		{
			var current = ApplicationBase.Instance.FsmManager.Current;
			if (current != null)
			{
				current.Consume("abort");
				if (this.Manager.ActiveTool != this && !this.Manager.CancelActiveTool())
					return;
			}

			QuadriModel model = null;
			// The query is deferred, so FirstOrDefault, Intersect and the loop each re-read the
			// selection and re-run the filter.
			var features = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().Where(item => CanPasteFeatureLocationalAttributes(item));
			var firstFeature = features.FirstOrDefault();
			if (firstFeature == null)
				return;

			model = firstFeature.Model;
			if (model == null)
				return;

			if (m_copyFromFeatures != null)
			{
				if (!m_copyFromFeatures.All(item => item.IsAlive))
					return;
				else
				{
					// Nothing is pasted if any target is also a copy source.
					var intersect = features.Intersect(m_copyFromFeatures);
					if (intersect.Any())
					{
						return;
					}
				}

				model.BeginUpdate();
				try
				{
					foreach (var item in features)
					{
						bool isSucceed = append ? Utils.Utils.AppendToLocationalAttribute(m_copyFromFeatures, item) :
							Utils.Utils.CopyLocationalAttributes(m_copyFromFeatures, item);
						if (isSucceed)
						{
							NetworkCreator.SetAttributesFromNetwork(item);
							NetworkCreator.CreateAssociations(item);
							// The final argument is false here, unlike the other callers.
							// ParentAlreadyExists is logged as info and ParentNotFound as a
							// warning; other codes are not logged.
							switch (CoClass.SetParentBySegment(item, 0, null, "Parent", false))
							{
								case CoClass.ErrorCode.ParentAlreadyExists:
									{
										UserLogManager.GetLogger("SetParent").Info(new UserLogItem(int.MaxValue, Resources.CoClassAlreadyHasParent) { Item = item });
										break;
									}
								case CoClass.ErrorCode.ParentNotFound:
									{
										UserLogManager.GetLogger("SetParent").Warn(new UserLogItem(int.MaxValue, Resources.CannoFindParent) { Item = item });
										break;
									}
							}
						}
					}
				}
				finally
				{
					model.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Merge paste uses exactly the same preconditions as a plain paste.
		/// </summary>
		public bool CanPasteMergeFeatureLocationalAttributes()
		{
			return CanPasteFeatureLocationalAttributes();
		}

		/// <summary>
		/// Same as PasteFeatureLocationalAttributes but appends to the targets' locations instead
		/// of replacing them, also as one undo step.
		/// </summary>
		[ActionMethod("PasteMergeFeatureLocationalAttributes", "Pastes and merges the previously copied locational attributes to all selected features.",
			AllowedToRunMethodName = "CanPasteMergeFeatureLocationalAttributes")]
		public void PasteMergeFeatureLocationalAttributes()
		{
			var model = Options.CurrentModel;
			model.UndoBeginRecordChanges(RibbonResources.PasteMergeFeatureLocationalAttributes);
			PasteFeatureLocationalAttributes(true);
			model.UndoEndRecordChanges();
		}

		#endregion Paste

		#region Settings

		/// <summary>
		/// Opens the settings form modally over the main window with the live options and config;
		/// nothing happens without a config.
		/// </summary>
		[ActionMethod("Settings", "", AllowedToRunMethodName = "CanSettings")]
		public void Settings()
		{
			var config = ClassificationConfig.GetConfig(Options.CurrentModel);
			if (config == null)
				return;

			FrmClassificationLocationToolSettings feedbackSettings = new FrmClassificationLocationToolSettings(Options,config);
			feedbackSettings.ShowDialog(ApplicationBase.Instance.MainForm);
		}

		public bool CanSettings()
		{
			return ClassificationConfig.HasConfig(Options.CurrentModel);
		}

		#endregion Settings

		#region Undo

		/// <summary>
		/// Clears the selection, then undoes the last recorded change on the current model.
		/// </summary>
		[ActionMethod("Undo", "", AllowedToRunMethodName = "CanUndo")]
		public void Undo()
		{
			var model = Options.CurrentModel;
			if (model != null)
			{
				SelectManager.Instance.ClearCurrentSelection();
				model.Undo();
			}
		}

		/// <summary>
		/// Refreshes the Undo action's tooltip with the name of the next undo operation, or a
		/// default text when the name is empty, and replaces it only when the text differs. Returns
		/// whether the model has recorded changes.
		/// </summary>
		public bool CanUndo()
		{
			var model = Options.CurrentModel;
			if (model == null)
			{
				return false;
			}

			Cyvovo.Core.Actions.ActionBase undoAction = Cyvovo.Core.Application.ApplicationBase.Instance.ActionManager.Find("Cyvovo.Novapoint.Core.NetworkTools.ClassificationLocationTool:Undo");
			string description = model.UndoGetOperationName();
			if (description == string.Empty)
			{
				description = RibbonResources.UndoTooltip;
			}

			if (((undoAction.SuperToolTip) == null) || ((undoAction.SuperToolTip.Description != description)))
			{
				undoAction.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(RibbonResources.UndoToolTipTitle, description);
			}
			return model.UndoHasRecordedChanges();
		}

		#endregion Undo

		#endregion Command Reaction

		#region Feature Controller

		/// <summary>
		/// Confirm needs a classification config on the current model in addition to the base
		/// conditions.
		/// </summary>
		protected override bool CanConfirm()
		{
			return ClassificationConfig.HasConfig(Options.CurrentModel) && base.CanConfirm();
		}

		/// <summary>
		/// Refuses to confirm when validation fails. Otherwise it stores an instance query over the
		/// result features as the task result, writes the default codes and descriptions back to
		/// the serializer, and sets m_hasConfirmed for Exit, all inside one batch update.
		/// </summary>
		protected override void Confirm(ref bool doConfirm)
		{
			if (!Validate())
			{
				doConfirm = false;
				return;
			}

			var model = Helper.EnsureCurrentModel();

			try
			{
				model.BeginBatchUpdate();
				var options = this.Options;
				this.Helper.EnsureTaskExecution(true).ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(options.ResultingFeatures);

				//Save options back to serializer.
				var ts = (ClassificationLocationTaskSerializer)this.Helper.TaskSerializer;
				ts.DefaultLocationFeatureCodes = options.DefaultLocationFeatureCodes;
				ts.DefaultLocationFeatureDescriptions = options.DefaultLocationFeatureDecriptions;
				m_hasConfirmed = true;
			}
			finally
			{
				model.EndBatchUpdate();
			}
		}

		/// <summary>
		/// Asks the user only when the model has recorded changes; any answer other than OK keeps
		/// the tool running.
		/// </summary>
		protected override bool QueryCancel()
		{
			if (Options.CurrentModel.HasRecordedChanges())
			{
				if (new FrmCancelTool().ShowDialog() != DialogResult.OK)
				{
					return false;
				}
			}

			return true;
		}

		#endregion Feature Controller
	}
}
