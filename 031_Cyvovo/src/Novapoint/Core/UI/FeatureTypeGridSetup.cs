using Divelements.SandGrid;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using Cyvovo.Core.UI.SandGrid;
using log4net;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
  /// <summary>
  /// <see cref="GridSetupBase"/> implementation for the feature types grid.
  /// </summary>
  internal sealed class FeatureTypeGridSetup : QueryGridSetupBase
  {
    #region Internal Constructor

    /// <summary>
    /// Constructs a new object for a feature types grid.
    /// </summary>
    /// <param name="grid">
    /// The <see cref="Grid"/> referenced by the new object.
    /// Contains some additional redundant information.
    /// For example, several parameters may be derived from this one.
    /// </param>
    /// <param name="queryController">
    /// The query controller used by this setup.
    /// </param>
    /// <param name="selection">
    /// The source of <see cref="ModelQueryPair"/>s to use as <see cref="ModelQuerySetup"/>s.
    /// </param>
    internal FeatureTypeGridSetup (
      QueryGrid grid, 
      QueryControllerBase queryController, 
      IEnumerable<ModelQueryPair> selection,
      bool instanceSupport = true,
      IFeatureTypeIndex featureTypeIndex = null,
      HashSet<int> featureTypeIdsOfInterest = null) : 
        base (grid, queryController) 
    {
      // The selection is only enumerated once, below; a null value is rejected here before any of
      // the virtual initialization runs.
      if (null == selection)
      {
        throw new ArgumentNullException ("selection");
      }

      HasInstanceSupport = instanceSupport;
      FeatureTypeIdsOfInterest = featureTypeIdsOfInterest;

      // This runs before the models and rows are added, so the virtual setup sees an empty model
      // list.
      Initialize(); // Perform virtual initialization. 
      
      // Initialize Models ...
      foreach (var mqp in selection.Where(mqp => mqp.Model is QuadriModel && mqp.Query is QuadriSelection))
      {
        // Only the main model gets the supplied feature type index; every other model is given
        // null.
        var mqs = new ModelQuerySetup ((QuadriModel) mqp.Model, this, (QuadriSelection) mqp.Query, mqp.IsMainModel, (mqp.IsMainModel ? featureTypeIndex : null));
        Models.Add (mqs);
      }

      // Load in all feature types from the model ...
      foreach (ModelQuerySetup modelQuerySetup in Models)
      {
        // Rows are added model by model, so rows of earlier models come before rows of later ones.
        LoadFeatureTypes (modelQuerySetup);
        AddRowForFeatureTypeZero(modelQuerySetup);
      }
    }

    private void AddRowForFeatureTypeZero(ModelQuerySetup modelQuerySetup)
    {
    }

    #endregion

    #region QueryGridSetupBase Overrides

    /// <summary>
    /// A value indicating whether another grid currently reference this <see cref="GridSetupBase"/> object.
    /// To be implemented by classes deriving from this base.
    /// </summary>
    /// <value>
    /// True when the features selection of the query controller is in use.
    /// </value>
    public override bool InUse
    {
      get { return QueryController.FeaturesSelectionInUse; }
    }

    /// <summary>
    /// A value indicating whether this <see cref="GridSetupBase"/> object can not be cleaned up.
    /// </summary>
    /// <value>
    /// Always true, as there must always be a feature types grid present.
    /// </value>
    public override bool IsPermanent
    {
      get { return true; }
    }

    /// <summary>
    /// A value indication feature instance are supported.
    /// </summary>
    public bool HasInstanceSupport { get; }

    /// <summary>
    /// The ids of the feature types of interest when this grid has been pushed from
    /// <see cref="AttributePropertyGridSetup"/>. Used for ifc property pset.
    /// </summary>
    public HashSet<int> FeatureTypeIdsOfInterest { get; private set; }

    public override void LoadContent ()
    {
    }

    private void LoadFeatureTypes (ModelQuerySetup setup)
    {
      // Abstract feature types get no row. A type with no groups gets one row with group index -1.
      // A type with N groups gets N rows indexed 0 to N-1, so the same type can show up several
      // times.
      foreach (var item in setup.FeatureTypeIndex.FeatureTypes.Values)
      {
        if (item.IsAbstract)
        {
          continue;
        }

        // Add one row for each group
        if (item.Groups.Count == 0)
        {
          AddRow (new FeatureTypeGridRow (setup, item, -1));
        }
        else
        {
          for (Int32 i = 0; i < item.Groups.Count; i++)
          {
            AddRow (new FeatureTypeGridRow (setup, item, i));
          }
        }
      }
    }

    #endregion

    #region Properties and methods for the individual columns

    /// <summary>
    /// The <see cref="GridColumn"/> representing the name of the feature type that this <see cref="GridRow"/> represents.
    /// </summary>
    public GridColumn ColumnName { get; private set;  }

    /// <summary>
    /// The <see cref="GridColumn"/> representing the group of the feature type that this <see cref="GridRow"/> represents.
    /// </summary>
    public GridColumn ColumnGroup { get; private set; }

    /// <summary>
    /// The <see cref="GridColumn"/> representing the groups of the feature type that this <see cref="GridRow"/> represents.
    /// </summary>
    public GridColumn ColumnGroups { get; private set; }

    /// <summary>
    /// The <see cref="GridColumn"/> representing the name of the model to which the feature type belongs.
    /// </summary>
    public GridColumn ColumnModel { get; private set; }

    /// <summary>
    /// The <see cref="GridColumn"/> representing the number of features of this feature type.
    /// </summary>
    public GridColumn ColumnObjectCount { get; private set; }

    /// <summary>
    /// The <see cref="GridColumn"/> representing the selection status of a feature type.
    /// </summary>
    public CheckStateGridColumn ColumnSelectionStatus { get; private set; }

    #endregion

    #region Enumerable properties

    /// <summary>
    /// A property to access the title of this grid.
    /// </summary>
    public override String Title
    {
      get { return Properties.Resources.PageTitle_FeatureTypes; }
    }

    #endregion

    #region QueryGridSetupBase Overrides

    /// <summary>
    /// The column initialization uses the NPT images for creating the columns.
    /// </summary>
    protected override void InitializeColumns(List<GridColumn> columns)
    {
      ColumnName = new GridColumn(Properties.Resources.GridColumn_Name)
      {
        AllowReorder = false,
        AutoSize = ColumnAutoSizeMode.Grid,
        ResizeBehavior = ElementResizeBehavior.None,
        Width = 100,
        AllowEditing = false,
        AutoSortType = ColumnAutoSortType.MultiCycle,
        Tag = new QueryGridColumnAttributes ("Name", ColumnVisibility.Always)
      };

      // ColumnGroup and ColumnGroups share a header. The single group column is never shown as a
      // column and is used only for grouping; the plural one is shown in detail view.
      ColumnGroup = new GridColumn(Properties.Resources.GridColumn_FeatureTypeGroup, 100)
      {
        AllowReorder = false,
        AutoSize = ColumnAutoSizeMode.None,
        ResizeBehavior = ElementResizeBehavior.Resize,
        AllowEditing = false,
        AutoSortType = ColumnAutoSortType.MultiCycle,
        Tag = new QueryGridColumnAttributes ("FeatureTypeGroup", ColumnVisibility.Never, Properties.Resources.FeatureTypeGroup)
      };

      ColumnGroups = new GridColumn(Properties.Resources.GridColumn_FeatureTypeGroup, 100)
      {
        AllowReorder = false,
        AutoSize = ColumnAutoSizeMode.Grid,
        ResizeBehavior = ElementResizeBehavior.None,
        AllowEditing = false,
        AutoSortType = ColumnAutoSortType.MultiCycle,
        Tag = new QueryGridColumnAttributes ("FeatureTypeGroups", ColumnVisibility.WhenDetailView)
      };

      ColumnModel = new GridColumn(Properties.Resources.GridColumn_Model, 100)
      {
        AllowReorder = false,
        AutoSize = ColumnAutoSizeMode.Grid,
        ResizeBehavior = ElementResizeBehavior.None,
        AllowEditing = false,
        AutoSortType = ColumnAutoSortType.MultiCycle,
        Tag = new QueryGridColumnAttributes("Model", ColumnVisibility.WhenDetailViewAndNotGrouped, Properties.Resources.QueryListing_GroupedByModel_16)
      };

      ColumnObjectCount = new GridColumn(Properties.Resources.GridColumn_NumberOfFeatures, 30)
      {
        AllowReorder = false,
        AutoSize = ColumnAutoSizeMode.None,
        ResizeBehavior = ElementResizeBehavior.None,
        AllowEditing = false,
        AutoSortType = ColumnAutoSortType.MultiCycle,
        Tag = new QueryGridColumnAttributes("ObjectCount", ColumnVisibility.Never)
      };

      ColumnSelectionStatus = new CheckStateGridColumn
      {
        HeaderText = Properties.Resources.GridColumn_SelectionStatus,
        GroupHeadingTextChecked = Properties.Resources.SelectionStatusSelected,
        GroupHeadingTextUnchecked = Properties.Resources.SelectionStatusNotSelected,
        GroupHeadingTextIndeterminate = Properties.Resources.SelectionStatusPartySelected,
        Width = 30,
        AllowReorder = false,
        AutoSize = ColumnAutoSizeMode.None,
        ResizeBehavior = ElementResizeBehavior.None,
        AllowEditing = false,
        AutoSortType = ColumnAutoSortType.MultiCycle,
        Tag = new QueryGridColumnAttributes("SelectionStatus", ColumnVisibility.Never)
      };

      var buttons = new List<GridRowButton>();
      // In read-only mode the add filter button is never created, so its field stays null and the
      // button never appears in the buttons column.
      if (!QueryController.ReadOnly)
      {
        var bitmap = Properties.Resources.AddFilterButtonNormal;
        m_ButtonAddFeatureFilter = new GridRowButton
        {
          NormalImage = bitmap,
          HotImage = Properties.Resources.AddFilterButtonHot,
          PressedImage = Properties.Resources.AddFilterButtonPressed,
          Size = bitmap.Size,
          ToolTipText = Properties.Resources.AddAttributeFilter
        };

        m_ButtonAddFeatureFilter.Click += ButtonAddFeatureFilter_Click;
        buttons.Add(m_ButtonAddFeatureFilter);
      }

      // The show instances button exists only when instance support is on. The Right arrow key
      // handling checks the same flag.
      if (HasInstanceSupport)
      {
        m_ButtonShowInstances = new GridRowButton()
        {
          NormalImage = Properties.Resources.detailViewImage,
          HotImage = Properties.Resources.moreDetailsHot,
          PressedImage = Properties.Resources.moreDetailsPressed,
          Size = Properties.Resources.detailViewImage.Size,
          ToolTipText = Properties.Resources.featureInstancesTooltip
        };
        m_ButtonShowInstances.Click += ButtonShowInstances_Click;
        buttons.Add(m_ButtonShowInstances);
      }

      var buttonsColumn = new QueryButtonsGridColumn(buttons)
      { 
        AllowEditing = false,
        Tag = new QueryGridColumnAttributes ("Buttons", ColumnVisibility.Always)
      };
      ((ButtonGridColumnBase)buttonsColumn).Padding = 5; // Fixed space between the buttons and the row text
      ColumnButtons = buttonsColumn;

      // The order in this list sets the default column order. Reordering is turned off on every
      // column, so this order stays.
      columns.AddRange(new GridColumn[] {
        ColumnName, 
        ColumnObjectCount, 
        ColumnGroup,
        ColumnGroups, 
        ColumnModel,
        ColumnSelectionStatus,
        ColumnButtons });
    }

    /// <summary>
    /// The group column initialization uses the NPT images for creating the columns.
    /// </summary>
    protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
    {
      // Rows can only be grouped by these columns. The name and count columns are left out.
      groupColumns.AddRange(new GridColumn[] {
        ColumnGroup,
        ColumnModel,
        ColumnSelectionStatus });
    }

    /// <summary>
    /// Applies the filter and updates the extra watermark text.
    /// </summary>
    /// <param name="filterCause">The cause of the filtering.</param>
    protected override void ApplyFilter (FilterCause filterCause)
    {
      Stopwatch stopwatch = new Stopwatch();
      stopwatch.Start ();

      base.ApplyFilter(filterCause);
      // ElapsedMilliseconds covers only the base filtering. The watermark update that follows is
      // not timed.
      m_Log.Info(string.Format("ApplyFilter performed in {0} ms", stopwatch.ElapsedMilliseconds));

      // Update extra text in watermark.
      ExtraWatermarkText = GetExtraWatermarkTextForFilters (ShowEmptyRows, QueryController);
    }

    #endregion

    #region Read Only Public Methods

    /// <summary>
    /// Updates the watermark extra text based on the input parameters.
    /// </summary>
    /// <param name="showEmptyRows">Indicates whether the filter allows empty rows or not.</param>
    /// <param name="queryController">The QueryController is essential to retrieve info about the goal.</param>
    /// <returns>the string to be displayed on the watermark.</returns>
    internal static string GetExtraWatermarkTextForFilters (bool showEmptyRows, QueryControllerBase queryController)
    {
      if (queryController == null)
      {
        throw new ArgumentNullException("queryController");
      }

      // Set extra watermark text if the filters are in use.
      String filterText = null;

      // When empty rows are shown, no filter note is made and the result is null.
      if( !showEmptyRows )
      {
        // The note lists only the active task and location filters. Example: with both in use, the
        // text is the filtered-by format built from the tasks title, the separator and the
        // location title.
        if (queryController.TaskSelectionInUse || queryController.LocationSelectionUnUse)
        {
          // Add filter text ...
          List<String> filters = new List<String>();

          if( queryController.TaskSelectionInUse )
          {
            filters.Add (Properties.Resources.PageTitle_Tasks);
          }

          if (queryController.LocationSelectionUnUse)
          {
            filters.Add (Properties.Resources.PageTitle_Location);
          }

          filterText = String.Format(Properties.Resources.ExtraWatermark_FilteredBy, String.Join(Properties.Resources.FilterListingSeparator, filters));
        }
      }
      
      return filterText;
    }

    #endregion

    #region Event Handling

    /// <summary>
    /// Performs extra key handling of the grid this setup represents.
    /// </summary>
    /// <param name="e">
    /// The key event arguments from the event that calls this method.
    /// </param>
    internal override void GridKeyDown (KeyEventArgs e)
    {
      // If the ctrl key (or any other modifier) is pressed then we don't handle the click ...
      if (Keys.None == e.Modifiers)
      {
        // The Right arrow opens the focused row's instances like the button does. The key press is
        // suppressed even when no feature type row has focus, so the grid never gets the key.
        if( e.KeyCode == Keys.Right && HasInstanceSupport )
        {
          var row = Grid.FocusedRow as FeatureTypeGridRow;
          if( row != null )
          {
            ShowFeatureInstancesOfRow(row);
          }
          e.SuppressKeyPress = true;
        }
      }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Shows the feature instances of the clicked row.
    /// </summary>
    private void ButtonShowInstances_Click(object sender, GridRowButtonClickEventArgs e)
    {
      var row = e.GridRow as FeatureTypeGridRow;
      if (row != null)
      {
        // Trick to clear any existing query when navigating to the features
        row.ClearFeatureFilter();

        // Then show listing
        ShowFeatureInstancesOfRow(row);
      }
    }

    /// <summary>
    /// Adds a new feature filter.
    /// </summary>
    private void ButtonAddFeatureFilter_Click(object sender, GridRowButtonClickEventArgs e)
    {
      // The clicked row is selected first, so the menu applies to the row the user sees as
      // selected.
      Grid.SelectRow (e.GridRow);
      ContextMenuStrip menu;

      var row = e.GridRow as FeatureTypeGridRow;
      if( row != null )
      {
        menu = row.GetAttributeTypesContextMenu();
      }
      else
      {
        return;
      }

      // Cursor.Position is in screen coordinates. It is moved into grid coordinates because
      // menu.Show takes a point relative to Grid.
      Point mousePosition = Cursor.Position;
      Point screenPosition = Grid.PointToScreen(Grid.Location);
      mousePosition.Offset(-screenPosition.X, -screenPosition.Y);

      menu.ShowCheckMargin = false;
      menu.ShowImageMargin = false;

      // Show the menu where the user pressed the button ...
      menu.Show(Grid, mousePosition);
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Shows the feature instances of the indicated row.
    /// </summary>
    /// <param name="row">
    /// A row representing a feature type.
    /// </param>
    private void ShowFeatureInstancesOfRow (FeatureTypeGridRow row)
    {
      // The wait cursor goes back to the saved cursor in the finally block, even if building the
      // sub-setup throws.
      Cursor oldCursor = Grid.Cursor;
      Grid.Cursor = Cursors.WaitCursor;
      try
      {
        FeatureGridSetupBase featuresGridSetup = new FeaturesByTypeGridSetup(
          Grid, 
          QueryController,
          row.Setup.Selection, 
          row.FeatureType)
        {
          ShowEmptyRows = ShowEmptyRows,
          ExtraWatermarkText = ExtraWatermarkText
        };
        
        // Check for change setup method ...
        if (null != PushSubSetup)
        {
          PushSubSetup (this, featuresGridSetup);
        }
      }
      finally
      {
        Grid.Cursor = oldCursor;
      }

    }

    #endregion

    #region Private Fields

    /// <summary>
    /// A log reference.
    /// </summary>
    private static readonly ILog m_Log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

    /// <summary>
    /// A GridRowButton showing details button.
    /// </summary>
    private GridRowButton m_ButtonShowInstances = null;

    /// <summary>
    /// A GridRowButton showing add feature filter button.
    /// </summary>
    private GridRowButton m_ButtonAddFeatureFilter = null;

    #endregion

  }
}
