using System;
using System.Collections.Generic;
using System.Linq;

using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.NetworkTools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;



namespace Cyvovo.Novapoint.Core.NetworkTools
{
  /// <summary>
  /// <para>Summarizes the process of execution for this command.</para>
  /// <ol>
  ///   <li>Get the Network.</li>
  ///   <li>Get the NetElements (i.e Feature-queries to tie to the Network with)</li>
  ///   <li>Get the Features (i.e Feature-queries to tie)</li>
  ///   <li>Add the idreflinks from the NetElements to the Features</li>
  /// </ol>
  /// </summary>
  public class ClassificationConnectToNetworkTool : TaskPerformerComprehensiveTool
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the connect to network tool
    /// </summary>
    public ClassificationConnectToNetworkTool()
      : base(new ClassificationConnectToNetworkToolOptions(), gridRelatedItems: false)
    {
    }

    #endregion

    #region TaskPerformerComprehensiveTool Members

    /// <summary>
    /// Gets the verb with which we can distinguish the method used to execute the transaction.
    /// </summary>
    public override TaskPerformerVerb Verb
    {
      get { return TaskPerformerVerb.DoMethod; }
    }

    #endregion

    #region Public Properties
    protected override TaskSerializerBase CreateTaskSerializer()
    {
      return new ClassificationConnectToNetworkTaskSerializer();
    }

    protected override void InitializeOptions(TaskSerializerBase taskSerializer)
    {
      var serializer = (ClassificationConnectToNetworkTaskSerializer) taskSerializer;
      var options = Options;
      var model = Helper.EnsureCurrentModel();

      options.CurrentModel = model;

      // The stored feature query is re-applied to the selection sub-tool so a repeated task starts
      // with the same features selected.
      SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.FeaturesToAttach, m_selectFeaturesToAttachTool.Options, model, Helper.CurrentTaskDefinition);

