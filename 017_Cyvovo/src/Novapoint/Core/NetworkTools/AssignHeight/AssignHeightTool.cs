using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Beldalio.Core.IO;
using QCBinder = Cyvovo.Novapoint.Core.Binder;


namespace Cyvovo.Novapoint.Core.NetworkTools.AssignHeight
{
	/// <summary>
    /// Tool to help the user assign height to a road network.
    /// </summary>
    public class AssignHeightTool : TaskPerformerComprehensiveTool
    {
		/// <summary>
		/// Picks the surface features heights are taken from.
		/// </summary>
		FeatureQueryTool m_FeatureQueryTool;
		/// <summary>
		/// Picks the network elements that receive heights.
		/// </summary>
		SelectObjectsTool m_NetworkSelectionTool;

		/// <summary>
        /// Creates a new instance of the AssignHeightTool class.
        /// </summary>
		public AssignHeightTool() : base(new AssignHeightToolOptions())
		{
		}

		/// <summary>
        /// The verb describing the action this tool performs.
        /// </summary>
        /// <value>A task verb suitable for the tool.</value>
        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Edit; }
        }

        /// <summary>
        /// Preview is not supported by this tool and does nothing.
        /// </summary>
		[ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            
        }

		/// <summary>
        /// This method enables support for Preview. When Preview should be enabled, this
        /// method returns true, when preview should be disabled, this method returns false.
        /// </summary>
        /// <returns>Whether the next Preview call should be routed to the tool or not.</returns>
        public bool CanPreview()
        {
			return false;
        }

        /// <summary>
        /// The options this tool works with, strongly typed.
        /// </summary>
        /// <value>The options.</value>
        public AssignHeightToolOptions Options
        {
            get { return (AssignHeightToolOptions)base.Options; }
        }

		/// <summary>
		/// Sets up the sub tools for the tool, and adds them to the collection.
		/// </summary>
		/// <param name="subTools">The collection to add the sub tools, if any, to.</param>
		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			m_FeatureQueryTool = new FeatureQueryTool("SelectFeature");
			subTools.Add(m_FeatureQueryTool);

			// Only items deriving from QuadriNetElementItem can be selected as targets.
			var refLinkCondition = new ObjectItemInheritsFromTypeCondition(typeof(QuadriNetElementItem));
			m_NetworkSelectionTool = new SelectObjectsTool("NetworkSelector", refLinkCondition);
			subTools.Add(m_NetworkSelectionTool);
			m_NetworkSelectionTool.Enabled = true;
		}
		
		/// <summary>
        /// Creates the task serializer, responsible for saving and loading the tasks.
        /// </summary>
        /// <returns>
        /// A task serializer, correctly hooked up to the tool.
        /// </returns>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new AssignLinkHeightTaskSerializer();
		}

		/// <summary>
        /// Initializes the tools options from the task serializer.
        /// </summary>
        /// <param name="taskSerializer">The task serializer from which to initialize the tool.</param>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			var AssignLinkHeightTaskSerializer = taskSerializer as AssignLinkHeightTaskSerializer;
			AssignHeightToolOptions options = Options;
			// Any other serializer type leaves the options as they are.
			if (AssignLinkHeightTaskSerializer == null)
			{
				return;
			}
			// The surface model is resolved from its saved GUID before the surface query is
			// applied to it.
			QuadriModel networkModel = options.FindModelFromGUID(QCBinder.Current, AssignLinkHeightTaskSerializer.SourceSurfaceModelGuid);
			Options.SelectedModel = networkModel;
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(AssignLinkHeightTaskSerializer.SourceSurfaceSelection, m_FeatureQueryTool.Options, networkModel, Helper.CurrentTaskDefinition);
			// The network selection is applied against the current model, not the surface model.
			SelectObjectsUtils.ApplyQueryToSelection(AssignLinkHeightTaskSerializer.SourceNetworkSelection, m_NetworkSelectionTool.Options.SelectedObjects, Helper.EnsureCurrentModel());
			Options.SetElevationToAllPoints = AssignLinkHeightTaskSerializer.AssignElevationToAllPoints;
		}

		
		/// <summary>
        /// Saves the options to the task serializer.
        /// </summary>
		private void SaveOptions()
		{
            // Makes sure a task serializer exists before this method reads Helper.TaskSerializer.
            Helper.EnsureTaskExecution(true);
			var AssignLinkHeightTaskSerializer = Helper.TaskSerializer as AssignLinkHeightTaskSerializer;
			if (AssignLinkHeightTaskSerializer == null)
			{
				return;
			}
			// With no surface model chosen, the previously stored GUID is kept.
			if (Options.SelectedModel != null)
			{
				AssignLinkHeightTaskSerializer.SourceSurfaceModelGuid = Options.SelectedModel.ModelId;
			}
			QuadriSelection netElementSelection = SelectObjectsUtils.CreateNetElementSelectionForSelection(m_NetworkSelectionTool.Options.SelectedObjects);
			AssignLinkHeightTaskSerializer.SourceSurfaceSelection = m_FeatureQueryTool.Options.SelectionQuery;
			AssignLinkHeightTaskSerializer.SourceNetworkSelection = netElementSelection;
			AssignLinkHeightTaskSerializer.AssignElevationToAllPoints = Options.SetElevationToAllPoints;
		}

		/// <summary>
		/// Based on changes to the options, perform any changes to the way the tools and options function.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">The event arguments.</param>
		protected override void Options_Changed(object sender, EventArgs e)
		{
			// Changing the surface model resets the feature query, since its old query belonged to
			// the previous model.
			m_FeatureQueryTool.Options.BeginUpdate();
			m_FeatureQueryTool.Options.Reset();
			m_FeatureQueryTool.Options.CurrentModel = Options.SelectedModel;
			m_FeatureQueryTool.Options.EndUpdate();
		}

		/// <summary>
		/// Confirm any work this tool has to do.
		/// </summary>
		/// <param name="bConfirm">Whether to perform the actions.</param>
		protected override void Confirm(ref bool bConfirm)
		{
			// Options are stored in the task before the edit runs.
			SaveOptions();

            QuadriModel sourceModel = m_FeatureQueryTool.Options.CurrentModel;
            // Heights are read from the feature tool's model and written into the current model.
            QuadriModel targetModel = Helper.EnsureCurrentModel();
			QuadriFeatureSet features = m_FeatureQueryTool.Options.CurrentFeatures ?? m_FeatureQueryTool.Options.RunCurrentQuery(true);
			SelectionSet networks = m_NetworkSelectionTool.Options.SelectedObjects;
			QuadriFeatureQuery sourceQuery = SelectObjectsUtils.CreateQueryForSelection(features);
			QuadriNetElementQuery targetQuery = SelectObjectsUtils.CreateNetElementQueryForSelection(networks);
			// The cast yields null if the query result is not a net element set.
			var targetNetElementSet = targetModel.RunQuery(targetQuery) as QuadriNetElementSet;			
			// EndUpdate sits in finally so a failing SetElevation still closes the update.
			targetModel.BeginUpdate();
			try
			{
				TopologyNetworkManager.SetElevation(sourceQuery, sourceModel, targetNetElementSet, Options.SetElevationToAllPoints);
			}
			finally
			{
				targetModel.EndUpdate();
			}
		}

		/// <summary>
		/// Make this tool active to user input.
		/// </summary>
		/// <remarks>
		/// If you override this method, make sure you first call the base class implementation.
		/// Unless it's obvious that you don't have to call it, like if the base classes only do
		/// the raising of the Entered event.
		/// </remarks>
		protected override void Enter ()
		{
			base.Enter();
            QuadriModel model = Helper.EnsureCurrentModel();
			// Defaults the surface model to the current model on first entry only; a restored or
			// chosen model is kept.
			if (Options.SelectedModel == null)
			{
				Options.SelectedModel = model;
				m_FeatureQueryTool.Options.CurrentModel = model;
			}
		}
	}
}
