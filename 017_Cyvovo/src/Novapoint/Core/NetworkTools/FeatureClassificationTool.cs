/*
 * Assigns classification codes and running numbers to the user's selected model features and
 * records the choices as a task. Enter starts recording model changes, reloads the previous
 * execution's result features and selects them, and subscribes to selection and deletion events.
 * The user picks a classification node and settings. Apply resolves that node, downloading the
 * classification structure if needed, and writes codes through AssignFunctionalTag, which walks
 * the node up to its ancestors for each reference link. It then checks for duplicate codes.
 * Confirm runs Apply if it is still pending, then stores the result features and settings in the
 * task serializer. Exit unsubscribes and ends change recording according to whether Confirm
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using log4net;

using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;

using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.CoClass;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;
using Cyvovo.Novapoint.Core.UI.ClassificationPresentation.Model;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.UI.UserControls;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	public class FeatureClassificationTool : TaskPerformerComprehensiveTool
	{

		/// <summary>
		/// Found lazily in SetupSubTools and cached. If the tool manager has no such tool it stays
		/// null, and the lookup is tried again on the next setup.
		/// </summary>
		protected ToolBase m_selectByQueryTool;

		/// <summary>
		/// Set only at the end of a successful Confirm. Exit passes its negation to
		/// EndRecordChanges, so the recorded changes are closed differently for confirmed and
		/// unconfirmed sessions.
		/// </summary>
		protected bool m_isConfirmed = false;
		/// <summary>
		/// True once Apply has written codes without error. Enter, selection changes, a new node
		/// and accepted settings reset it. CanApply needs it false, and Confirm runs Apply first
		/// whenever it is false.
		/// </summary>
		protected bool m_isApplied = false;

		#region Constructors

		public FeatureClassificationTool() : base(new FeatureClassificationToolOptions(), false)
		{

		}
		#endregion // Constructors

		#region Public Properties

		public FeatureClassificationToolOptions Options
		{
			// The cast holds because the constructor hands the base a
			// FeatureClassificationToolOptions instance.
			get { return (FeatureClassificationToolOptions)base.Options; }
		}

		public override TaskPerformerVerb Verb
		{
			get { return TaskPerformerVerb.Modify; }
		}

		#endregion // Public Properties

		#region Methods

		/// <summary>
		/// Creates a taskserializer that is used to read and write task serialization.
		/// </summary>
		/// <remarks>
		/// By overriding this method in a derived class, other taskserializers
		/// can be used.
		/// </remarks>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new Cyvovo.Novapoint.Core.IO.TaskSerializers.FeatureClassificationTaskSerializer();
		}

		/// <summary>
		/// Copies the stored task settings into the options. Confirm copies the same seven values
		/// back the other way, so a new setting must be added in both places to survive a save and
		/// reload.
		/// </summary>
		public static void InitializeOptions(Cyvovo.Novapoint.Core.IO.TaskSerializers.FeatureClassificationTaskSerializer ts, FeatureClassificationToolOptions opt)
		{
			opt.FunctionalRN = ts.FunctionalRN;
			opt.ConstructiveRN = ts.ConstructiveRN;
			opt.ComponentRN = ts.ComponentRN;
			opt.IncreasingRNToNorth = ts.IncreasingRNToNorth;
			opt.UseSameRNForObjAtSameNetLoc = ts.UseSameRunningNumberAtSameNetLoc;
			opt.SameNetLocTol = ts.SameNetLocTolerance;
			opt.ClassificationNodePath = ts.ClassificationNodePath;
		}
		/// <summary>
		/// Initializes options accompanied with given task serializer. 
		/// </summary>
		/// <param name="taskSerializer"></param>
		protected override void InitializeOptions(Cyvovo.Novapoint.Core.IO.TaskSerializerBase taskSerializer)
		{
			// Assumes the serializer came from CreateTaskSerializer; any other serializer type
			// makes this cast throw InvalidCastException.
			InitializeOptions((Cyvovo.Novapoint.Core.IO.TaskSerializers.FeatureClassificationTaskSerializer)taskSerializer, this.Options);
		}


		/// <summary>
		/// Sets up subtools.
		/// </summary>
		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			if (m_selectByQueryTool == null)
			{
				ToolManager toolManager = ApplicationBase.Instance.ToolManager;
				m_selectByQueryTool = toolManager.Find("Cyvovo.Novapoint.Core.Tools.SelectionByQueryTool");
			}
			if (m_selectByQueryTool != null)
				subTools.Add(m_selectByQueryTool);
		}

		/// <summary>
		/// Called when the Tool has been enetered.
		/// </summary>
		protected override void Enter()
		{
			// Both flags start false on each entry, so a re-entered tool always needs a fresh
			// Apply before it can confirm.
			base.Enter();
			m_isConfirmed = false;
			m_isApplied = false;

			QuadriModel currentModel = Helper.EnsureCurrentModel();
			if (currentModel != null)
			{
				// Paired with EndRecordChanges in Exit; every code written while the tool is open
				// falls inside this recording.
				currentModel.BeginRecordChanges();
				// Reloads what the last execution classified and replaces the current selection
				// with it, so reopening a task shows its earlier result features selected.
				InitResultingFeatures(Options, this.Helper.CurrentTaskDefinition);

				if (Options.ResultingFeatures.Count > 0)
				{
					List<SelectedItemBase> selectedItems = new List<SelectedItemBase>(Options.ResultingFeatures.Count);

					foreach (QuadriFeatureItem f in Options.ResultingFeatures)
					{
						selectedItems.Add(new SelectedItemBase(f));
					}

					if (selectedItems.Count > 0)
					{
						SelectManager.Instance.MultipleItemsChosen(selectedItems, ItemCombinationMethod.Replace);
					}

				}
			}
			// Both handlers are removed in Exit. They keep m_isApplied and ResultingFeatures
			// consistent with what the user does while the tool is open.
			SelectManager.Instance.CurrentSelectionChanged += new EventHandler<SelectionChangedEventArgs>(CurrentSelectionChanged);
			ApplicationBase.DataManager.ObjectsRemoved += new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsRemoved);

			ClassificationConfig.CheckForConfig(currentModel);
		}



		void CurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Any change of selection makes the earlier Apply stale, so CanApply turns true again
			// and Confirm re-runs Apply.
			this.m_isApplied = false;
		}

		/// <summary>
		/// Clears the list and then refills it from the last execution's ResultQuery. A null task
		/// definition, no execution, no query or a null feature set all leave the list empty. It is
		/// static so it can run without a tool instance.
		/// </summary>
		public static void InitResultingFeatures(FeatureClassificationToolOptions opt, QuadriTaskDefinition taskDef)
		{
			opt.ResultingFeatures.Clear();

			QuadriTaskExecution taskExec = taskDef?.LastExecution;
			if (taskExec != null)
			{
				QuadriFeatureQuery featureQuery = taskExec.ResultQuery;

				if (featureQuery != null)
				{
					QuadriFeatureSet features = taskDef.Model.Project.GetFeatures(featureQuery, true);
					if (features != null)
					{
						for (int i = 0; i < features.Count; i++)
						{
							QuadriFeatureItem f = features.GetItemFromIndex(i);
							opt.ResultingFeatures.Add(f);
						}
					}
				}
			}
		}
		/// <summary>
		/// Drops deleted features from the result list, so the instance query built in Confirm does
		/// not include them.
		/// </summary>
		void DataManager_ObjectsRemoved(object sender, ObjectModelEventArgs e)
		{
			foreach (IObjectBase o in e.ObjectCollection)
			{
				QuadriFeatureItem f = o as QuadriFeatureItem;
				if (f != null)
				{
					Options.ResultingFeatures.Remove(f);
				}
			}
		}
		/// <summary>
		/// Called when the Tool will exit.
		/// </summary>
		protected override void Exit()
		{
			// Unsubscribes before base.Exit, matching the subscriptions made in Enter.
			SelectManager.Instance.CurrentSelectionChanged -= CurrentSelectionChanged;
			ApplicationBase.DataManager.ObjectsRemoved -= DataManager_ObjectsRemoved;
			base.Exit();
			this.Helper.EnsureCurrentModel().EndRecordChanges(!m_isConfirmed);
		}
		/// <summary>
		/// Called when testing if Confirm may be called.
		/// </summary>
		/// <returns></returns>
		protected override bool CanConfirm()
		{
			// Confirm needs a chosen classification path, a classification config on the current
			// model and a non-empty selection made only of features.
			return base.CanConfirm() && Options.HasClassificationNodePath && this.CanAssignClassification() && HasSelectedFeature;
		}

		public bool CanApply()
		{
			// Same conditions as CanConfirm, plus Apply must not already have run since the last
			// change.
			return !m_isApplied && Options.HasClassificationNodePath && this.CanAssignClassification() && HasSelectedFeature;
		}
		/// <summary>
		/// Called when user press the Apply button.
		/// </summary>
		[ActionMethod("Apply", AllowedToRunMethodName = "CanApply")]
		public void Apply()
		{
			try
			{
				// The flag is set first; every failure path below sets it back to false before
				// returning.
				m_isApplied = true;
				Cursor.Current = Cursors.WaitCursor;
				FeatureClassificationToolOptions opt = Options;
				// First tries to resolve the node without a catalog. Only if that fails is the
				// classification structure fetched, synchronously by blocking on the async call,
				// and the path resolved again against it.
				GenericClassificationNode node = opt.GetClassificationNode(null);
				if (node == null)
				{
					ClassificationSource source = new ClassificationSource();
					FeatureCatalogCustomization fSet = source.GetClassificationsAsync(false).GetAwaiter().GetResult();
					if (fSet == null)
					{
						UserLogManager.GetLogger(typeof(FeatureClassificationTool)).Error(Resources.CannotDownloadClassificationStructure);
						m_isApplied = false;
						return;
					}

					node = opt.GetClassificationNode(fSet);
					if (node == null)
					{
						List<KeyValuePair<string, string>> userPath = opt.ClassificationNodePath;

						StringBuilder sb = new StringBuilder();
						// Walks the path from its last entry to its first, joining keys with dots.
						// For example, keys k0, k1, k2 become "k2.k1.k0" in the error message.
						for (int i = userPath.Count - 1; i >= 0; i--)
						{
							if (sb.Length > 0)
								sb.Append('.');
							sb.Append(userPath[i].Key);
						}
						UserLogManager.GetLogger("AssignGroup").ErrorFormat(Resources.CannotFindClassificationNodeForSelectedPath, sb);
						m_isApplied = false;
						return;
					}
				}
				/// Ok, good. let's add CoClassCode
				QuadriModel model = Helper.EnsureCurrentModel();
				ClassificationConfig config = ClassificationConfig.GetConfig(model);
				// Writes codes to the selected writable features and appends them to
				// ResultingFeatures, which the collection and duplicate check below then read.
				this.AssignClassification(model, config, node);

				if (opt.ResultingFeatures != null && opt.ResultingFeatures.Count > 0)
				{
					// A hash set, so a link shared by several result features is checked only
					// once.
					HashSet<QuadriRefLink> nets = new HashSet<QuadriRefLink>();
					foreach (QuadriFeatureItem feature in opt.ResultingFeatures)
					{
						QuadriNetElementSet netElems = feature.GetConnectedNetElements();
						if (netElems != null && netElems.Count > 0)
						{
							for (int j = 0; j < netElems.Count; j++)
							{
								QuadriRefLink netElem = netElems.GetItem(j) as QuadriRefLink;
								if (netElem != null)
								{
									nets.Add(netElem);
								}
							}
						}
					}

					// Duplicate checking runs only when objects at the same network location are
					// not meant to share a running number. In both cases Apply ends here once the
					// check is done.
					if (nets.Count > 0 && !opt.UseSameRNForObjAtSameNetLoc)
					{
						foreach (QuadriRefLink refLink in nets)
						{
							QuadriFeatureSet feature2Assign = null;
							// A null result means this link has no duplicate codes. Otherwise each
							// entry maps a duplicated code to the IDs of the features that carry
							// it.
							Dictionary<string, int[]> emplicatedFeature = AssignCoClassTag.Validate(refLink, config.ClassificationTag, 0, config.CoClassFeatureTypeId);
							if (emplicatedFeature != null)
							{
								// Duplicates block Confirm. The codes already written stay in the
								// recorded changes.
								m_isApplied = false;
								if (feature2Assign == null)
								{
									feature2Assign = refLink.GetAllFeatures();
								}
								foreach (KeyValuePair<string, int[]> pair in emplicatedFeature)
								{
									string str = ClassificationLocationTool.FormatFeatures(feature2Assign, pair.Value);
									// The log entry is tied to the first feature in each duplicate
									// group.
									QuadriFeatureItem item = feature2Assign.GetItemFromID(pair.Value[0]);
									str = string.Format(Resources.Duplicate_ClassificationCode, pair.Key, str); ;
									UserLogItem log = new UserLogItem(int.MaxValue, str);
									log.Item = item;
									UserLogManager.GetLogger(GetType()).Error(log);

								}
							}
						}
						return;
					}
				}
			}
			finally
			{
				// Runs on every path, including the early returns, so the wait cursor never stays
				// on.
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// Called when the Confirm button has been pressed.
		/// </summary>
		/// <param name="doConfirm"></param>
		protected override void Confirm(ref Boolean doConfirm)
		{
			// Confirm adopts whatever Apply concluded: a node that cannot be resolved or a
			// duplicate code cancels the confirmation.
			if (!m_isApplied)
			{
				Apply();
			}
			doConfirm = m_isApplied;
			if (doConfirm)
			{
				QuadriModel model = Helper.EnsureCurrentModel();
				try
				{
					// The finally block closes the batch update even if writing the task data
					// throws.
					model.BeginBatchUpdate();
					FeatureClassificationToolOptions opt = Options;

					// This instance query is what InitResultingFeatures reads back the next time
					// the task is entered.
					QuadriTaskExecution taskExec = Helper.EnsureTaskExecution(true);
					/// update resulting features
					taskExec.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(opt.ResultingFeatures);
					/// update variables

					FeatureClassificationTaskSerializer ser = (FeatureClassificationTaskSerializer)Helper.TaskSerializer;
					// Mirror of the static InitializeOptions, in the opposite direction.
					ser.FunctionalRN = opt.FunctionalRN;
					ser.ConstructiveRN = opt.ConstructiveRN;
					ser.ComponentRN = opt.ComponentRN;
					ser.IncreasingRNToNorth = opt.IncreasingRNToNorth;
					ser.UseSameRunningNumberAtSameNetLoc = opt.UseSameRNForObjAtSameNetLoc;
					ser.SameNetLocTolerance = opt.SameNetLocTol;
					ser.ClassificationNodePath = opt.ClassificationNodePath;
					// Set only after every step above has finished without throwing, so Exit
					// treats the session as confirmed only then.
					m_isConfirmed = true;
				}
				finally
				{
					model.EndBatchUpdate();
				}
			}
		}

		/// <summary>
		/// Ask users if they really want to cancel and loss all the changes
		/// </summary>
		protected override bool QueryCancel()
		{
			// Asks the user only when the model has recorded changes. If the dialog is not
			// accepted, it returns false and the tool stays open; with no model or no changes,
			// cancel goes ahead at once.
			QuadriModel model = Helper.EnsureCurrentModel();
			if (model != null)
			{
				if (model.HasRecordedChanges())
				{
					if (new FrmCancelTool().ShowDialog() != System.Windows.Forms.DialogResult.OK)
						return false;
				}
			}
			return true;
		}
		#region tools for validating and assign tag on Location

		/// <summary>
		/// Validate the the given code doesn't duplicated
		/// </summary>
		/// <param name="refLink"></param>
		/// <param name="node">The functional classification code</param>
		/// <param name="config"></param>
		/// <param name="assignTool"></param>
		/// <param name="ignoreResultFeatures">
		/// Features might be part of assignment already.
		/// We don't want to detect them as duplicates during tryouts.
		/// </param>
		private bool Validate(QuadriRefLink refLink, GenericClassificationNode node, ClassificationConfig config, AssignCoClassTag assignTool, bool ignoreResultFeatures)
		{
			// Walks from the chosen node up through its parents and stops at the first level
			// without a matching functional code in the config. It returns false at the first
			// duplicate it reports, and true if every level passes.
			GenericClassificationNode runningNode = node;

			while (runningNode != null)
			{
				FunctionalClassificationCode matchingConfigCode = config.FunctionalClassificationCodes.Find(x => x.CatId == runningNode.categoryIdentifier);
				if (matchingConfigCode == null)
					break;

				assignTool.SetCode(runningNode.code, matchingConfigCode.MappedCodeATypeId, matchingConfigCode.MappedRNATypeId);

				bool hasRN = false;
				bool isConstRNAssigned = false;
				// Levels outside the three categories leave hasRN false, so they are not checked
				// and the walk simply moves to the parent.
				int rn = 1;
				switch (runningNode.categoryEnum)
				{
					case GenericClassificationNodeCategory.Functional:
						hasRN = true;
						// Auto-detect takes the first free number. "Use existing" skips the check
						// for this level, and otherwise the fixed number from the options is used.
						if (Options.IsAutoDetectFunctionalRN)
							rn = assignTool.FindFirstFreeRN(true);
						else if (Options.IsUseExistingFunctionalRN)
							hasRN = false;
						else
							rn = Options.FunctionalRN;
						break;
					case GenericClassificationNodeCategory.Constructive:
						hasRN = true;
						if (Options.IsAutoDetectConstructiveRN)
							rn = assignTool.FindFirstFreeRN(true);
						else if (Options.IsUseExistingConstructiveRN)
							hasRN = false;
						else
							rn = Options.ConstructiveRN;
						break;
					case GenericClassificationNodeCategory.Component:
						hasRN = true;
						if (Options.IsAutoDetectComponentRN)
							rn = assignTool.FindFirstFreeRN(true);
						else if (Options.IsUseExistingComponentRN)
							hasRN = false;
						else
							rn = Options.ComponentRN;
						// Only the component level validates with isConstRNAssigned set.
						isConstRNAssigned = true;
						break;
				}
				if (hasRN)
				{
					// Returns the IDs of features that clash with this code and number, or null
					// when there is no clash.
					List<int> origFeatures = assignTool.ValidateCode(rn, isConstRNAssigned, config.CoClassFeatureTypeId, true);
					if (origFeatures != null)
					{
						QuadriFeatureSet feature2Assign = refLink.GetAllFeatures();
						QuadriFeatureItem feature = null;
						string str = null;
						// Clashes with features already in the result list are ignored, so
						// features that belong to this assignment are not reported against
						// themselves. If every clash is one of them, str stays null and the level
						// passes.
						if (ignoreResultFeatures)
						{
							/// features might be part of result already. we don't want to detect them as duplicate
							ObjectInfoProvider op = ApplicationBase.Instance.ObjectInfoProvider;
							List<string> features = new List<string>();
							foreach (int k in origFeatures)
							{
								QuadriFeatureItem f = feature2Assign.GetItemFromID(k);
								if (f != null && !Options.ResultingFeatures.Contains(f))
								{
									features.Add(op.GetObjectName(f));
									if (feature == null)
										feature = f;
								}
							}
							if (features.Count > 0)
							{
								str = string.Join(", ", features);
							}
						}
						else
						{
							str = ClassificationLocationTool.FormatFeatures(feature2Assign, origFeatures);
						}


						if (str != null)
						{
							// When the clashes were formatted without filtering, the first
							// clashing ID supplies the feature for the message.
							if (feature == null)
								feature = feature2Assign.GetItemFromID(origFeatures[0]);

							QuadriBaseAttribute rnAttribute = feature.Attributes.GetAttribute(matchingConfigCode.MappedRNATypeId);
							str = string.Format(Resources.AssignCodeClassCode2ModelFeature_Duplicate, runningNode.code, rnAttribute.GetValue(), str);
							UserLogItem log = new UserLogItem(int.MaxValue, str);
							log.Item = feature;
							UserLogManager.GetLogger(GetType()).Error(log);

							return false;
						}
					}
				}

				runningNode = runningNode.parent;
			}
			return true;
		}
		#region Fund Mental Assignments

		/// <summary>
		/// Assign code to features
		/// </summary>
		/// <param name="node">classification</param>
		/// <param name="fSet">a feature catlog customization contains classification structure</param>
		/// <param name="config">config</param>
		/// <param name="concatenatedCoClassCode"></param>
		/// <param name="feature2Assign"></param>
		public static int AssignFunctionalTag(GenericClassificationNode node, FeatureCatalogCustomization fSet,
			ClassificationConfig config, AssignCoClassTag concatenatedCoClassCode, QuadriFeatureSet feature2Assign, bool ignoreResultFeatures, FeatureClassificationToolOptions opt)
		{
			// Collects the distinct reference links of the given features and writes the node's
			// code chain on each one. It returns the sum of the counts that SetData reports per
			// link. A feature on several links is counted once per link, so the total can exceed
			// the number of features.
			bool refLinkMissing = false;
			HashSet<QuadriRefLink> refLinksSet = new HashSet<QuadriRefLink>();
			int retVal = 0;

			for (int i = 0; i < feature2Assign.Count; i++)
			{
				QuadriNetElementSet netElems = feature2Assign.GetItemFromIndex(i).GetConnectedNetElements();
				if (netElems != null && netElems.Count > 0)
				{

					for (int j = 0; j < netElems.Count; j++)
					{
						QuadriRefLink netElem = netElems.GetItem(j) as QuadriRefLink;
						if (netElem != null)
						{
							refLinksSet.Add(netElem);
						}
					}
				}
				else
				{
					// Features with no connected network element get no codes; a single warning
					// covers all of them.
					refLinkMissing = true;
				}
			}

			if (refLinkMissing)
				UserLogManager.GetLogger("AssignTag").Warn(Resources.FeatureWithoutRefLink);

			QuadriModel model = feature2Assign.Model;

			// The last location category in the config is used as the project structure category.
			// Enumerable.Last throws InvalidOperationException if that list is empty.
			ClassificationLocationFeatureWithStructCat projectStructCatInfo = config.LocationFeatureWithStructCats.Last();
			AssignCoClassTag tagAssigner = new AssignCoClassTag(
					node.GetParentCodesByCategory(projectStructCatInfo.CategoryId),
					projectStructCatInfo.FeatureTypeId,
					projectStructCatInfo.CodeAttrTypeId,
					config.GetCoClassLocInfo()
					);

			foreach (QuadriRefLink refLink in refLinksSet)
			{
				int num = tagAssigner.SetData(refLink, feature2Assign);
				List<int> spaceFeatures = tagAssigner.FoundSpaceFeatures();
				// A link with no space feature is logged and skipped; the other links are still
				// processed.
				if (spaceFeatures == null || spaceFeatures.Count == 0)
				{
					UserLogManager.GetLogger("AssignTag").Error(Resources.FeatureClassificationTool_NoSpace);
					continue;
				}
				// When several space features qualify, the user chooses one. Cancelling returns
				// the total so far and leaves this link and all later links untouched.
				if ((spaceFeatures.Count > 1))
				{
					FrmSelectSpaceFeature spaceSelector = new FrmSelectSpaceFeature(projectStructCatInfo.FeatureTypeId,
						spaceFeatures, model);
					if (spaceSelector.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) != DialogResult.OK)
						return retVal;

					tagAssigner.SetActiveSpace(spaceSelector.SelectedIndex);
				}

				var features_need_update = tagAssigner.GetFeaturesNeedUpdated();/// NSpatial might update the tag after we update it here. with new RN value. We need track 
																				/// the feature we changed codes
				retVal += num;
				// Computed once per link and used only by the component level below.
				bool sameDir = FeatureClassificationTool.IsSameDirWithLinkSeq(refLink, opt); ;
				GenericClassificationNode runningNode = node;
				// Writes codes from the chosen node up through its ancestors. Unlike Validate, it
				// stops at the first level that is not functional, constructive or component.
				while (runningNode != null)
				{
					FunctionalClassificationCode matchingConfigCode = config.FunctionalClassificationCodes.Find(x => x.CatId == runningNode.categoryIdentifier);
					if (matchingConfigCode == null)
						break;

					tagAssigner.SetCode(runningNode.code,
						matchingConfigCode.MappedCodeATypeId, matchingConfigCode.MappedRNATypeId);

					bool hasRN = false;
					bool isConstRNAssigned = false;
					int rn = 1;
					// Auto-detect and "use existing" both take the first free number, but "use
					// existing" marks a new number as not needed. A fixed option value is used as
					// given.
					bool new_RN_needed = true;
					switch (runningNode.categoryEnum)
					{
						case GenericClassificationNodeCategory.Functional:
							hasRN = true;
							if (opt.IsAutoDetectFunctionalRN)
							{
								rn = tagAssigner.FindFirstFreeRN(true);
							}
							else
							{
								if (opt.IsUseExistingFunctionalRN)
								{
									new_RN_needed = false;
									rn = tagAssigner.FindFirstFreeRN(true);
								}
								else
								{
									rn = opt.FunctionalRN;
								}
							}
							break;
						case GenericClassificationNodeCategory.Constructive:
							hasRN = true;
							if (opt.IsAutoDetectConstructiveRN)
							{
								rn = tagAssigner.FindFirstFreeRN(true);
							}
							else
							{
								if (opt.IsUseExistingConstructiveRN)
								{
									new_RN_needed = false;
									rn = tagAssigner.FindFirstFreeRN(true);
								}
								else
								{
									rn = opt.ConstructiveRN;
								}
							}
							break;
						case GenericClassificationNodeCategory.Component:
							hasRN = true;
							if (opt.IsAutoDetectComponentRN)
							{
								rn = tagAssigner.FindFirstFreeRN(true);
							}
							else
							{
								if (opt.IsUseExistingComponentRN)
								{
									new_RN_needed = false;
									rn = tagAssigner.FindFirstFreeRN(true);
								}
								else
								{
									rn = opt.ComponentRN;
								}
							}
							isConstRNAssigned = true;
							break;
						default:
							break;
					}
					if (!hasRN)
						break;

					// Only the component level passes the direction and the same-location settings
					// to ApplyCode.
					if (isConstRNAssigned)
					{
						tagAssigner.ApplyCode(rn, sameDir, new_RN_needed, opt.UseSameRNForObjAtSameNetLoc, opt.SameNetLocTol);
					}
					else
					{
						tagAssigner.ApplyCode(rn, new_RN_needed);
					}

					runningNode = runningNode.parent;
				}

				tagAssigner.AppyLocationalCode("Parent");

				// Rebuilds the concatenated tag for each feature captured before the codes changed
				// and writes it to the config's classification tag attribute. A failed write only
				// logs a warning.
				foreach (int k in features_need_update)
				{
					QuadriFeatureItem f = feature2Assign.GetItemFromID(k);
					string coClass = concatenatedCoClassCode.BuildCoClassTag(f, false);
					if (!ModelUtil.SetAttributeValue(f.Attributes, f.FeatureType.AttributeTypes, config.ClassificationTag, coClass))
					{
						UserLogManager.GetLogger("CreateLocFeature").WarnFormat(Resources.CannotSetCoClassTag, coClass, f);
					}
				}
			}
			// Keeps the feature set reachable until all writes above have completed.
			GC.KeepAlive(feature2Assign);
			return retVal;
		}
		/// <summary>
		/// Compares the link's start point (relative position 0) with its end point (1). When the y
		/// values differ by less than 0.0001 the link counts as east-west, and "north" means x
		/// increases; otherwise it means y increases. If either point cannot be calculated, the
		/// answer is true. For example, start (10, 5) and end (3, 5.00005) gives false.
		/// </summary>
		protected static bool IsLinkSeqGoNorth(QuadriRefLink linkSeq)
		{
			Double x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
			if (linkSeq.CalculateCoordinatesForRelativePosition(0, ref x1, ref y1, ref z1) &&
				linkSeq.CalculateCoordinatesForRelativePosition(1, ref x2, ref y2, ref z2))
			{
				if (System.Math.Abs(y2 - y1) < 0.0001)
				{
					return x2 > x1;
				}
				else
				{
					return y2 > y1;
				}
			}
			return true;
		}

		/// <summary>
		/// True when the link's direction agrees with the option. For example, a link running south
		/// with IncreasingRNToNorth false returns true.
		/// </summary>
		protected static bool IsSameDirWithLinkSeq(QuadriRefLink linkSeq, FeatureClassificationToolOptions opt)
		{
			return IsLinkSeqGoNorth(linkSeq) == opt.IncreasingRNToNorth;
		}


		#endregion
		#endregion

		/// <summary>
		/// Reads the feature's location codes and then its functional codes, keyed by category, and
		/// joins them with the config divider for messages. The last functional code found is the
		/// one used to look up the node. Dictionary.Add throws ArgumentException if two entries
		/// share a category ID. Features carrying no codes are skipped silently.
		/// </summary>
		private static void AssignGroup(QuadriFeatureItem feature, ClassificationConfig config, Dictionary<GenericClassificationNode, QuadriFeatureSet> groups, FeatureCatalogCustomization fSet)
		{
			Dictionary<string, string> codes = new Dictionary<string, string>();
			string functionalCode = null;

			QuadriAttributeSet attributes = feature.Attributes;

			StringBuilder sb = new StringBuilder();
			foreach (ClassificationLocationFeatureWithStructCat c in config.LocationFeatureWithStructCats)
			{
				QuadriBaseAttribute codeAttr;
				if (attributes.TryGetAttribute(c.MappedCodeAttrTypeId, out codeAttr))
				{
					string code = codeAttr.GetValue().ToString();
					codes.Add(c.CategoryId, code);
					if (sb.Length > 0)
						sb.Append(config.CategoriesDivider);
					sb.Append(code);
				}
			}

			foreach (FunctionalClassificationCode c in config.FunctionalClassificationCodes)
			{
				QuadriBaseAttribute codeAttr;
				if (attributes.TryGetAttribute(c.MappedCodeATypeId, out codeAttr))
				{
					string code = codeAttr.GetValue().ToString();
					codes.Add(c.CatId, code);
					functionalCode = code;
					if (sb.Length > 0)
						sb.Append(config.CategoriesDivider);
					sb.Append(code);
				}
			}
			if (codes.Count > 0)
			{
				GenericClassificationNode node = fSet.FindNodeByCode(functionalCode, codes);
				if (node != null)
				{
					QuadriFeatureSet features;
					// Each node's feature set is created on first use, so features with the same
					// codes end up in one group.
					if (!groups.TryGetValue(node, out features))
					{
						features = feature.Project.GetEmptyFeatureSet();
						groups.Add(node, features);
					}
					features.AddItem(feature);
					return;
				}
				// Codes were present but matched no node; the feature is left out of every group
				// and the error names it.
				UserLogManager.GetLogger("AssignGroup").ErrorFormat(Resources.CannotFindClassificationNode,
					Cyvovo.Core.Application.ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(feature), sb);
			}
			return;
		}


		#region Action Methods


		/// <summary>
		/// False for an empty selection; otherwise every selected object must be a feature.
		/// </summary>
		public bool HasSelectedFeature
		{
			get
			{
				ReadOnlySelectionSet selItems = SelectManager.Instance.CurrentSelection;
				if (selItems.Count == 0)
					return false;
				return selItems.AllObjectItems.All(
	item => { return item is QuadriFeatureItem; });
			}
		}

		public bool CanAssignClassification()
		{
			if (!ClassificationConfig.HasConfig(Helper.GetCurrentModel()))
				return false;
			return true;
		}

		/// <summary>
		/// Change which path of classification code used to add attributes to model feature
		/// Not actually assigning.
		/// </summary>
		[ActionMethod("AssignClassification", AllowedToRunMethodName = "CanAssignClassification")]
		public void AssignClassification()
		{
			// Only records the node the user picked; nothing is written until Apply. Cancelling
			// the dialog leaves both the node and m_isApplied unchanged.
			FrmAssignClassificationStructure frm = new FrmAssignClassificationStructure(
				ClassificationConfig.GetConfig(Helper.EnsureCurrentModel()));

			if (frm.ShowDialog(ApplicationBase.Instance.MainForm) != DialogResult.OK)
				return;
			GenericClassificationNode node = frm.SelectedNode;
			Options.SetClassificationNode(node);
			this.m_isApplied = false;
		}
		/// <summary>
		/// Assign classification on currently selected feature
		/// </summary>
		/// <param name="model">Model that all the selected features should belong to</param>
		/// <param name="config"></param>
		/// <param name="node">Node of classification that user selected by clicking FrmAssignClassificationStructure</param>
		protected void AssignClassification(QuadriModel model, ClassificationConfig config, GenericClassificationNode node)
		{
			// Does nothing when the node's category has no functional code in the config.
			FunctionalClassificationCode matchingConfigCode = config.FunctionalClassificationCodes.Find(x => x.CatId == node.categoryIdentifier);
			if (matchingConfigCode == null)
				return;

			QuadriFeatureSet feature2Assign = model.Project.GetEmptyFeatureSet();
			bool hasReadonlyFeature = false;
			// Read-only features are skipped with one warning. Every other selected feature goes
			// into the working set and is also added to ResultingFeatures.
			foreach (IObjectBase item in SelectManager.Instance.CurrentSelection.AllObjectItems)
			{
				QuadriFeatureItem f = item as QuadriFeatureItem;
				if (f != null)
				{
					if (f.ReadOnly)
					{
						hasReadonlyFeature = true;
						continue;
					}
					feature2Assign.AddItem(f);
					this.Options.ResultingFeatures.Add(f);
				}
			}
			if (hasReadonlyFeature)
				UserLogManager.GetLogger("AssignClassification").Warn(Resources.IgnoreReadonlyFeature);

			// Uses the catalog attached to the node's own classification.
			FeatureCatalogCustomization fSet = node.classifcation.featureCatalog;
			AssignCoClassTag coClassAssign = new AssignCoClassTag(fSet, config);

			try
			{
				model.BeginUpdate();
				// Passes false for ignoreResultFeatures. The finally block ends the model update
				// even if assignment throws.
				AssignFunctionalTag(node, fSet, config, coClassAssign, feature2Assign, false, Options);
			}
			finally
			{
				model.EndUpdate();
			}
		}

		public bool CanOpenSettings()
		{
			return ClassificationConfig.HasConfig(Helper.GetCurrentModel());
		}
		/// <summary>
		/// Change settings about how code should be assigned.
		/// </summary>
		[ActionMethod("OpenSettings", AllowedToRunMethodName = "CanOpenSettings")]
		public void OpenSettings()
		{
			// Accepting the dialog invalidates the last Apply, so new settings take effect on the
			// next Apply or Confirm.
			FrmFeatureClassificationSettings frm = new FrmFeatureClassificationSettings(Options);
			if (frm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) == DialogResult.OK)
			{
				m_isApplied = false;
			}
		}
		public bool CanRefreshClassificationProperties()
		{
			return Options.ResultingFeatures.Count > 0 &&
				ClassificationConfig.HasConfig(Helper.GetCurrentModel());
		}

		/// <summary>
		/// This method is used by TFT.RefreshClassificationProperties() method and also used by QuadriModelChecker
		/// </summary>
		/// <param name="opt"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public static int RefreshClassificationProperties(FeatureClassificationToolOptions opt, QuadriModel model)
		{
			// Returns 0 when there are no result features, when the classification structure
			// cannot be downloaded, or when the model has no config. Otherwise it groups the
			// result features by the node their current codes point to and reassigns each group.
			if (opt.ResultingFeatures.Count == 0)
				return 0;

			ClassificationSource source = new ClassificationSource();
			FeatureCatalogCustomization fSet = source.GetClassificationsAsync(false).GetAwaiter().GetResult();
			if (fSet == null)
			{
				UserLogManager.GetLogger(typeof(FeatureClassificationTool)).Error(Resources.CannotDownloadClassificationStructure);
				return 0;
			}
			ClassificationConfig config = ClassificationConfig.GetConfig(model);
			if (config == null)
				return 0;
			Dictionary<GenericClassificationNode, QuadriFeatureSet> groups = new Dictionary<GenericClassificationNode, QuadriFeatureSet>();

			// Only features connected to network elements are grouped, since AssignFunctionalTag
			// works through their reference links.
			foreach (QuadriFeatureItem feature in opt.ResultingFeatures)
			{
				QuadriNetElementSet linkedNetElements = feature.GetConnectedNetElements();
				if (linkedNetElements != null && linkedNetElements.Count > 0)
				{
					AssignGroup(feature, config, groups, fSet);
				}
			}

			int ret = 0;
			try
			{
				model.BeginUpdate();
				AssignCoClassTag coClassAssign = new AssignCoClassTag(fSet, config);
				foreach (KeyValuePair<GenericClassificationNode, QuadriFeatureSet> kvp in groups)
				{
					// Result features are ignored as duplicates here, since they are being
					// reassigned themselves.
					ret += AssignFunctionalTag(kvp.Key, fSet, config, coClassAssign, kvp.Value, true, opt);
				}
			}
			finally
			{
				model.EndUpdate();

			}
			return ret;

		}
		/// <summary>
		/// Refresh Revision/Construction/Component tag of selected features by the tag changed.
		/// </summary>
		[ActionMethod("RefreshClassificationProperties", AllowedToRunMethodName = "CanRefreshClassificationProperties")]
		public void RefreshClassificationProperties()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				QuadriModel model = Helper.EnsureCurrentModel();
				FeatureClassificationToolOptions opt = Options;
				int num = RefreshClassificationProperties(opt, model);
				if (num > 0)
				{
					// The reported number is capped at the result count; for example, a return of
					// 7 with 5 result features is reported as 5.
					UserLogManager.GetLogger("RefreshCoClassFeature").InfoFormat(Resources.NumOfFeaturesUpdatedCoClassCode,
						num > opt.ResultingFeatures.Count ? opt.ResultingFeatures.Count : num);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
		#endregion // Methods
	}
}
