/*
 * Lets the user pick net elements through an embedded query sub-tool and builds their topology
 * with TopologyNetworkManager, using the topology and geometry settings held in
 * NetworkTopologyToolOptions. SetupSubTools creates the query tool and wires its Changed event to
 * SelectionChanged, which copies the query's current net elements into
 * Options.SelectedNetElements. When a saved task is loaded, InitializeOptions reapplies the stored
 * query and then restores the settings. On Confirm, SaveTask writes the selection and settings
 * back to the task serializer, and ApplyChange then runs the build if elements are selected.
 * ApplyChange maps the options into library options in GetOptions, reruns the query to get the
 * elements, and reports success or failure to the user log.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.Topology;
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Options;
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Utils;
using Cyvovo.Novapoint.Core.Tools.Utilities;

namespace Cyvovo.Novapoint.Core.NetworkTools.Topology
{
    /// <summary>
    /// Tool that builds the topology of the selected net elements
    /// </summary>
    public class NetworkTopologyTool : TaskPerformerComprehensiveTool
    {
        #region Members

        bool m_Updating = false;
        private readonly ToolTransactionHelper m_ToolTransactionHelper;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NetworkTopologyTool() : base(new NetworkTopologyToolOptions())
        {
            m_ToolTransactionHelper = new ToolTransactionHelper(Helper);
        }

        public override string ModusText => NetworkTools.Resources.ToolModus_NetworkTopologyTool;
        /// <summary>
        /// Creates the query tool that InitializeOptions, SelectionChanged and
        /// GetSelectedNetElements all dereference, so it has to run before any of them.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_QueryTool = new NetElementQueryTool("NetElementsSelector", false);
            // Select-all is switched off for features, locations and net elements, and the query
            // is marked as a net-element query, so the selection comes from the query's conditions
            // and not from a blanket select.
            m_QueryTool.Options.SelectionQuery.FeatureQuery.SelectAll = false;
            m_QueryTool.Options.SelectionQuery.FeatureQuery.SelectAllLocations = false;
            m_QueryTool.Options.SelectionQuery.NetElementQuery.SelectAll = false;
            m_QueryTool.Options.SelectionQuery.IsNetElementQuery = true;
            // This subscription keeps Options.SelectedNetElements in step with the query tool.
            // Without it, AreNetElementsSelected would keep seeing an old or null set, and Confirm
            // would skip the build.
            m_QueryTool.Options.Changed += SelectionChanged;

            subTools.Add(m_QueryTool);
        }

        #endregion

        #region  Task
        /// <summary>
        /// Set by Options_Changed and SelectionChanged and cleared at the end of InitializeOptions,
        /// so it marks edits made since the last task load.
        /// </summary>
        private bool m_IsOptionChanged;
        /// <summary>
        /// Assigned in SetupSubTools; every use of the query (loading, selection sync, the build)
        /// goes through this one instance.
        /// </summary>
        private NetElementQueryTool m_QueryTool;

        /// <summary>
        /// A serializer of any other type, or null, makes the as-cast yield null and leaves the
        /// options as they were.
        /// </summary>
        protected override void InitializeOptions( TaskSerializerBase taskSerializer)
        {
            var networkTopologyTaskSerializer = taskSerializer as NetworkTopologyTaskSerializer;
            if (networkTopologyTaskSerializer == null)
            {
                return;
            }

            // The saved query is applied against the current model first, and the elements it
            // yields become the selection before the settings are restored.
            var model = Helper.EnsureCurrentModel();
            SelectObjectsUtils.ApplyQueryToNetElementQueryToolOptions(networkTopologyTaskSerializer.InputSelection.NetElementQuery, m_QueryTool.Options, model);
            Options.SelectedNetElements = m_QueryTool.Options.CurrentNetElements;
            Options.CurrentModel = model;

            var networkToolOptions = Options;
            // Controls are enabled and the restore is bracketed by BeginUpdate/EndUpdate, with
            // EndUpdate in finally so a failing restore does not leave the options in update mode.
            networkToolOptions.EnableControls = true;
            networkToolOptions.BeginUpdate();
            try
            {
                DeserializeNetworkTopologyOptions( taskSerializer as NetworkTopologyTaskSerializer);
              
            }
            finally
            {
                networkToolOptions.EndUpdate();
                // Cleared after EndUpdate, so any change event raised while restoring does not
                // count as a user edit.
                m_IsOptionChanged = false;
            }
        
    }

        /// <summary>
        /// Confirm passes the result of an as-cast, so a serializer of another type arrives here as
        /// null and raises ArgumentNullException.
        /// </summary>
        private void SaveTask(NetworkTopologyTaskSerializer taskSerializer)
        {
            if( taskSerializer == null )
            {
                throw new ArgumentNullException( "serializer" );
            }

            var options = Options;
            if (options!=null)
            {
                // The selection is stored as a net-element query built from the selected elements
                // rather than the elements themselves, and InitializeOptions rebuilds it by
                // running that query on the model.
                var selection =new QuadriSelection();
                selection.NetElementQuery =SelectObjectsUtils.CreateNetElementQueryForSelection(Options.SelectedNetElements);
                taskSerializer.InputSelection = selection;
                NetworkTopologyTaskSerializerUtil.SaveTopologyOptionToTaskSerializer(options.Topology, taskSerializer.TopologyProperties);
                NetworkTopologyTaskSerializerUtil.SaveGeometryOptionToTaskSerializer(options.Geometry, taskSerializer.GeometryProperties);
            }

        }
        /// <summary>
        /// Restores only the topology and geometry settings; the selection is restored separately
        /// by InitializeOptions before this call.
        /// </summary>
        private void DeserializeNetworkTopologyOptions(
          NetworkTopologyTaskSerializer taskSerializer)
        {
            if( taskSerializer == null )
            {
                throw new ArgumentNullException( "serializer" );
            }


            var options = Options;

            if (options != null)
            {
                NetworkTopologyTaskSerializerUtil.RestoreTopologyOptionToTaskSerializer(options.Topology, taskSerializer.TopologyProperties);
                NetworkTopologyTaskSerializerUtil.RestoreGeometryOptionToTaskSerializer(options.Geometry, taskSerializer.GeometryProperties);
            }
          
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new NetworkTopologyTaskSerializer();
        }

        public override TaskPerformerVerb Verb => TaskPerformerVerb.Perform;

        #endregion

        #region Properties

        /// <summary>
        /// Casts the options object that the constructor handed to the base class.
        /// </summary>
        public NetworkTopologyToolOptions Options => (NetworkTopologyToolOptions) base.Options;

        #endregion

        #region Methods

        public void SetupSelectionCondition()
        {
        }


        /// <summary>
        /// The topology is built on the current model, of the net elements its query takes.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // The model is looked up again on every entry, since Reset sets CurrentModel to null
            // and both AreNetElementsSelected and ApplyChange read it from Options.
            Options.CurrentModel = Helper.EnsureCurrentModel();
        }

        /// <summary>
        /// Finish keeps the task (its selection and settings) and builds the topology of the net elements chosen.
        /// </summary>
        protected override void Confirm(ref bool bConfirm)
        {
            // The task is saved before the build, so the selection and settings are kept even when
            // nothing is selected and the build is skipped; bConfirm ends up true in both cases.
            Helper.EnsureTaskExecution(true);
            SaveTask(Helper.TaskSerializer as NetworkTopologyTaskSerializer);
            if (AreNetElementsSelected())
                ApplyChange();
            bConfirm = true;
        }

        protected override bool CanConfirm()
        {
            AreNetElementsSelected();
            return base.CanConfirm();
        }

        /// <summary>
        /// Are net elements selected
        /// </summary>
        /// <returns>True if a model is set and net elements are selected, otherwise false.</returns>
        public bool AreNetElementsSelected()
        {
            // Verify we have a model.
            var model = Options.CurrentModel;
            // A missing model, a null selection or an empty selection all give false. This same
            // method is the AllowedToRunMethodName guard of ApplyChange.
            if (model == null)
            {
                return false;
            }

            if (Options.SelectedNetElements == null)
            {
                return false;
            }

            return Options.SelectedNetElements.Count > 0;
        }

        /// <summary>
        /// The topology building execution method.
        /// </summary>
        [ActionMethod("Build the Topology", "Build the topology", 
            AllowedToRunMethodName = nameof(AreNetElementsSelected))]
        public void ApplyChange()
        {
            // Relies on a model being set; both the action guard and Confirm check
            // AreNetElementsSelected before getting here.
            var model = Options.CurrentModel;
            // Automatic validation is on only while the model is being updated. The finally block
            // ends the update and switches validation off again even if the build throws.
            model.Project.AutomaticValidation = true;
            model.BeginUpdate();
            try
            {
                // Clearing first leaves the log holding only this build's messages.
                UserLog.Clear();

                // The elements come from rerunning the query tool's current query, not from
                // Options.SelectedNetElements.
                var netElements = GetSelectedNetElements();

                // The current local time is passed as the build timestamp. A false result is
                // logged as an error, not thrown.
                if (TopologyNetworkManager.BuildTopology(new QuadriDateTime(DateTime.Now), netElements, GetOptions()))
                {
                    UserLog.Info(Resources.TopologyBuilding_Successful);
                }
                else
                {
                    UserLog.Error(Resources.TopologyBuilding_Failed);
                }

                // The selection is cleared after either outcome, but not when BuildTopology
                // throws, because the exception skips this line.
                SelectManager.Instance.ClearCurrentSelection();
            }
            finally
            {
                // EndUpdate runs before validation is switched off, undoing the two settings in
                // the reverse of the order they were made.
                model.EndUpdate();
                model.Project.AutomaticValidation = false;
            }
        }
        /// <summary>
        /// Get the options for the Topology building library
        /// </summary>
        /// <returns>The options for the Topology building library</returns>
        private TopologyNetworkManager.Options GetOptions()
        {
            // A default library Options instance is created only to supply its
            // nodePlacementTolerance, so the build uses that default and not the value in
            // Options.Topology.
            var topologyNetworkManagerOptions = new TopologyNetworkManager.Options();
            // MinAngleBetwGeometry, MinAngleInXYplan and MinAngleInZplan are multiplied by π/200,
            // which maps 200 to π radians; 50 becomes about 0.785. The three variation tests,
            // area-of-interest validation and setMunicipality are fixed off, with variation limits
            // fixed at 10. Ring curves and node-placement checks are fixed on, and the NEXTGEN
            // strategy is always used. Of the topology options, only PortSearchFactor, SewNewLinks
            // (as autoMerge) and ConnectNetworkLevel reach the library.
            return new TopologyNetworkManager.Options()
            {
                checkEndNode = Options.Geometry.CheckEndNodes,
                testForRefLinkGeometryAngle = Options.Geometry.HasMinAngleBetwGeometry,
                testForObjectHeightDeviation = Options.Geometry.HasMaxVerticalDeltaBetwObjects,
                minimumAngleBetweenRefLinkGeometry = Options.Geometry.MinAngleBetwGeometry * System.Math.PI / 200,
                maximumObjectHeightDeviation = Options.Geometry.MaxVerticalDeltaBetwObjects,
                minimumRefLinkGeometricLength = Options.Geometry.MinGeometricLength,
                testIfRefLinkZIsMissing = Options.Geometry.AllCoordMustHaveZvalue,
                minimumRefLinkGeometricLengthBetweenCoordinates = Options.Geometry.MinDistanceSubseqCoord,
                testForRefLinkGeometryPlaneGap = Options.Geometry.HasMinAngleInXYplan,
                testForRefLinkGeometryHeightGap = Options.Geometry.HasMinAngleInZplan,
                testForRefLinkGeometryPlaneGapVariation = false,
                testForRefLinkGeometryHeightGapVariation = false,
                maximumRefLinkPlaneAngle = Options.Geometry.MinAngleInXYplan * System.Math.PI / 200,
                maximumRefLinkHeightAngle = Options.Geometry.MinAngleInZplan * System.Math.PI / 200,
                maximumRefLinkPlaneAngleVariation = 10,
                maximumRefLinkHeightAngleVariation = 10,
                testForRefLinkGeometryAscentAndDescent = Options.Geometry.HasSlopeLimit,
                maximumAscentAndDescent = Options.Geometry.SlopeLimit,
                testForRefLinkGeometryAscentAndDescentVariation = false,
                maximumAscentAndDescentVariation = 10,
                validateGeometryAgainstAreaOfInterestPolygon = false,
                duplicatedGeometryMeanDistanceThreshold = Options.Geometry.DuplicatedGeometryMeanDistanceThreshold,
                duplicatedGeometryStandardDeviationThreshold = Options.Geometry.DuplicatedGeometryStandardDeviationThreshold,
                bufferZoneAroundEndNodes = Options.Geometry.BufferZone,
                maxSnapDistance = Options.Geometry.MaxSnapDistance,                
                minimumDistanceBetweenObjects = Options.Geometry.MinDistanceBetwObjects,

                portSearchFactor = Options.Topology.PortSearchFactor,
                autoMerge = Options.Topology.SewNewLinks,
                connectNetworkLevels = Options.Topology.ConnectNetworkLevel,
                fullGeometryCheck = Options.Geometry.HasFullGeometryCheck,
                setMunicipality = false,
                ringCurvesAllowed = true,
                checkNodePlacement = true,
                nodePlacementTolerance = topologyNetworkManagerOptions.nodePlacementTolerance,
                strategy = TopologyNetworkManager.Options.TopologyBuilderStrategy.NEXTGEN
            };
        }

        private QuadriNetElementSet GetSelectedNetElements()
        {
            return m_QueryTool.Options.RunCurrentQuery(true);
        }

        /// <summary>
        /// The settings configuration modal dialog.
        /// </summary>

        [ActionMethod( "Settings Dialog" )]
        public void OpenSettingsDialog()
        {
           // The editor gets fresh TopologyOptions and GeometryOptions filled by Assign, not the
           // objects held by Options, so cancelling leaves the tool's settings as they were.
           var topologyOptions=new TopologyOptions();
           var geometryOptions = new GeometryOptions();
            topologyOptions.Assign(Options.Topology);
            geometryOptions.Assign(Options.Geometry);
            var editor=new NetworkTopologyOptionsEditor(topologyOptions, geometryOptions);
            var result = editor.ShowDialog();
            // Any result other than OK or Cancel, such as Abort or Retry, reopens the dialog.
            while (result != DialogResult.OK && result != DialogResult.Cancel)
                result = editor.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Accepting replaces the option objects outright. These are auto-properties that
                // raise no change notification, so this assignment by itself does not set
                // m_IsOptionChanged.
                Options.Topology = topologyOptions;
                Options.Geometry = geometryOptions;
            }

        }

        protected void RestoreData( NetworkTopologyTaskSerializer taskSerializer )
        {
        }

        #endregion
        #region EventHandlers

        protected override void Options_Changed(
            object sender,
            EventArgs e )
        {
            // Marks the options as edited; InitializeOptions clears the flag again after a load.
            m_IsOptionChanged = true;
        }

        protected void SelectionChanged(
            object sender,
            EventArgs e )
        {
            // The setter raises a change only when the new set differs from the stored one, and
            // the flag is set here either way.
            Options.SelectedNetElements = m_QueryTool.Options.CurrentNetElements;
            m_IsOptionChanged = true;
        }

        #endregion


        private IUserLog m_userLog;



        /// <summary>
        /// The logger is created on first use, for the runtime type of the tool, and reused after
        /// that.
        /// </summary>
        private IUserLog UserLog => m_userLog ?? (m_userLog = ApplicationBase.GetUserLogger(GetType()));

        #region Nested class members.

        #endregion
    }
}
