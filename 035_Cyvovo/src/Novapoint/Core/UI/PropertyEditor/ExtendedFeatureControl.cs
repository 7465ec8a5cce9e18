/*
 * Shows a checkable tree that mirrors the bands and columns of the feature editor's banded grid
 * and lets the user show or hide them. LoadTemplate builds two root nodes. The first lists grid
 * bands with their ordinary columns. The second lists the feature types from the selected
 * template's extended-property mapping, each with the property-set columns that belong to it.
 * Checking a node in OnAfterCheckNode sets Visible on the GridBand or BandedGridColumn held in the
 * node's Tag, then recomputes the check states of the related nodes. The button and the segment
 * root's context menu open a feature query dialog that rewrites the template's mapping, saves it
 * and notifies the feature control.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor
{
  public partial class ExtendedFeatureControl : DevExpress.XtraEditors.XtraUserControl
  {
    /// <summary>
    /// Setting this field directly skips the LoadTemplate call that the FeatureControl setter
    /// makes.
    /// </summary>
    public FeatureEditorControl m_featureControl;
    /// <summary>
    /// Root node for grid bands. It is created on the first LoadTemplate and kept; later loads
    /// rebuild only its children.
    /// </summary>
    TreeListNode m_selectedFTypeNode = null;
    /// <summary>
    /// Root node for the template's feature types. It has the same lifetime as m_selectedFTypeNode.
    /// </summary>
    TreeListNode m_segmentFTypeNode = null;
    /// <summary>
    /// True while OnAfterCheckNode is changing nodes and the grid. The Checked assignments the
    /// handler makes, and any LoadTemplate call during that time, return early.
    /// </summary>
    bool m_inProcessingCheckedEvent = false;
    /// <summary>
    /// Keyed by AttributeTypeColumnInfo.GenerateIndexingId. AddAttributeType reads it to find the
    /// grid column, and through it the band, for an attribute type.
    /// </summary>
    System.Collections.Generic.Dictionary<string, BandedGridColumn> m_atIndexer =
      new System.Collections.Generic.Dictionary<string, BandedGridColumn>();

    public ExtendedFeatureControl()
    {
      InitializeComponent();
      // The menu item reuses the button's text, image and click handler, so the context menu and
      // the button run the same action.
      m_mniSetSegmentFeatures = new DXMenuItem(
        simpleButton1.Text, OnSetPropertySetFeatureType, simpleButton1.ImageOptions.Image);
    }

    #region Handle event Set PropertySet FeatureTypes
    /// <summary>
    /// OnSetPropertySetFeatureType
    /// </summary>
    private void OnSetPropertySetFeatureType(object sender, EventArgs e)
    {
      // Without an active model the handler does nothing.
      var currentModel = Binder.Current?.ActiveModel;
      if (currentModel != null)
      {
        var featureQueryForm = new Core.Tools.FeatureQueryForm();
        var featureQuerySetupArgs = new FeatureQuerySetupArgs(null, null, false, false, null);
        var template = FeatureControl.SelectedTemplate;
        // The dialog starts from a selection built from the template's current extended-property
        // feature types, and its FeatureQuery is read back only after OK.
        var selection = template.CreateSelectionFromExtendPropertyFType();
        featureQueryForm.Initialize(currentModel, selection, featureQuerySetupArgs);
        featureQueryForm.StartPosition = FormStartPosition.CenterParent;
        if (featureQueryForm.ShowDialog(ApplicationBase.Instance.UI.MainForm) ==
          DialogResult.OK)
        {
          // The steps run in this order: store the mapping, update the grid view, save the
          // templates, then notify the control. Cancelling the dialog leaves the template
          // unchanged.
          template.SetExtendedPropertyFTypes(selection.FeatureQuery);
          template.Update((DevExpress.XtraGrid.Views.Grid.GridView)FeatureControl.FeatureTable.MainView);
          TemplateManager.Ins.Save();
          FeatureControl.OnTemplateChanged();
        }
      }
    }
    #endregion

    /// <summary>
    /// FeatureControl
    /// </summary>
    public FeatureEditorControl FeatureControl
    {
      get { return m_featureControl; }
      // Assigning a control rebuilds the tree at once. Assigning null makes LoadTemplate return
      // early, so the current nodes stay.
      set
      {
        m_featureControl = value;
        var mapping = m_featureControl?.SelectedTemplate?.ExtendedPropertyFTypes;
        LoadTemplate();
      }
    }

    /// <summary>
    /// LoadTemplate
    /// </summary>
    public void LoadTemplate()
    {
      // Rebuilding during a check event would replace the nodes that the handler is iterating, so
      // that case returns early.
      if (m_inProcessingCheckedEvent || m_featureControl == null)
      {
        return;
      }
      try
      {
        // Node appends are batched between BeginUnboundLoad and EndUnboundLoad. EndUnboundLoad
        // sits in finally, so the batch is closed even if loading throws.
        m_propertySetFTypeTree.BeginUnboundLoad();
        // Root captions come from resources; each root is appended only when its field is still
        // null.
        if (m_selectedFTypeNode == null)
        {
          m_selectedFTypeNode = m_propertySetFTypeTree.AppendNode(
            new object[] { SegmentEditor.Properties.Resources.FromSelectedFeatureType }, null);
        }
        if (m_segmentFTypeNode == null)
        {
          m_segmentFTypeNode = m_propertySetFTypeTree.AppendNode(
            new object[] { SegmentEditor.Properties.Resources.FromSegmentFeatureType }, null);
        }

        var model = m_featureControl?.Features?.Model;
        if (model == null)
        {
          model = Core.Binder.Current?.ActiveModel;
        }
        #region Load Selected FType Node
        LoadColumns();
        #endregion
        // Both roots are expanded after every load so their rebuilt children are visible.
        m_selectedFTypeNode.Expand();
        m_segmentFTypeNode.Expand();
      }
      finally
      {
        m_propertySetFTypeTree.EndUnboundLoad();
      }
    }

    /// <summary>
    /// LoadColumns
    /// </summary>
    private void LoadColumns()
    {
      // Both roots are emptied first. If there are no features, the tree shows just the two empty
      // roots.
      m_selectedFTypeNode.Nodes.Clear();
      m_segmentFTypeNode.Nodes.Clear();

      var features = m_featureControl?.Features;
      if (features == null)
        return;
      // This cast assumes the feature table's main view is a BandedGridView.
      var view = (BandedGridView)m_featureControl.FeatureTable.MainView;
      var psetCol = new List<BandedGridColumn>();
      // Using the grid bands as the main elements, in order
      foreach (GridBand band in view.Bands)
      {
        // Each band node stores its GridBand in Tag for the check handler. The node starts checked
        // or unchecked according to whether the band is visible.
        var bandNode = m_propertySetFTypeTree.AppendNode(new object[] { band.Caption },
          m_selectedFTypeNode, band.Visible ? CheckState.Checked : CheckState.Unchecked, band);
        bool anyColumnHidden = false;
        foreach (BandedGridColumn col in band.Columns)
        {
          CheckState state = CheckState.Checked;
          if (!col.Visible)
          {
            anyColumnHidden = true;
            state = CheckState.Unchecked;
          }
          var at = col.Tag as ColumnInfo;
          // A property-set attribute column is not listed under its band. It is collected, and
          // LoadPset places it under each feature type that owns its attribute type.
          if (at != null && at.Type == ColumnInfo.TypeEnum.AttributeType && ((AttributeTypeColumnInfo)at).IsFromPSet)
          {
            psetCol.Add(col);
          }
          else
          {
            var atNode = m_propertySetFTypeTree.AppendNode(
              new object[] { col.Caption }, bandNode, state, col);
          }
        }
        // For example, a visible band with column A visible and column B hidden becomes
        // Indeterminate. A hidden band stays Unchecked even if its columns are visible.
        if (band.Visible && anyColumnHidden)
          bandNode.CheckState = CheckState.Indeterminate;
      }
      LoadPset(psetCol);
      // Both roots take their state from their children only after LoadPset has filled the segment
      // root.
      m_selectedFTypeNode.CheckState = FindCheckStateFromChildren(m_selectedFTypeNode);
      m_segmentFTypeNode.CheckState = FindCheckStateFromChildren(m_segmentFTypeNode);
    }

    /// <summary>
    /// LoadPset
    /// </summary>
    protected void LoadPset(List<BandedGridColumn> psetCol)
    {
      var template = m_featureControl.SelectedTemplate;
      // When the template has no mapping, the segment root gets no children.
      if (template.ExtendedPropertyFTypes != null)
      {
        var model = m_featureControl?.Features?.Model;
        // Without a model, no feature type nodes are added.
        if (model == null)
          return;
        var fTypes = model.Project.FeatureTypes;
        foreach (var fType in template.ExtendedPropertyFTypes)
        {
          QuadriFeatureTypeItem item;
          // Mapping keys that match no project feature type are skipped.
          if (fTypes.TryGetValue(fType.Key, out item))
          {
            QuadriAttributeTypeSet atSets = item.AttributeTypes;
            // The feature type node starts Unchecked. It is raised below only if at least one of
            // its listed columns is visible.
            TreeListNode itemNode = m_propertySetFTypeTree.AppendNode(
              new object[] { item.Name }, m_segmentFTypeNode, CheckState.Unchecked, item);
            bool anyColumnHidden = false;
            bool anyColumnVisible = false;
            // A property-set column is listed under every feature type whose attribute set
            // contains its id, so one grid column can have several nodes.
            foreach (var subItem in psetCol)
            {
              // psetCol holds only columns whose Tag passed the AttributeTypeColumnInfo check in
              // LoadColumns.
              AttributeTypeColumnInfo atc =
                (AttributeTypeColumnInfo)(subItem.Tag);
              TreeListNode atNode = null;
              if (atSets.Find(atc.Id) == null)
                continue;
              CheckState state = CheckState.Checked;
              if (!subItem.Visible)
              {
                anyColumnHidden = true;
                state = CheckState.Unchecked;
              }
              else
              {
                anyColumnVisible = true;
              }
              atNode = m_propertySetFTypeTree.AppendNode(
                  new object[] { subItem.Caption }, itemNode, state, subItem);
            }
            // For example, visible and hidden columns together give Indeterminate and all visible
            // gives Checked. All hidden, or no matching columns, leaves the node Unchecked.
            if (anyColumnVisible && anyColumnHidden)
              itemNode.CheckState = CheckState.Indeterminate;
            else if (anyColumnVisible)
              itemNode.CheckState = CheckState.Checked;
          }
        }
      }
    }

    /// <summary>
    /// Load extended Propert Sets.
    /// </summary>
    private void LoadPropertySets(TreeListNode rootNode, QuadriModel model,
      System.Collections.Generic.Dictionary<GridBand, TreeListNode> loadedBandFromMapping)
    {
      // Unlike LoadColumns, this lists every column of each band under rootNode, including
      // property-set columns.
      rootNode.Nodes.Clear();

      #region Load all columns from feauture control to tree
      var features = m_featureControl?.Features;
      if (features == null)
        return;
      var view = (BandedGridView)m_featureControl.FeatureTable.MainView;
      // These are to keep track the related bands information.
      System.Collections.Generic.Dictionary<GridBand, TreeListNode>
        loadedBand = new System.Collections.Generic.Dictionary<GridBand, TreeListNode>();
      System.Collections.Generic.HashSet<int> loadedProSet = new System.Collections.Generic.HashSet<int>();
      foreach (GridBand band in view.Bands)
      {
        TreeListNode bandNode = null;
        // A band with no Tag always gets a node. A tagged band is skipped when
        // loadedBandFromMapping already holds it, so bands placed by LoadMapping are not listed
        // twice.
        if (band.Tag == null)
          bandNode = m_propertySetFTypeTree.AppendNode(
            new object[] { band.Caption }, rootNode, band.Visible ? CheckState.Checked : CheckState.Unchecked, band);
        else
        {
          if (loadedBandFromMapping == null || !loadedBandFromMapping.ContainsKey(band))
            bandNode = m_propertySetFTypeTree.AppendNode(
              new object[] { band.Caption }, rootNode, band.Visible ? CheckState.Checked : CheckState.Unchecked, band);
        }
        if (bandNode == null)
          continue;
        bool anyColumnHidden = false;
        foreach (BandedGridColumn col in band.Columns)
        {
          CheckState state = CheckState.Checked;
          if (!col.Visible)
          {
            anyColumnHidden = true;
            state = CheckState.Unchecked;
          }
          var atNode = m_propertySetFTypeTree.AppendNode(
            new object[] { col.Caption }, bandNode, state, col);
        }
        if (band.Visible && anyColumnHidden)
          bandNode.CheckState = CheckState.Indeterminate;
      }
      #endregion

      foreach (var keyVal in loadedBand)
      {
        if (keyVal.Value.CheckState == CheckState.Checked)
          keyVal.Value.CheckState = FindCheckStateFromChildren(keyVal.Value);
      }
      // The root state is derived from its band nodes, and an Indeterminate band node counts as
      // checked.
      rootNode.CheckState = FindCheckStateFromChildren(rootNode);
    }

    /// <summary>
    /// A node without children is Unchecked. A band node takes its state from the Visible flags of
    /// all its grid columns, not from its child nodes. Other nodes take their state from their
    /// children's CheckState, where Indeterminate counts as checked. For example, children Checked
    /// and Indeterminate give Checked, while Checked and Unchecked give Indeterminate.
    /// </summary>
    private CheckState FindCheckStateFromChildren(TreeListNode node)
    {
      if (!node.HasChildren)
        return CheckState.Unchecked;
      else
      {
        bool hasVisible = false;
        bool hasInvisible = false;
        GridBand band = node.Tag as GridBand;
        if (band != null)
        {
          foreach (BandedGridColumn col in band.Columns)
          {
            if (col.Visible)
              hasVisible = true;
            else
              hasInvisible = true;
            // The loop stops at the first mix of visible and hidden, because the result cannot
            // change after that.
            if (hasVisible && hasInvisible)
              return CheckState.Indeterminate;
          }
        }
        else
        {

          foreach (TreeListNode sub in node.Nodes)
          {
            if (sub.CheckState == CheckState.Unchecked)
              hasInvisible = true;
            else
              hasVisible = true;
            if (hasVisible && hasInvisible)
              return CheckState.Indeterminate;
          }
        }
        // Reached only when there was no mix: all hidden gives Unchecked; all visible, or a band
        // with no columns, gives Checked.
        if (hasInvisible)
          return CheckState.Unchecked;
        return CheckState.Checked;
      }
    }
    /// <summary>
    /// If no column is indexed under the generated key, nothing is added. bandIndexer gives each
    /// band exactly one node under rootNode, so attribute types in the same band share that node.
    /// </summary>
    private void AddAttributeType(QuadriAttributeType at,
      System.Collections.Generic.Dictionary<GridBand, TreeListNode> bandIndexer,
      TreeListNode rootNode, bool fromPset)
    {
      BandedGridColumn c;
      var key = AttributeTypeColumnInfo.GenerateIndexingId(at.Id, fromPset);
      if (m_atIndexer.TryGetValue(key, out c))
      {
        var band = c.OwnerBand;
        TreeListNode bandTreeNode = null;
        if (!bandIndexer.TryGetValue(band, out bandTreeNode))
        {
          bandTreeNode = m_propertySetFTypeTree.AppendNode(
                              new object[] { band.Caption }, rootNode,
                              band.Visible ? CheckState.Checked : CheckState.Unchecked, band);
          bandIndexer.Add(band, bandTreeNode);
        }
        var colNode = m_propertySetFTypeTree.AppendNode(new object[] { c.Caption }, bandTreeNode,
                                      c.Visible ? CheckState.Checked : CheckState.Unchecked, c);
      }
    }
    /// <summary>
    /// A null mapping clears rootNode and returns null, while a null model returns null without
    /// clearing. For example, mapping {5: empty} adds every attribute type of feature type 5, and
    /// {5: {11, 12}} adds only the ids that Find resolves. The returned dictionary tells which
    /// bands now have nodes.
    /// </summary>
    private System.Collections.Generic.Dictionary<GridBand, TreeListNode> LoadMapping(TreeListNode rootNode, QuadriModel model, System.Collections.Generic.Dictionary<int, HashSet<int>> mapping)
    {
      if (mapping == null)
      {
        rootNode.Nodes.Clear();
        return null;
      }
      else if (model == null)
        return null;
      var fTypes = model.Project.FeatureTypes;
      rootNode.Nodes.Clear();
      var view = (BandedGridView)m_featureControl.FeatureTable.MainView;
      // These are to keep track of the related bands information.
      System.Collections.Generic.Dictionary<GridBand, TreeListNode> loadedBand = new System.Collections.Generic.Dictionary<GridBand, TreeListNode>();

      foreach (var keyVal in mapping)
      {
        QuadriFeatureTypeItem item;
        if (fTypes.TryGetValue(keyVal.Key, out item))
        {
          QuadriAttributeTypeSet atSets = item.AttributeTypes;
          if (keyVal.Value == null || keyVal.Value.Count == 0)
          {
            for (int i = 0; i < atSets.Count; ++i)
            {
              QuadriAttributeType at = atSets[i];
              AddAttributeType(at, loadedBand, rootNode, true);
            }
          }
          else
          {
            foreach (var at_id in keyVal.Value)
            {
              var at = atSets.Find(at_id);
              if (at != null)
                AddAttributeType(at, loadedBand, rootNode, true);
            }
          }
        }
      }
      // Band nodes read the grid's columns directly, so a band shows Indeterminate even when only
      // its visible columns were listed here.
      foreach (TreeListNode bandNode in rootNode.Nodes)
        bandNode.CheckState = FindCheckStateFromChildren(bandNode);
      rootNode.CheckState = FindCheckStateFromChildren(rootNode);
      return loadedBand;
    }

    /// <summary>
    /// UpdateNodeState
    /// </summary>
    /// <param name="src"></param>
    private void UpdateNodeState(TreeListNode src)
    {
      // This walks up to the root of the changed node and then recomputes the other root, because
      // the same grid column can appear under both roots.
      TreeListNode meant = src;
      while (meant.ParentNode != null)
      {
        meant = meant.ParentNode;
      }
      if (meant.Equals(m_segmentFTypeNode))
        meant = m_selectedFTypeNode;
      else
        meant = m_segmentFTypeNode;
      bool @unchecked = false;
      bool checkedVal = false;
      foreach (TreeListNode node in meant.Nodes)
      {
        GridBand band = node.Tag as GridBand;
        // Only children whose band Tag is a QuadriAttributeTypeGroup are recomputed from the grid;
        // the others keep their current state.
        QuadriAttributeTypeGroup propertySet = band?.Tag as QuadriAttributeTypeGroup;
        if (propertySet != null)
        {
          node.CheckState = FindCheckStateFromChildren(node);
        }
        if (node.CheckState == CheckState.Unchecked)
          @unchecked = true;
        else
          checkedVal = true;
      }
      // In the roll-up, Indeterminate children count as checked, so the root becomes Indeterminate
      // only when both Unchecked and non-Unchecked children exist.
      if (@unchecked && checkedVal)
        meant.CheckState = CheckState.Indeterminate;
      else if (@unchecked)
        meant.CheckState = CheckState.Unchecked;
      else
        meant.CheckState = CheckState.Checked;
    }

    /// <summary>
    /// This returns the given band node plus, at most, the first node under the opposite root whose
    /// Tag is the same band. The Tag must be a GridBand, because the cast throws otherwise.
    /// </summary>
    protected List<TreeListNode> FindNodeOfSameBand(TreeListNode bandNode)
    {
      List<TreeListNode> result = new List<TreeListNode>(2);
      GridBand band = (GridBand)bandNode.Tag;
      result.Add(bandNode);
      // When the node's parent is not the segment root, including when it is the band root, the
      // search runs in the segment root.
      TreeListNode parent = (bandNode.ParentNode == m_segmentFTypeNode ? m_selectedFTypeNode : m_segmentFTypeNode);
      foreach (TreeListNode node in parent.Nodes)
      {
        GridBand searching = node.Tag as GridBand;
        if (searching != null && searching == band)
        {
          result.Add(node);
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// The check handler uses this after unchecking to hide bands that have no visible column left.
    /// </summary>
    protected bool BandHasVisibleColumn(GridBand band)
    {
      foreach (BandedGridColumn col in band.Columns)
        if (col.Visible)
          return true;
      return false;
    }
    #region Process Check event...
    void OnAfterCheckNode(object sender, NodeEventArgs e)
    {
      if (m_inProcessingCheckedEvent)
        return;
      try
      {
        // The flag is set before any node.Checked assignment, so the check events those
        // assignments cause return at once.
        m_inProcessingCheckedEvent = true;
        // BeginUpdate batches the grid's visibility changes; finally ends the batch and clears the
        // flag even on exceptions.
        m_featureControl.FeatureTable.MainView.BeginUpdate();
        // For a band node and its twin, the band and all its columns take the node's state and the
        // parent root is recomputed. The return skips UpdateNodeState, but the finally block still
        // runs.
        if (e.Node.Tag is GridBand)
        {
          bool state = e.Node.Checked;
          var related = FindNodeOfSameBand(e.Node);
          foreach (var node in related)
          {
            node.Checked = state;
            var bandConcerned = (GridBand)node.Tag;
            bandConcerned.Visible = e.Node.Checked;
            foreach (TreeListNode subNode in node.Nodes)
            {
              var col = (BandedGridColumn)subNode.Tag;
              subNode.Checked = state;
              col.Visible = state;
            }
            node.ParentNode.CheckState = FindCheckStateFromChildren(node.ParentNode);
          }
          return;
        }
        else if (e.Node.Tag is BandedGridColumn)
        {
          // Checking a column also shows its band. Unchecking leaves the band visible until its
          // node turns Unchecked, meaning no visible column is left, and then hides it. For
          // example, with A visible and B hidden, unchecking A hides the band.
          BandedGridColumn gc = (BandedGridColumn)e.Node.Tag;
          if (e.Node.Checked)
          {
            gc.Visible = true;
            if (!gc.OwnerBand.Visible)
              gc.OwnerBand.Visible = true;
          }
          else
          {
            gc.Visible = false;
          }
          e.Node.ParentNode.CheckState = FindCheckStateFromChildren(e.Node.ParentNode);
          if (e.Node.ParentNode.CheckState == CheckState.Unchecked
            && gc.OwnerBand.Visible)
            gc.OwnerBand.Visible = false;
          // The grandparent is a root when the column sits under a band node or a feature type
          // node.
          e.Node.ParentNode.ParentNode.CheckState = FindCheckStateFromChildren(e.Node.ParentNode.ParentNode);
        }
        else if (e.Node.Tag is QuadriFeatureTypeItem)
        {
          // Checking a feature type shows its columns and any hidden bands they belong to. When
          // unchecking, bands are hidden only after the loop and only if none of their columns
          // stays visible, so a band shared with other visible columns keeps showing.
          bool state = e.Node.Checked;
          System.Collections.Generic.HashSet<GridBand> toBeChanged = new System.Collections.Generic.HashSet<GridBand>();
          foreach (TreeListNode node in e.Node.Nodes)
          {
            BandedGridColumn gc = (BandedGridColumn)node.Tag;
            GridBand band = gc.OwnerBand;
            if (state)
            {
              if (!band.Visible)
                band.Visible = true;
            }
            else
            {
              toBeChanged.Add(band);
            }
            node.Checked = state;
            gc.Visible = state;
          }
          if (!state)
          {
            foreach (GridBand band in toBeChanged)
            {
              if (band.Visible && !BandHasVisibleColumn(band))
                band.Visible = false;
            }
          }
        }
        else if (e.Node == m_selectedFTypeNode)
        {
          // The band root sets every band and column directly, without checking the band's columns
          // first.
          bool state = e.Node.Checked;
          foreach (TreeListNode node in e.Node.Nodes)
          {
            node.Checked = state;
            GridBand band = (GridBand)node.Tag;
            band.Visible = state;
            foreach (TreeListNode subNode in node.Nodes)
            {
              subNode.Checked = state;
              BandedGridColumn col = (BandedGridColumn)subNode.Tag;
              col.Visible = state;
            }
          }
        }
        else
        {
          // Any other node here is the segment root. Its children are feature types and its
          // grandchildren are columns, and unchecking hides bands the same deferred way as above.
          bool state = e.Node.Checked;
          System.Collections.Generic.HashSet<GridBand> toBeChanged = new System.Collections.Generic.HashSet<GridBand>();
          foreach (TreeListNode node in e.Node.Nodes)
          {
            node.Checked = state;
            foreach (TreeListNode subNode in node.Nodes)
            {
              BandedGridColumn gc = (BandedGridColumn)subNode.Tag;
              GridBand band = gc.OwnerBand;
              if (state)
              {
                if (!band.Visible)
                  band.Visible = true;
              }
              else
              {
                toBeChanged.Add(band);
              }
              subNode.Checked = state;
              gc.Visible = state;
            }
          }
          if (!state)
          {
            foreach (GridBand band in toBeChanged)
            {
              if (band.Visible && !BandHasVisibleColumn(band))
                band.Visible = false;
            }
          }
        }

        // The other root is refreshed because the changed columns may also appear there.
        UpdateNodeState(e.Node);
      }
      finally
      {
        m_featureControl.FeatureTable.MainView.EndUpdate();
        m_inProcessingCheckedEvent = false;
      }
    }
    #endregion
    void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      var point = e.Point;
      var info = m_propertySetFTypeTree.CalcHitInfo(point);
      // The menu item is added only when the right click hits a row indicator of a node inside the
      // segment root's subtree. A hit with no node skips the loop.
      if (info.HitInfoType == HitInfoType.RowIndicator)
      {
        TreeListNode node = info.Node;
        while (node != null)
        {
          if (node == m_segmentFTypeNode)
          {
            e.Menu.Items.Add(m_mniSetSegmentFeatures);
            break;
          }
          node = node.ParentNode;
        }
      }
    }

  }
}
