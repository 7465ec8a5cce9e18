/*
 * Lets the user create features placed on a road network, edit their locational attributes, and
 * run actions on the current selection: copy or merge-paste locational attributes, connect
 * features to the network by geometry, and assign CoClass tags. Enter installs a selection
 * condition and selection and object-update handlers, turns off automatic validation, activates
 * undo and starts recording model changes, and Exit reverses each of these. InitializeOptions
 * restores options from the task serializer and Confirm writes them back, setting the flag Exit
 * reads to choose how recording ends. Objects created by the create sub-tool come back through
 * OnInteractionResult, which collects them for the task result and fills their parent and default
 * location attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	/// <summary>
	/// Classify&Place features tool for setting features
	/// onto a road network.
	/// </summary>
	public class ClassifyObjectsTool : TaskPerformerComprehensiveTool
	{
		#region private members

		/// <summary>
		/// Create-and-place sub-tool; its controller gets the date and model from the option
		/// updates and a template from ApplyNewObjectTemplate.
		/// </summary>
		protected CreateAndPlaceFeatureFSMTool m_CreateAndPlaceFeatureTool = null;
		protected InteractionTool m_editObjectTool = null;
		/// <summary>
		/// Activated in Enter and deactivated in Exit; it receives the model, project, edit
		/// sub-tool and date on each Enter.
		/// </summary>
		protected RoadObjectContextMenuInteractionController m_ContextMenuInteractionController = new RoadObjectContextMenuInteractionController();
		/// <summary>
		/// Restored from the serializer in InitializeOptions, saved in Confirm and run by
		/// AssignCoClassTagAction, so its settings persist with the task.
		/// </summary>
		private AssignCoClassTag m_assignCoClassTag = new AssignCoClassTag();

		/// <summary>
		/// Model settings captured in Enter so that Exit can put them back as they were.
		/// </summary>
		private bool m_modelIsUsingAutomaticValidation = false;
		private bool m_wasUndoActive = false;
		/// <summary>
		/// Set only by Confirm and cleared on each Enter; Exit reads it to choose the argument of
		/// EndRecordChanges.
		/// </summary>
		private bool m_hasConfirmed = false;

		/// <summary>
		/// Built once on the first Enter and reused on later activations, so it keeps the model id
		/// of the model active at that first Enter.
		/// </summary>
		private BaseCondition m_SelectionCondition = null;
		private BaseCondition m_OriginalSelectionCondition = null;
		/// <summary>
		/// Guards SelectMgrCurrentSelectionChanged against running again while it is already
		/// updating the current feature.
		/// </summary>
		private bool m_Updating = false;

		#endregion

		#region Constructors

		public ClassifyObjectsTool() : base(new ClassifyObjectsToolOptions(), false)
		{ }

		#endregion Constructors

		#region Properties

		public ClassifyObjectsToolOptions Options
		{
			get { return ((ClassifyObjectsToolOptions)base.Options); }
		}

		public override TaskPerformerVerb Verb
		{
			get
			{
				return TaskPerformerVerb.Do;
			}
		}

		#endregion

		#region Protected Methods

		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new ClassifyObjectsTaskSerializer();
		}

		/// <summary>
		/// A missing search distance in the serializer gives 500; a stored value of 0 is kept as 0.
		/// </summary>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			ClassifyObjectsTaskSerializer restoredTaskSerializer = (ClassifyObjectsTaskSerializer)taskSerializer;
			ClassifyObjectsToolOptions options = Options;
			options.CurrentDate = restoredTaskSerializer.CurrentDate;
			options.TemplateFiles = restoredTaskSerializer.TemplateFiles;
			var connect2NetSearchDistance = restoredTaskSerializer.Connect2NetworkSearchDistance;
			if (connect2NetSearchDistance != null)
			{
				options.ConnectToLinkSeqSearchDistance = connect2NetSearchDistance.Value;
			}
			else
			{
				options.ConnectToLinkSeqSearchDistance = 500d;
			}
			m_assignCoClassTag.Restore(restoredTaskSerializer, options);
		}

		/// <summary>
		/// Builds the create sub-tool first and the edit sub-tool second; both controllers use
		/// reference feature type 0 and include location. New objects are deleted if the user
		/// cancels the placement.
		/// </summary>
		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			InteractionResultDelegate resultCallback = new InteractionResultDelegate(OnInteractionResult);
			CreateAndLocateObjectOnNetworkInteractionController interactionController 
				= new CreateAndLocateObjectOnNetworkInteractionController(resultCallback);
			interactionController.ReferenceFeatureTypeId = 0;
			interactionController.IncludeLocation = true;
			interactionController.FillDefaultAttribute = false;
			interactionController.FilterSnapableObjectByVisibility = true;
			interactionController.DeleteNewObjectIfUserCancel = true;

			m_CreateAndPlaceFeatureTool =
				new CreateAndPlaceFeatureFSMTool("CreateAndPlaceFeatureTool",
				Resources.ToolModus_NewClassifyObject, interactionController);
			subTools.Add(m_CreateAndPlaceFeatureTool);

			EditLocationalObjectInteractionController editInteractionControler =
				new EditLocationalObjectInteractionController(Options.CurrentDate);
			editInteractionControler.IncludeLocation = true;
			editInteractionControler.ReferenceFeatureTypeId = 0;
			m_editObjectTool = new InteractionTool("Edit",
				Resources.ToolModus_EditClassifyObject, editInteractionControler);
			subTools.Add(m_editObjectTool);

			// Copies the modus text to the controller of every InteractionTool in the list,
			// including any tool already there before these two were added.
			foreach (var tool in subTools.OfType<InteractionTool>())
			{
				tool.InteractionController.ModusText = tool.ModusText;
			}
		}

		/// <summary>
		/// Only the date and model are pushed on an options change; the current feature is updated
		/// on Enter and on selection changes instead.
		/// </summary>
		protected override void Options_Changed(object sender, EventArgs e)
		{
			UpdateOptionCurrentDate();
			UpdateOptionCurrentModel();
		}

		protected override void Enter()
		{
			base.Enter();

			// Populate the current model parameter
			QuadriModel model = Helper.EnsureCurrentModel();
			// The model is stored in the options before the Update calls below, because they read
			// it from there.
			Options.CurrentModel = model;
			m_hasConfirmed = false;

			UpdateOptionCurrentDate();
			UpdateOptionCurrentModel();
			UpdateOptionCurrentFeature();

			if (model != null)
			{
				// Disable automatic validation. This is restored on exit.
				m_modelIsUsingAutomaticValidation = model.Project.AutomaticValidation;
				model.Project.AutomaticValidation = false;

				// Undo is activated
				m_wasUndoActive = model.IsUndoActive();
				// Undo is turned on and recording started after the previous undo state is saved;
				// Exit ends the recording and restores that state.
				model.ActivateUndo(true);
				model.BeginRecordChanges();

				// Update sub tools.
				m_CreateAndPlaceFeatureTool.CurrentModel = model;
				m_editObjectTool.CurrentModel = model;
			}

			///COCreate Start////
			/// 

			if (m_SelectionCondition == null)
			{
				var fcond = new GroupCondition();
				fcond.Operator = BoolOperator.And;
				fcond.SubConditions.Add(new ObjectItemInheritsFromTypeCondition(typeof(QuadriFeatureItem)));

				var mcond = new GroupCondition();
				mcond.Operator = BoolOperator.And;
				if(ApplicationBase.DataManager.ActiveModel != null)
				{
					mcond.SubConditions.Add(new ModelCondition(ApplicationBase.DataManager.ActiveModel.ModelId));
				}

				var ocond = new GroupCondition();
				ocond.Operator = BoolOperator.Or;
				ocond.SubConditions.Add(fcond);
				ocond.SubConditions.Add(mcond);
				m_SelectionCondition = ocond;
			}

			var mgr = SelectManager.Instance;
			// Saved so Exit can put it back; Exit only does so if the condition has not been
			// replaced in the meantime.
			m_OriginalSelectionCondition = mgr.SelectCondition;
			mgr.SelectCondition = m_SelectionCondition;

			mgr.ClearUnselectableItems();

			// Unsubscribed in Exit; a second Enter without an Exit would add the handler twice.
			mgr.CurrentSelectionChanged += new EventHandler<SelectionChangedEventArgs>(SelectMgrCurrentSelectionChanged);
			///COCreateEnd///

			m_ContextMenuInteractionController.CurrentModel = Options.CurrentModel;  // done in DataModelEdit as well
			m_ContextMenuInteractionController.CurrentProject = Options.CurrentProject; // done in DataModelEdit as well

			m_ContextMenuInteractionController.EditObjectTool = m_editObjectTool;  // done in DataModelEdit as well
			m_ContextMenuInteractionController.OperateDate = Options.CurrentDate;
			m_ContextMenuInteractionController.ReferenceFeatureTypeId = 0;

			// Set to 12 while the tool is active and reset to the default value in Exit.
			OsgEditionHelper.SetIntersectionDistance(12d);
			ApplicationBase.Instance.InteractionManager.Activate(m_ContextMenuInteractionController);

			ApplicationBase.DataManager.ObjectsUpdated += new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsUpdated);
		}

		/// <summary>
		/// Set while the handler runs so ObjectsUpdated events raised during that time are ignored.
		/// </summary>
		private bool m_inUpdateName = false;
		// when objects updated, need to update CoClass and LocationalName
		private void DataManager_ObjectsUpdated(object sender, ObjectModelEventArgs e)
		{
			// For each updated feature whose type is listed in LocationFeatureInfos, updates its
			// localisation name and, when that returns true, sets its CoClass source object id.
			// The model of the first such feature gets BeginUpdate once and EndUpdate in the
			// finally block, so all items are assumed to share that model.
			if (m_inUpdateName) return;

			QuadriModel quadriModel = null;
			try
			{
				m_inUpdateName = true;
				var coClassLocInfos = Options.ToCoClassLocInfo();

				foreach (IObjectBase item in e.ObjectCollection)
				{
					var quadriItem = item as QuadriFeatureItem;

					if (quadriItem != null)
					{

						var locInfo = Options.LocationFeatureInfos.Find(x => (x.LocationFeatureTypeId == quadriItem.FeatureTypeId));
						if (locInfo != null)
						{
							if (quadriModel == null)
							{
								quadriModel = quadriItem.Model;
								quadriModel.BeginUpdate();
							}

							if (CoClass.UpdateLocalisationName(quadriItem, "Parent", "++", ".", coClassLocInfos))
							{
								ModelUtil.SetCoClassSourceObjectId(quadriItem);
							}
						}
					}
				}
			}
			finally
			{
				if (quadriModel != null)
				{
					quadriModel.EndUpdate();
				}
				m_inUpdateName = false;
			}
		}

		/// <summary>
		/// Undoes Enter in reverse: selection condition and handler, context menu controller,
		/// object-update handler, change recording, undo state, validation and intersection
		/// distance, then the base Exit.
		/// </summary>
		protected override void Exit()
		{
			///COCreate Start///
			var mgr = SelectManager.Instance;
			mgr.CurrentSelectionChanged -= SelectMgrCurrentSelectionChanged;

			// Only restores the original condition if the current one is still the condition
			// installed in Enter.
			if (mgr.SelectCondition == m_SelectionCondition)
			{
				mgr.SelectCondition = m_OriginalSelectionCondition;
			}

			mgr.ClearCurrentSelection();
			///COCreate End///
			ApplicationBase.Instance.InteractionManager.Deactivate(m_ContextMenuInteractionController);

			ApplicationBase.DataManager.ObjectsUpdated -= DataManager_ObjectsUpdated;

			QuadriModel model = Options.CurrentModel;
			if (model != null)
			{
				// The argument passed to EndRecordChanges depends on whether Confirm ran since the
				// last Enter.
				if (m_hasConfirmed)
				{
					model.EndRecordChanges(false);
				}
				else
				{
					model.EndRecordChanges(true);
				}

				model.ActivateUndo(m_wasUndoActive);

				// Restore the saved settings
				model.Project.AutomaticValidation = m_modelIsUsingAutomaticValidation;
			}
			OsgEditionHelper.SetIntersectionDistance(OsgEditionHelper.GetDefaultIntersectionDistance());

			// call the inherited method last, else some settings are restored from the task serializer, if the user pressed accept
			base.Exit();
		}

		/// <summary>
		/// Confirm also needs at least one classified feature type in the options.
		/// </summary>
		protected override bool CanConfirm()
		{
			return base.CanConfirm()
				&& Options.HasClassifiedFeatureType;
		}

		/// <summary>
		/// Builds the task result query from ResultingFeatures, which OnInteractionResult fills,
		/// and stores date, template files, search distance and CoClass tag settings in the
		/// serializer. Setting m_hasConfirmed changes how Exit ends recording.
		/// </summary>
		protected override void Confirm(ref bool doConfirm)
		{
			Helper.EnsureCurrentModel();
			ClassifyObjectsToolOptions toolOptions = Options;

			TaskExecution execution = Helper.EnsureTaskExecution(true);
			execution.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(toolOptions.ResultingFeatures);

			ClassifyObjectsTaskSerializer taskSerializer = (ClassifyObjectsTaskSerializer)Helper.TaskSerializer;

			taskSerializer.CurrentDate = toolOptions.CurrentDate;
			taskSerializer.TemplateFiles = toolOptions.TemplateFiles;
			taskSerializer.Connect2NetworkSearchDistance = toolOptions.ConnectToLinkSeqSearchDistance;

			m_assignCoClassTag.Save(taskSerializer, toolOptions);

			// We have confirmed, so we should record the changes on this model.
			m_hasConfirmed = true;
		}

		/// <summary>
		/// Asks for confirmation only when the model has recorded changes; returning false keeps
		/// the tool open. CurrentModel must be set here.
		/// </summary>
		protected override bool QueryCancel()
		{
			if (Options.CurrentModel.HasRecordedChanges())
			{
				FrmCancelTool frmCancelTool = new FrmCancelTool();
				if (frmCancelTool.ShowDialog() != DialogResult.OK)
				{
					return false;  // abort the cancellation
				}
			}

			return true;
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// Updates the option that represents the "current date/time", depending
		/// on whether we have a saved value from the task performer serializer.
		/// </summary>
		protected void UpdateOptionCurrentDate()
		{
			// Both sub-tools must already exist, since their controllers are read here; Enter and
			// Options_Changed call it after SetupSubTools.
			QuadriDateTime currentDate = Options.CurrentDate;
			CreateAndLocateObjectOnNetworkInteractionController cl_Con = m_CreateAndPlaceFeatureTool.InteractionController;
			EditLocationalObjectInteractionController el_Con = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;

			if (el_Con != null)
			{
				el_Con.ModifyDate = currentDate;
			}

			if (cl_Con != null)
			{
				cl_Con.CurrentDate = currentDate;
			}
		}

		/// <summary>
		/// Only acts while the tool is activated, that is while CurrentActivationArgs is set; the
		/// flag stops a nested call during the update.
		/// </summary>
		void SelectMgrCurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_Updating)
			{
				return;
			}
			var active = this.CurrentActivationArgs;
			if (active != null)
			{
				m_Updating = true;
				UpdateOptionCurrentFeature();
				m_Updating = false;
			}
		}

		/// <summary>
		/// Updates the option that represents the "current model", depending on
		/// whether we have a saved value from the task performer serializer.
		/// </summary>
		protected void UpdateOptionCurrentModel()
		{
			// A null model clears the model on both sub-tools and sets a null project on the
			// controllers.
			QuadriModel model = Options.CurrentModel;

			// Update inner tools and timewindows
			m_editObjectTool.CurrentModel = model;
			m_CreateAndPlaceFeatureTool.CurrentModel = model;

			UpdateOptionCurrentProject(model?.Project);
		}

		/// <summary>
		/// Sets the project on every InteractionTool in Tools whose controller derives from
		/// ProjectBasedInteractionControllerBase; other tools are skipped.
		/// </summary>
		protected void UpdateOptionCurrentProject(QuadriProject quadriProject)
		{
			foreach (var tool in Tools)
			{
				var interactionTool = tool as InteractionTool;
				if (interactionTool != null)
				{
					var controller = interactionTool.InteractionController as ProjectBasedInteractionControllerBase;
					if (controller != null)
					{
						controller.CurrentProject = quadriProject;
					}
				}
			}
		}

		/// <summary>
		/// The first feature in the current selection becomes the Parent of the edit controller, or
		/// null when no feature is selected; further selected features are ignored.
		/// </summary>
		protected void UpdateOptionCurrentFeature()
		{
			var selectionFeatures = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>();
			QuadriFeatureItem item = null;
			if (selectionFeatures.Count() > 0)
			{
				item = selectionFeatures.First();
			}

			EditLocationalObjectInteractionController el_Con = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;
			if (el_Con != null)
			{
				el_Con.Parent = item;
			}
		}

		/// <summary>
		/// Returns true only when the selection is non-empty and every item is a feature; one
		/// non-feature item makes it false.
		/// </summary>
		private bool AreSomeFeaturesSelected()
		{
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
			{
				return false;
			}

			return selectionSet.AllObjectItems.All(item => item is QuadriFeatureItem);
		}

		#region Undo

		/// <summary>
		/// Clears the selection before undoing the last recorded model operation.
		/// </summary>
		[ActionMethod("Undo", "", AllowedToRunMethodName = "CanUndo")]
		public void Undo()
		{
			QuadriModel model = Options.CurrentModel;
			if (model != null)
			{
				SelectManager.Instance.ClearCurrentSelection();
				model.Undo();
			}
		}

		/// <summary>
		/// Refreshes the Undo action's tooltip to the model's current operation name, or the
		/// generic tooltip when that name is empty, and replaces the tooltip only when its text
		/// differs. The action is looked up by name and must exist.
		/// </summary>
		public bool CanUndo()
		{
			QuadriModel model = Options.CurrentModel;
			if (model == null)
			{
				return false;
			}

			ActionBase action = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Novapoint.Core.NetworkTools.ClassifyObjectsTool:Undo");

			string modelUndoDescription = model.UndoGetOperationName();
			if (modelUndoDescription == string.Empty)
				modelUndoDescription = RibbonResources.UndoTooltip;

			if (action.SuperToolTip.Description != modelUndoDescription)
				action.SuperToolTip = new SuperToolTip(RibbonResources.UndoToolTipTitle, modelUndoDescription);

			return model.UndoHasRecordedChanges();
		}

		#endregion

		#region CopyPasteFeatureLocatinalAttributes

		/// <summary>
		/// Static, so the copied features are shared by all instances and survive tool exit; paste
		/// checks IsAlive because they may have been deleted since.
		/// </summary>
		static List<QuadriFeatureItem> m_copyFromFeatures = null;


		[ActionMethod("CopyFeatureLocationalAttributes", "Copies the selected feature's locational attributes.",
			AllowedToRunMethodName = "CanCopyFeatureLocationalAttributes")]
		public void CopyFeatureLocationalAttributes()
		{
			// Stores every selected feature, not just one, as paste sources; non-feature items are
			// dropped.
			m_copyFromFeatures = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().ToList();
		}

		public bool CanCopyFeatureLocationalAttributes()
		{
			if (Options.CurrentProject == null)
			{
				return false;
			}

			return AreSomeFeaturesSelected();
		}


		/// <summary>
		/// A writable feature can take a paste if its state is Updated or NonChanged, or if its id
		/// is in the project's features open for correction.
		/// </summary>
		private bool CanPasteFeatureLocationalAttributes(QuadriFeatureItem item)
		{
			QuadriModel model = Options.CurrentModel;
			if (model == null)
				return false;

			if (Options.CurrentProject == null)
			{
				return false;
			}

			if (item.ReadOnly)
			{
				return false;
			}

			// SelectManager-selected objects are not necesarily part of the changelog, they can be in the History
			if (item.FeatureState == QuadriItemServerState.Updated ||
				item.FeatureState == QuadriItemServerState.NonChanged)
			{
				return true;
			}
			else if (item.Model.Project.FeatureIDsOpenForCorrection.Contains(item.FeatureId))
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Requires stored sources that are all alive, a non-empty selection, and every selected
		/// feature to pass the per-item check. Non-feature items are filtered out first, so a
		/// selection with no features at all still returns true.
		/// </summary>
		public bool CanPasteFeatureLocationalAttributes()
		{
			QuadriModel model = Options.CurrentModel;
			if (model == null)
				return false;

			if (Options.CurrentProject == null)
			{
				return false;
			}

			if (m_copyFromFeatures == null)
			{
				// We have no features saved in memory.
				return false;
			}

			if (!m_copyFromFeatures.All(item => item.IsAlive))
			{
				return false;
			}

			// Check that we have at least one paste target
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
			{
				return false;
			}

			var features = selectionSet.AllObjectItems.OfType<QuadriFeatureItem>();

			return features.All(item => CanPasteFeatureLocationalAttributes(item));
		}

		/// <summary>
		/// The paste runs inside an undo group named by the resource, so one Undo reverts it.
		/// </summary>
		[ActionMethod("PasteFeatureLocationalAttributes", "Pastes the previously copied locational attributes to all selected features.",
			AllowedToRunMethodName = "CanPasteFeatureLocationalAttributes")]
		public void PasteFeatureLocationalAttributes()
		{
			QuadriModel model = Options.CurrentModel;
			model.UndoBeginRecordChanges(RibbonResources.PasteFeatureLocationalAttributes);
			PasteFeatureLocationalAttributes(false);
			model.UndoEndRecordChanges();
		}

		/// <summary>
		/// Aborts the current FSM state first; if another tool then remains active it is cancelled,
		/// and nothing is pasted if that cancellation is refused.
		/// </summary>
		private void PasteFeatureLocationalAttributes(bool append)
		{
			// consume all fsm states, must be moved to a sublayer in the fsm hierarchy
			if (ApplicationBase.Instance.FsmManager.Current != null)
			{
				ApplicationBase.Instance.FsmManager.Current.Consume("abort", null);
				if (this.Manager.ActiveTool != this)
				{
					if (!this.Manager.CancelActiveTool())
					{
						return;
					}
				}
			}

			QuadriModel model = null;
			// Deferred query: it is re-evaluated by FirstOrDefault, Intersect and the loop,
			// filtering the current selection each time.
			IEnumerable<QuadriFeatureItem> targets =
				SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().Where(item => CanPasteFeatureLocationalAttributes(item));

			// Need to set model here, in case there are no targets. Else do nothing and just return.
			var first = targets.FirstOrDefault();
			if (first == null)
			{
				return;
			}

			// The model of the first target is used for BeginUpdate and EndUpdate around all
			// targets.
			model = first.Model;
			if (model == null)
			{
				return;
			}

			// Do the copy/paste
			if (m_copyFromFeatures != null)
			{
				if (m_copyFromFeatures.All(item => item.IsAlive))
				{
					/// make sure there are no surprises  and as an optimalization
					/// it doesn't make sense to copy the same attribute values, thats for sure
					if (targets.Intersect(m_copyFromFeatures).Any())
					{
						return;
					}

					model.BeginUpdate();
					try
					{
						foreach (var target in targets)
						{
							// Append merges the copied attributes into the target, otherwise they
							// replace them; network attributes, associations and parent are only
							// refreshed when this returns true.
							var result = append
								? Utils.Utils.AppendToLocationalAttribute(m_copyFromFeatures, target)
								: Utils.Utils.CopyLocationalAttributes(m_copyFromFeatures, target);
							if (result)
							{
								NetworkCreator.SetAttributesFromNetwork(target, null);
								NetworkCreator.CreateAssociations(target);
								CoClass.ErrorCode errCode = CoClass.SetParentBySegment(target, 0, null, "Parent", false);

								// An existing parent is logged as info and a missing parent as a
								// warning; other error codes are not logged.
								switch (errCode)
								{
									case CoClass.ErrorCode.ClassifiedFeatureAlreadyHasParent:
										var logger = UserLogManager.GetLogger("SetParent");
										logger.Info(new UserLogItem(int.MaxValue, Cyvovo.Novapoint.Core.Network.Resources.CoClassAlreadyHasParent) { Item = target });
										break;

									case CoClass.ErrorCode.ParentNotFound:
										logger = UserLogManager.GetLogger("SetParent");
										logger.Warn(new UserLogItem(int.MaxValue, Cyvovo.Novapoint.Core.Network.Resources.CannoFindParent) { Item = target });
										break;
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
		}
		#endregion

		/// <summary>
		/// Paste-merge is allowed under exactly the same conditions as plain paste.
		/// </summary>
		public bool CanPasteMergeFeatureLocationalAttributes()
		{
			return CanPasteFeatureLocationalAttributes();
		}

		/// <summary>
		/// Same as paste but with append set, so copied locational attributes are merged into those
		/// of each target.
		/// </summary>
		[ActionMethod("PasteMergeFeatureLocationalAttributes", "Pastes and merges the previously copied locational attributes to all selected features.",
			AllowedToRunMethodName = "CanPasteMergeFeatureLocationalAttributes")]
		public void PasteMergeFeatureLocationalAttributes()
		{
			QuadriModel model = Options.CurrentModel;
			model.UndoBeginRecordChanges(RibbonResources.PasteMergeFeatureLocationalAttributes);
			PasteFeatureLocationalAttributes(true);
			model.UndoEndRecordChanges();
		}

		[ActionMethod("ConnectToNetworkBySpatial", "", AllowedToRunMethodName = "CanConnectToNetworkBySpatial")]
		public void ConnectToNetworkBySpatial()
		{
			ConnectToNetworkBySpatial(false);
		}

		/// <summary>
		/// Warns and stops when nothing, or nothing that is a feature, is selected. All selected
		/// features are passed to the connector with the options and overrideLoc inside one undo
		/// group; the parameterless action passes false.
		/// </summary>
		public void ConnectToNetworkBySpatial(bool overrideLoc)
		{
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
			{
				UserLogManager.GetLogger("ConnectToNetworkBySpatial").Warn(Resources.HaveToSelectFeature);
				return;
			}

			QuadriModel model = Options.CurrentModel;
			var items = selectionSet.AllObjectItems.OfType<QuadriFeatureItem>();
			if (items.Count() == 0)
			{
				UserLogManager.GetLogger("ConnectToNetworkBySpatial").Warn(Resources.HaveToSelectFeature);
				return;
			}

			ConnectToNetElementBySpatial connectToNetElementBySpatial = new ConnectToNetElementBySpatial();
			try
			{
				model.UndoBeginRecordChanges(Resources.ConnectToNetElement);
				model.BeginUpdate();
				connectToNetElementBySpatial.ConnectFeaturesToNetElement(items, Options, overrideLoc);
			}
			finally
			{
				model.EndUpdate();
				model.UndoEndRecordChanges();
			}
		}

		/// <summary>
		/// Enabled only with a classified feature type and at least one selected, alive feature
		/// that has spatial attributes.
		/// </summary>
		public bool CanConnectToNetworkBySpatial()
		{
			if (!Options.HasClassifiedFeatureType)
				return false;

			// check if some items are selected and if any item has geometry
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
			{
				return false;
			}

			foreach (QuadriFeatureItem item in selectionSet.AllObjectItems.OfType<QuadriFeatureItem>())
			{
				if (item.IsAlive)
				{
					if (item.SpatialAttributes.Count > 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		#region CoClass

		/// <summary>
		/// Enabled when the current model supports CoClass and at least one selected feature has
		/// locational attributes.
		/// </summary>
		public bool CanAssignCoClassTag()
		{
			QuadriModel model = Options.CurrentModel;
			if (model == null || !CoClass.IsSupportCoClass(Options.CurrentModel))
				return false;

			// check if some items are selected and if any item has locational attributes
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count == 0)
			{
				return false;
			}

			foreach (QuadriFeatureItem item in selectionSet.AllObjectItems.OfType<QuadriFeatureItem>())
			{
				if (item.LocationalAttributes.Count > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Runs the CoClass tag assignment on all selected features within one undo group and one
		/// model update; does nothing when the selection is empty.
		/// </summary>
		[ActionMethod("AssignCoClassTag", "", AllowedToRunMethodName = "CanAssignCoClassTag")]
		public void AssignCoClassTagAction()
		{
			ReadOnlySelectionSet selectionSet = SelectManager.Instance.CurrentSelection;
			if (selectionSet.Count != 0)
			{
				QuadriModel model = Options.CurrentModel;
				var items = selectionSet.AllObjectItems.OfType<QuadriFeatureItem>();
				try
				{
					model.UndoBeginRecordChanges(Resources.ConnectToNetElement);
					model.BeginUpdate();
					m_assignCoClassTag.Assign(items, Options);
				}
				finally
				{
					model.EndUpdate();
					model.UndoEndRecordChanges();
				}
			}
		}

		#endregion

		/// <summary>
		/// Opens the settings dialog modally, owned by the main form, on the same options object.
		/// </summary>
		[ActionMethod("Settings Dialog")]
		public void OpenSettingsDialog()
		{
			FrmClassifyObjectsToolSetting frm = new FrmClassifyObjectsToolSetting(Options);
			frm.ShowDialog(ApplicationBase.Instance.MainForm);
		}

		#endregion Private Methods

		#region Methods

		/// <summary>
		/// The tool must be the active comprehensive tool with a current model, otherwise it
		/// throws. The template is read again from its source file; a template with a wizard
		/// returns false without activating anything. Otherwise the create controller gets the
		/// template, existing-object checking is turned off and the create sub-tool is activated.
		/// </summary>
		public bool ApplyNewObjectTemplate(Template template)
		{
			if (template == null)
			{
				throw new ArgumentNullException(nameof(template));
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

			Template wizTemplate = Options.TemplateManager.ReadTemplate(template.SourceFile);
			if (wizTemplate.HasWizard) return false;

			CreateAndLocateObjectOnNetworkInteractionController interactionController = m_CreateAndPlaceFeatureTool.InteractionController;
			interactionController.FeatureTemplate = wizTemplate;
			interactionController.CheckExistingObjects = false;

			Manager.Activate(m_CreateAndPlaceFeatureTool);
			return true;
		}

		#endregion methods

		#region Callback after InteractionResult from CreateAndLocateObjectOnNetworkInteractionController

		/// <summary>
		/// Ignores results of other types. Each created item is added to ResultingFeatures, which
		/// Confirm turns into the task result, and gets its default attributes, all inside one
		/// model update.
		/// </summary>
		private void OnInteractionResult(InteractionResult interactionResult)
		{
			CreateAndLocateObjectOnNetworkInteractionResult result = interactionResult as CreateAndLocateObjectOnNetworkInteractionResult;
			if (result == null)
			{
				return;
			}
			QuadriModel model = Options.CurrentModel;

			try
			{
				model.BeginUpdate();
				for (int itemIdx = 0; itemIdx < result.Items.Count; itemIdx++)
				{
					QuadriFeatureItem quadriFeatureItem = result.Items[itemIdx] as QuadriFeatureItem;

					Options.ResultingFeatures.Add(quadriFeatureItem);

					UpdateDefaultAttribute(quadriFeatureItem);
				}
			}
			finally
			{
				model.EndUpdate();
			}
		}

		/// <summary>
		/// Sets the CoClass source and tries to set the parent by segment, warning when no parent
		/// is found. Then the first location info matching the feature type with a non-blank
		/// default writes that default into its code attribute, creating the attribute if the
		/// feature type defines it.
		/// </summary>
		private void UpdateDefaultAttribute(QuadriFeatureItem f)
		{
			ModelUtil.SetCoClassSource(f);
			CoClass.ErrorCode errCode = CoClass.SetParentBySegment(f, 0, null, "Parent", true);
			if (errCode == CoClass.ErrorCode.ParentNotFound)
			{
				var logger = UserLogManager.GetLogger("SetParent");
				logger.Warn(new UserLogItem(int.MaxValue, Cyvovo.Novapoint.Core.Network.Resources.CannoFindParent) { Item = f });
			}

			var locInfos = Options.LocationFeatureInfos;
			foreach (var locInfo in locInfos)
			{
				if (locInfo.LocationFeatureTypeId == f.FeatureTypeId
					&& !string.IsNullOrWhiteSpace(locInfo.DefaultValue))
				{
					QuadriAttributeSet attributes = f.Attributes;
					QuadriBaseAttribute attribute;
					if (!attributes.TryGetAttribute(locInfo.LocFeatureCodeATypeId, out attribute))
					{
						if (f.FeatureType.AttributeTypes.Find(locInfo.LocFeatureCodeATypeId) != null)
						{
							attribute = attributes.CreateNewAttribute(locInfo.LocFeatureCodeATypeId);
						}
					}
					// Either way the loop stops at the first matching info, so later infos for the
					// same type are never applied.
					if (attribute == null)
						break;

					attribute.SetValue(locInfo.DefaultValue);
					break;
				}
			}
		}
		#endregion
	}
}