      // Network elements are restored only when the stored query exists and still yields at least
      // one element; otherwise the options keep whatever was active before.
      if (serializer.LinkSeqs?.NetElementQuery != null)
      {
        var netElements = model.RunQuery(serializer.LinkSeqs.NetElementQuery, true) as QuadriNetElementSet;
        if (netElements != null && netElements.Count > 0)
          options.ActiveNetElements = netElements;
      }
    }
    #endregion

    public new ClassificationConnectToNetworkToolOptions Options => (ClassificationConnectToNetworkToolOptions) base.Options;

    #region Protected Implementation

    protected override void SetupSubTools(IList<ToolBase> subTools)
    {
      // add the tool to select the feature's graphics to the control list
      m_selectFeaturesToAttachTool = new FeatureQueryTool("SelectFeaturesToAttachTool", false);
      subTools.Add(m_selectFeaturesToAttachTool);
    }

    #endregion

    #region Overridden Tool Members

    /// <summary>
    /// Exit this tool
    /// </summary>
    protected override void Exit()
    {
      base.Exit();
    }

    /// <summary>
    /// Enter this tool
    /// </summary>
    protected override void Enter()
    {
      base.Enter();

      var model = Helper.EnsureCurrentModel();
      Options.CurrentModel = model;
    }
    
    /// <summary>
    /// Can confirm feature matching with the active network element.
    /// </summary>
    /// <returns>true if the tool can confirm the feature matching</returns>
    protected override bool CanConfirm()
    {
      // Confirmation needs at least one selected feature and at least one network element; Options
      // is checked before use.
      return Options != null && m_selectFeaturesToAttachTool.Options.FeatureCount > 0 && Options.HasNetElements();
    }

    /// <summary>
    /// Confirm feature matching with the active network element.
    /// </summary>
    /// <param name="doConfirm">indicates that we must confirm feature matching with the active network element</param>
    protected override void Confirm(ref bool doConfirm)
    {
      var featuresToAttach = ConnectFeaturesToNetwork();
      // A null result means nothing was linked (no active element or no features), so the task is
      // not confirmed and nothing is serialized.
      doConfirm = featuresToAttach != null;

      if (doConfirm)
      {
        var options = Options;

        var ids = featuresToAttach.GetFeaturesIdList();
        Helper.CreateNewTaskExecution(ids);
        var serializer = (ClassificationConnectToNetworkTaskSerializer) Helper.TaskSerializer;

        serializer.FeaturesToAttach = m_selectFeaturesToAttachTool.Options.SelectionQuery;
        // The stored query lists the active elements by id only, with SelectAll and SelectNodes
        // off, so replaying it does not pull in the whole network or its nodes.
        var netElementQuery = QuadriNetElementQuery.CreateInstanceQuery(Model.ModelId, options.ActiveNetElements.GetNetElementIds());
        netElementQuery.SelectAll = false;
        netElementQuery.SelectNodes = false;

        // create LocationShape for each    
        for (int i = 0; i < options.ActiveNetElements.Count; ++i)
        {
          // Only items that are ref links get a location shape; other element kinds are still in
          // the id list but carry no shape.
          if (options.ActiveNetElements.GetItem(i) is QuadriRefLink rLink)
          {
            // Each shape covers the whole link: positions 0 to 1 in the positive direction, with
            // the link's own length.
            var locShape = new QuadriLocationRefLinkSection
            {
              NetElementId = rLink.NetElementId,
              Lane = string.Empty,
              NetElementLength = rLink.Length,
              StartPosition = 0,
              EndPosition = 1,
              Direction = QuadriDirection.PositiveDirection,
            };
            netElementQuery.LocationShapes.Add(locShape);  
          }
        }

        var locShapeQuery = new QuadriSelection
        {
          NetElementQuery = netElementQuery,
          IsNetElementQuery = true
        };

        serializer.LinkSeqs = locShapeQuery;
      }
    }

    #region Action Members

    private QuadriFeatureSet ConnectFeaturesToNetwork()
    {
      var model = Options.CurrentModel;
      var activeElement = Options.GetActiveNetElement();

      // With no active element nothing is recorded, so no empty undo step is created.
      if (activeElement == null)
        return null;
      var featuresToAttach = m_selectFeaturesToAttachTool.Options.RunCurrentQuery(true);
      if (featuresToAttach == null || featuresToAttach.Count == 0) return null;

      // EndUpdate and UndoEndRecordChanges run in finally so the model is never left in update or
      // recording mode if linking or the progress run throws.
      try
      {
        model.UndoBeginRecordChanges(Resources.ConnectToNetElement);
        model.BeginUpdate();

        var connector = new ConnectToNetElementBySpatial();

        // The set is copied into a list first because the connector takes a list of feature items.
        var featureList = new List<QuadriFeatureItem>(featuresToAttach.Count);
        for (var i = 0; i < featuresToAttach.Count; ++i)
          featureList.Add(featuresToAttach.GetItemFromIndex(i));

        ProgressManager.StartProgress(ProgressFlags.DeterminantWithWillCancel, item =>
        {
          // The progress item is passed so the connector can report and honour cancellation; the
          // lambda always reports success.
          connector.ConnectFeaturesToNetElement(featureList, Options.ActiveNetElements, model, true, item);
          
          return true;
        });
      }
      finally
      {
        model.EndUpdate();
        model.UndoEndRecordChanges();
      }

      return featuresToAttach;
    }

    protected override bool QueryCancel()
    {
      // The cancel dialog appears only when the model has recorded changes; declining it keeps the
      // tool running.
      if (Options.CurrentModel.HasRecordedChanges())
      {
        var frmCancelTool = new FrmCancelTool();
        if (frmCancelTool.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          return false;
      }

      return true;
    }

    #endregion

    #endregion

    #region Private Members

    protected FeatureQueryTool m_selectFeaturesToAttachTool;

    #endregion
  }
}
