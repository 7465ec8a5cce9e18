/*
 * Sets up the location page of a query grid: it defines the shape, description, type, button and
 * hidden index columns, then fills rows from the location shapes of each supplied model selection,
 * adding alignment and search group rows for the main model when the controller is writable. Row
 * buttons and the Delete key remove shapes through the query controller, and UpdateCheckStates
 * later matches the rows against the controller's full shape list. Drawing and editing go through
 * lazily created polygon and circle interaction controllers on the shared interaction manager.
 * Their callbacks turn the result into a 2D polygon, hand it to the query controller and
 * deactivate the interaction again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Specialized;
using log4net;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Interaction.Geometry;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI;

internal sealed class LocationGridSetup : QueryGridSetupBase
{
	private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	private GridRowButton m_ButtonDeleteRow;

	private GridRowButton m_ButtonEditPolygon;

	private AlignmentsLocationGroupRow m_AlignmentGroupRow;

	private SearchResultGroupGridRow m_SearchGroupRow;

	private EditPolygonController m_EditPolygonInteractionController;

	private CreatePolygonController m_CreatePolygonInteractionController;

	private CreateCircleController m_CreateCircleInteractionController;

	private readonly InteractionManager m_InteractionManager;

	/// <summary>
	/// Row whose free shape the edit controller is changing. It is set when editing starts and
	/// cleared by DeactivateInteractionControllers, and while it is non-null a second edit request
	/// is refused.
	/// </summary>
	private FreeShapeGridRow m_GridRowBeeingEdited;

	public override bool InUse => QueryController.LocationSelectionUnUse;

	public override bool IsPermanent => true;

	public override string Title => global::Cyvovo.Novapoint.Core.UI.Properties.Resources.PageTitle_Location;

	public GridImageColumn ColumnShape { get; private set; }

	public GridColumn ColumnDescription { get; private set; }

	public GridColumn ColumnType { get; private set; }

	public GridIntegerColumn ColumnIndex { get; private set; }

	public LocationGridSetup(QueryGrid grid, QueryControllerBase queryController, IEnumerable<ModelQueryPair> selection, InteractionManager interactionManager)
		: base(grid, queryController)
	{
		m_InteractionManager = interactionManager;
		if (selection == null)
		{
			throw new ArgumentNullException("selection");
		}
		if (interactionManager == null)
		{
			throw new ArgumentNullException("interactionManager");
		}
		Initialize();
		// Only pairs whose model is a QuadriModel and whose query is a QuadriSelection are kept;
		// any other pair is skipped without an error.
		foreach (ModelQueryPair item in selection)
		{
			QuadriModel quadriModel = item.Model as QuadriModel;
			QuadriSelection quadriSelection = item.Query as QuadriSelection;
			if (quadriModel != null && quadriSelection != null)
			{
				ModelQuerySetup item2 = new ModelQuerySetup(quadriModel, this, (QuadriSelection)item.Query, item.IsMainModel);
				Models.Add(item2);
			}
		}
		// Rows are loaded only after all setups are collected. Each main model in a writable
		// controller also creates alignment and search group rows, so the fields keep the rows of
		// the last such model.
		foreach (ModelQuerySetup model in Models)
		{
			LoadLocations(model);
		}
	}

	/// <summary>
	/// Turns off row check boxes and lets a key press or a single click start editing of the whole
	/// row, so the editable description cell opens with one click.
	/// </summary>
	protected override void InitializeGrid(QueryGrid queryGrid)
	{
		((SandGridBase)queryGrid).CheckBoxes = false;
		((SandGrid)queryGrid).KeyboardEditMode = KeyboardEditMode.EditOnKeyPress;
		((SandGrid)queryGrid).MouseEditMode = MouseEditMode.SingleClick;
		((SandGrid)queryGrid).RowEditMode = RowEditMode.FullRow;
	}

	protected override void InitializeColumns(List<GridColumn> columns)
	{
		// Fixed 72-pixel image column that cannot be edited, resized or sorted.
		ColumnShape = new GridImageColumn(global::Cyvovo.Novapoint.Core.UI.Properties.Resources.GridColumn_Shape, 72)
		{
			AllowReorder = false,
			AutoSize = ColumnAutoSizeMode.None,
			ResizeBehavior = ElementResizeBehavior.None,
			AllowEditing = false,
			AutoSortType = ColumnAutoSortType.None,
			Tag = new QueryGridColumnAttributes("Shape", ColumnVisibility.Always)
		};
		// Description is the only editable column, and it stretches to take the remaining width.
		ColumnDescription = new GridColumn("Description", 100)
		{
			AllowReorder = false,
			AutoSize = ColumnAutoSizeMode.FitToContent,
			ResizeBehavior = ElementResizeBehavior.Stretch,
			AllowEditing = true,
			AutoSortType = ColumnAutoSortType.None,
			Tag = new QueryGridColumnAttributes("Description", ColumnVisibility.Always)
		};
		// Shown only in detail view when the grid is not grouped.
		ColumnType = new GridColumn(global::Cyvovo.Novapoint.Core.UI.Properties.Resources.GridColumn_ShapeType, 100)
		{
			AllowReorder = false,
			AutoSize = ColumnAutoSizeMode.UseHeaderText,
			ResizeBehavior = ElementResizeBehavior.None,
			AllowEditing = false,
			AutoSortType = ColumnAutoSortType.None,
			Tag = new QueryGridColumnAttributes("Type", ColumnVisibility.WhenDetailViewAndNotGrouped)
		};
		// The edit and delete buttons exist only when the controller is not read-only; otherwise
		// the button column gets an empty list.
		List<GridRowButton> list = new List<GridRowButton>();
		if (!QueryController.ReadOnly)
		{
			m_ButtonEditPolygon = new GridRowButton
			{
				NormalImage = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.EditLocationButtonNormal,
				HotImage = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.EditLocationButtonHot,
				PressedImage = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.EditLocationButtonPressed,
				Size = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonNormal.Size,
				ToolTipText = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.EditLocationArea
			};
			m_ButtonEditPolygon.Click += ButtonEditPolygon_Click;
			// Reference link section rows get a link-section specific tooltip, and every other row
			// keeps the default text.
			m_ButtonEditPolygon.ToolTipTextNeeded += delegate(object sender, GridRowButtonToolTipTextNeededEventArgs args)
			{
				if (args.GridRow is RefLinkSectionRow)
				{
					args.ToolTipText = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.EditRefLinkSectionToolTip;
				}
			};
			list.Add(m_ButtonEditPolygon);
			m_ButtonDeleteRow = new GridRowButton
			{
				NormalImage = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonNormal,
				HotImage = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonHot,
				PressedImage = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonPressed,
				Size = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonNormal.Size,
				ToolTipText = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.DeleteLocationArea
			};
			m_ButtonDeleteRow.Click += ButtonDeleteRow_Click;
			m_ButtonDeleteRow.ToolTipTextNeeded += delegate(object sender, GridRowButtonToolTipTextNeededEventArgs args)
			{
				if (args.GridRow is RefLinkSectionRow)
				{
					args.ToolTipText = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.DeleteRefLinkSectionToolTip;
				}
			};
			list.Add(m_ButtonDeleteRow);
		}
		base.ColumnButtons = new QueryButtonsGridColumn(list)
		{
			AutoSortType = ColumnAutoSortType.None,
			AllowEditing = false,
			Tag = new QueryGridColumnAttributes("Buttons", ColumnVisibility.Always)
		};
		// Never shown; it serves as the default sort key, so rows keep ascending index order.
		ColumnIndex = new GridIntegerColumn
		{
			AllowEditing = false,
			AutoSortType = ColumnAutoSortType.Integer,
			Tag = new QueryGridColumnAttributes("Index", ColumnVisibility.Never)
		};
		columns.AddRange(new GridColumn[5] { ColumnShape, ColumnDescription, ColumnType, base.ColumnButtons, ColumnIndex });
	}

	protected override void GetDefaultSort(out GridColumn column, out ListSortDirection direction)
	{
		column = ColumnIndex;
		direction = ListSortDirection.Ascending;
	}

	/// <summary>
	/// After the base filtering, a change of filter text reruns the feature search for every main
	/// model, and a change of models or model selection rebuilds the alignment rows. Other causes
	/// do nothing more here.
	/// </summary>
	protected override void ApplyFilter(FilterCause filterCause)
	{
		base.ApplyFilter(filterCause);
		switch (filterCause)
		{
		case FilterCause.FilterTextChanged:
			{
				foreach (ModelQuerySetup item in Models.Where((ModelQuerySetup modelQuerySetup) => modelQuerySetup.IsMainModel))
				{
					PerformSearch(item);
				}
				break;
			}
		case FilterCause.SelectedModelsChanged:
		case FilterCause.ModelSelectionChanged:
			SetupAlignments();
			break;
		}
	}

	/// <summary>
	/// Fills the search group with every feature of the project's complete feature set that has
	/// locational or spatial attributes and whose text contains the filter text, ignoring case
	/// under the current culture. For example, the filter "ridge" matches "Main Bridge". Without a
	/// search group row, or with blank filter text, it returns before clearing, so the earlier
	/// results stay.
	/// </summary>
	private void PerformSearch(ModelQuerySetup setup)
	{
		if (m_SearchGroupRow == null)
		{
			return;
		}
		string filterText = FilterText;
		if (string.IsNullOrWhiteSpace(filterText))
		{
			return;
		}
		((GridRow)m_SearchGroupRow).NestedRows.Clear();
		QuadriFeatureSet completeFeatureSet = ((QuadriProjectBase)setup.Model.Project).GetCompleteFeatureSet();
		for (int i = 0; i < ((QuadriBaseSet)completeFeatureSet).Count; i++)
		{
			QuadriFeatureItem item = completeFeatureSet.GetItem(i);
			if (item.HasLocationalAttributes() || ((QuadriBaseSet)item.SpatialAttributes).Count > 0)
			{
				string name = ((object)item).ToString();
				if (name.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					((GridRow)m_SearchGroupRow).NestedRows.Add((GridRow)new SearchResultFeatureGridRow(setup, item));
				}
			}
		}
		((GridRow)m_SearchGroupRow).Expanded = true;
	}

	/// <summary>
	/// Syncs the alignment group with the reference features of alignments found by running the
	/// main model's selection in memory, with location shapes cleared and all locations selected.
	/// Rows already present are kept, new features get a row, and rows whose feature is gone are
	/// removed. The group is hidden when it ends up empty.
	/// </summary>
	private void SetupAlignments()
	{
		if (m_AlignmentGroupRow == null)
		{
			m_Log.Warn("SetupAlignments - No AlignmentGroupRow present");
			return;
		}
		ModelQuerySetup modelQuerySetup = Models.FirstOrDefault((ModelQuerySetup mqs) => mqs.IsMainModel);
		if (modelQuerySetup == null)
		{
			m_Log.Warn("SetupAlignments - No MainModel");
			((GridRow)m_AlignmentGroupRow).NestedRows.Clear();
			((GridRow)m_AlignmentGroupRow).SetFilteredOut(filteredOut: true);
			return;
		}
		// Snapshot of the current child rows. Each feature found below is removed from it, so the
		// rows left at the end are stale.
		List<SearchResultFeatureGridRow> list = ((IEnumerable)((GridRow)m_AlignmentGroupRow).NestedRows).Cast<SearchResultFeatureGridRow>().ToList();
		// Works on a copy, so the main model's own selection is left as it is.
		QuadriSelection quadriSelection = new QuadriSelection(modelQuerySetup.Model.ModelId);
		quadriSelection.Assign(modelQuerySetup.Selection);
		((QuadriGeoBaseQuery)quadriSelection.FeatureQuery).LocationShapes.Clear();
		quadriSelection.FeatureQuery.SelectAllLocations = true;
		// If neither all types nor any effective feature type is selected, the query is widened to
		// all types so alignments can still be found.
		if (!quadriSelection.FeatureQuery.SelectAll && !quadriSelection.FeatureQuery.SelectedFeatureTypes.ContainsEffectiveSelection())
		{
			quadriSelection.FeatureQuery.SelectAll = true;
		}
		foreach (QuadriAlignment item in QuadriAlignment.CreateAll((QuadriFeatureSet)modelQuerySetup.Model.RunQueryInMemory(quadriSelection)))
		{
			QuadriFeatureItem referenceFeature = item.ReferenceFeature;
			// A non-zero RemoveAll count means a row for this feature already exists. That row is
			// kept and is taken off the stale list, and only a zero count adds a new row.
			if (referenceFeature != null && list.RemoveAll((SearchResultFeatureGridRow r) => ((QuadriBaseObjectItem)r.FeatureItem).Equals((IObjectBase)referenceFeature)) == 0)
			{
				((GridRow)m_AlignmentGroupRow).NestedRows.Add((GridRow)new SearchResultFeatureGridRow(modelQuerySetup, referenceFeature));
			}
		}
		foreach (SearchResultFeatureGridRow item2 in list)
		{
			((GridRow)m_AlignmentGroupRow).NestedRows.Remove((GridRow)item2);
		}
		((GridRow)m_AlignmentGroupRow).Expanded = true;
		((GridRow)m_AlignmentGroupRow).SetFilteredOut(((GridRow)m_AlignmentGroupRow).NestedRows.Count == 0);
	}

	/// <summary>
	/// Stops any active drawing or editing, then removes the row's shape through the controller.
	/// Rows that are not location rows are ignored.
	/// </summary>
	private void ButtonDeleteRow_Click(object sender, GridRowButtonClickEventArgs e)
	{
		LocationGridRowBase locationGridRowBase = e.GridRow as LocationGridRowBase;
		if (locationGridRowBase != null)
		{
			DeactivateInteractionControllers();
			QueryController.RemoveLocationShape(locationGridRowBase.Shape);
		}
	}

	protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
	{
	}

	/// <summary>
	/// Delete removes the shapes of all selected location rows inside one BeginUpdate/EndUpdate
	/// bracket and marks the key handled. The finally block makes EndUpdate run even if a removal
	/// throws. Return, while the search group is visible, applies all results if the group row has
	/// focus and only the selected ones otherwise, and the key still reaches the base handler.
	/// </summary>
	internal override void GridKeyDown(KeyEventArgs e)
	{
		if (e.Modifiers == Keys.None && e.KeyCode == Keys.Delete)
		{
			// Copied to an array before any removal, so the loop works on a fixed list.
			LocationGridRowBase[] array = Rows.OfType<LocationGridRowBase>().Where((LocationGridRowBase r) => ((GridElement)r).Selected).ToArray();
			QueryController.BeginUpdate();
			try
			{
				LocationGridRowBase[] array2 = array;
				foreach (LocationGridRowBase locationGridRowBase in array2)
				{
					QueryController.RemoveLocationShape(locationGridRowBase.Shape);
				}
			}
			finally
			{
				QueryController.EndUpdate();
			}
			e.Handled = true;
			return;
		}
		if (e.Modifiers == Keys.None && e.KeyCode == Keys.Return && m_SearchGroupRow != null && !((GridRow)m_SearchGroupRow).GetFilteredOut())
		{
			if (base.Grid.FocusedRow == m_SearchGroupRow)
			{
				m_SearchGroupRow.ApplyAll();
			}
			else
			{
				m_SearchGroupRow.ApplySelected();
			}
		}
		base.GridKeyDown(e);
	}

	/// <summary>
	/// Matches rows to the controller's list of all location shapes. Every shape starts unmatched,
	/// and each row whose shape is listed marks it matched. Rows with unlisted shapes are removed,
	/// and each shape left unmatched gets a new row. Example: shapes A and B shown by rows for B
	/// and C removes the C row and adds one for A.
	/// </summary>
	protected override void UpdateCheckStates()
	{
		Dictionary<QuadriLocationShapeBase, bool> dictionary = new Dictionary<QuadriLocationShapeBase, bool>(QueryController.AllLocationShapes.Count);
		foreach (QuadriLocationShapeBase allLocationShape in QueryController.AllLocationShapes)
		{
			dictionary[allLocationShape] = false;
		}
		List<LocationGridRowBase> list = new List<LocationGridRowBase>();
		foreach (LocationGridRowBase item in Rows.OfType<LocationGridRowBase>())
		{
			if (dictionary.ContainsKey(item.Shape))
			{
				dictionary[item.Shape] = true;
				continue;
			}
			list.Add(item);
		}
		// Rows are removed only after the scan, so Rows is not changed while it is being
		// enumerated.
		foreach (LocationGridRowBase item2 in list)
		{
			RemoveRow(item2);
		}
		foreach (KeyValuePair<QuadriLocationShapeBase, bool> item3 in dictionary.Where((KeyValuePair<QuadriLocationShapeBase, bool> keyValuePair) => !keyValuePair.Value))
		{
			// New rows always go to the first model setup, so at least one setup must exist here.
			LoadLocationShape(Models[0], item3.Key);
		}
	}

	/// <summary>
	/// Rows are already loaded in the constructor.
	/// </summary>
	public override void LoadContent()
	{
	}

	/// <summary>
	/// Starts drawing a new polygon only when none of the three controllers is active; otherwise
	/// the call is ignored.
	/// </summary>
	public void StartNewLocationPolygonInteraction()
	{
		if (!IsCreatePolygonInteractionActive() && !IsEditPolygonInteractionActive() && !IsCreateCircleInteractionActive())
		{
			m_InteractionManager.Activate(CreatePolygonInteractionController);
		}
	}

	/// <summary>
	/// Same guard as for polygons, but starts circle drawing.
	/// </summary>
	public void StartNewLocationCircleInteraction()
	{
		if (!IsCreatePolygonInteractionActive() && !IsEditPolygonInteractionActive() && !IsCreateCircleInteractionActive())
		{
			m_InteractionManager.Activate(CreateCircleInteractionController);
		}
	}

	/// <summary>
	/// For a row that is not a free shape, the button starts editing the description cell and logs
	/// details if that is refused. For a free-shape row, it loads the outline as 3D points at zero
	/// height into the edit controller, records the row and activates the controller. A request
	/// made while another row is being edited is only logged.
	/// </summary>
	private void ButtonEditPolygon_Click(object sender, GridRowButtonClickEventArgs e)
	{
		FreeShapeGridRow freeShapeGridRow = e.GridRow as FreeShapeGridRow;
		if (freeShapeGridRow == null)
		{
			GridRowBase gridRow = e.GridRow;
			bool flag = e.GridRow.BeginEdit(ColumnDescription);
			m_Log.Debug($"BeginEdit of row {e.GridRow} Returned:{flag}");
			if (!flag)
			{
				m_Log.Debug($"  Reason? [row.AllowEditing:{gridRow.AllowEditing}, PrimaryColumn:{((GridElement)gridRow).Grid?.PrimaryColumn}, PrimaryColumn.AllowEditing:{((GridElement)gridRow).Grid?.PrimaryColumn?.AllowEditing}, row.IsExpansionVisible:{gridRow.IsExpansionVisible()}]");
			}
		}
		else if (m_GridRowBeeingEdited != null)
		{
			m_Log.WarnFormat("Trying to edit polygon for row '{0}', but there is already some editing going on ({1})", freeShapeGridRow, m_GridRowBeeingEdited);
		}
		else
		{
			m_Log.InfoFormat("Start editing of FreeShapeGridRow '{0}'", freeShapeGridRow);
			EditPolygonController editPolygonInteractionController = EditPolygonInteractionController;
			// A fresh polygon each time, so no points from an earlier edit remain.
			editPolygonInteractionController.Polygon3D = new Polygon3D();
			editPolygonInteractionController.Polygon3D.AddRange(from p2D in freeShapeGridRow.Shape.Shape
				select new Point3D(p2D, 0.0));
			m_Log.InfoFormat("Activating EditPolygonController polygon: {0}", string.Join(" | ", editPolygonInteractionController.Polygon3D));
			// Recorded before activation; LocationPolygonEdited throws if no row is recorded when
			// the result arrives.
			m_GridRowBeeingEdited = freeShapeGridRow;
			m_InteractionManager.Activate(editPolygonInteractionController);
		}
	}

	/// <summary>
	/// Deactivates any controller still running on the shared interaction manager once the page is
	/// released.
	/// </summary>
	protected override void ReleaseManagedResources()
	{
		base.ReleaseManagedResources();
		DeactivateInteractionControllers();
	}

	/// <summary>
	/// True only if this setup has created the controller and it is the manager's active
	/// controller.
	/// </summary>
	private bool IsCreatePolygonInteractionActive()
	{
		if (m_CreatePolygonInteractionController != null)
		{
			return m_InteractionManager.ActiveController == m_CreatePolygonInteractionController;
		}
		return false;
	}

	private bool IsCreateCircleInteractionActive()
	{
		if (m_CreateCircleInteractionController != null)
		{
			return m_InteractionManager.ActiveController == m_CreateCircleInteractionController;
		}
		return false;
	}

	private bool IsEditPolygonInteractionActive()
	{
		if (m_EditPolygonInteractionController != null)
		{
			return m_InteractionManager.ActiveController == m_EditPolygonInteractionController;
		}
		return false;
	}

	/// <summary>
	/// Created on first use and then reused, so the identity checks in the Is...Active methods
	/// match the activated instance.
	/// </summary>
	private CreatePolygonController CreatePolygonInteractionController
	{
		get
		{
			return m_CreatePolygonInteractionController ?? (m_CreatePolygonInteractionController = new CreatePolygonController(NewLocationPolygon));
		}
	}

	private CreateCircleController CreateCircleInteractionController
	{
		get
		{
			return m_CreateCircleInteractionController ?? (m_CreateCircleInteractionController = new CreateCircleController(NewLocationCircle));
		}
	}

	private EditPolygonController EditPolygonInteractionController
	{
		get
		{
			return m_EditPolygonInteractionController ?? (m_EditPolygonInteractionController = new EditPolygonController(LocationPolygonEdited));
		}
	}

	/// <summary>
	/// Completion callback of the edit controller. It drops Z from each point, appends the first
	/// point if the outline is not closed, and passes the result as the new outline of the recorded
	/// row. It then redraws the row and ends the interaction. Example: (0,0),(10,0),(10,10) becomes
	/// four points ending again at (0,0).
	/// </summary>
	private void LocationPolygonEdited(InteractionResult interactionResult)
	{
		if (interactionResult == null)
		{
			throw new ArgumentNullException("interactionResult");
		}
		PolygonResult polygonResult = (PolygonResult)interactionResult;
		if (m_GridRowBeeingEdited == null)
		{
			throw new InvalidOperationException("No grid row being edited.");
		}
		// The extra capacity leaves room for the closing point.
		Polygon2D shape2D = new Polygon2D
		{
			Capacity = polygonResult.Polygon.Count + 1
		};
		polygonResult.Polygon.ForEach(delegate(Point3D pt3D)
		{
			shape2D.Add(new Point2D(pt3D.X, pt3D.Y));
		});
		if (!shape2D.IsClosed())
		{
			shape2D.Add(shape2D[0]);
		}
		QueryController.EditLocationFreeShape(m_GridRowBeeingEdited.Shape, shape2D, false);
		m_GridRowBeeingEdited.InvalidateShapeVisualization();
		DeactivateInteractionControllers();
	}

	/// <summary>
	/// Same conversion as LocationPolygonEdited, but the outline is added as a new free shape
	/// instead of replacing one, so no recorded row is needed.
	/// </summary>
	private void NewLocationPolygon(InteractionResult interactionResult)
	{
		if (interactionResult == null)
		{
			throw new ArgumentNullException("interactionResult");
		}
		PolygonResult polygonResult = (PolygonResult)interactionResult;
		Polygon2D shape2D = new Polygon2D
		{
			Capacity = polygonResult.Polygon.Count + 1
		};
		polygonResult.Polygon.ForEach(delegate(Point3D pt3D)
		{
			shape2D.Add(new Point2D(pt3D.X, pt3D.Y));
		});
		if (!shape2D.IsClosed())
		{
			shape2D.Add(shape2D[0]);
		}
		QueryController.AddLocationFreeShape(shape2D, false);
		DeactivateInteractionControllers();
	}

	/// <summary>
	/// Turns the drawn circle into a line string by passing 60 to MakeLineString and adds it as a
	/// new free shape. Unlike the polygon callbacks, it adds no closing point.
	/// </summary>
	private void NewLocationCircle(InteractionResult interactionResult)
	{
		if (interactionResult == null)
		{
			throw new ArgumentNullException("interactionResult");
		}
		CircleResult circleResult = (CircleResult)interactionResult;
		Polygon2D polygon2D = new Polygon2D();
		polygon2D.AddRange(circleResult.Circle.MakeLineString(60u));
		QueryController.AddLocationFreeShape(polygon2D, false);
		DeactivateInteractionControllers();
	}

	/// <summary>
	/// Deactivates the first active controller found, checking create polygon, then create circle,
	/// then edit. The edited row is cleared in every case, so a later edit can start even when
	/// nothing was active.
	/// </summary>
	private void DeactivateInteractionControllers()
	{
		if (IsCreatePolygonInteractionActive())
		{
			m_InteractionManager.Deactivate(CreatePolygonInteractionController);
		}
		else if (IsCreateCircleInteractionActive())
		{
			m_InteractionManager.Deactivate(CreateCircleInteractionController);
		}
		else if (IsEditPolygonInteractionActive())
		{
			m_InteractionManager.Deactivate(EditPolygonInteractionController);
		}
		m_GridRowBeeingEdited = null;
	}

	/// <summary>
	/// Adds one row per location shape stored in the setup's selection. For the main model of a
	/// writable controller, it also adds the alignment and search group rows that SetupAlignments
	/// and PerformSearch fill later.
	/// </summary>
	private void LoadLocations(ModelQuerySetup setup)
	{
		m_Log.Debug($"LoadLocations [SelectionPropertyPtr:{setup.Selection.SelectionPropertyPtr}]");
		foreach (QuadriLocationShapeBase locationShape in ((QuadriGeoBaseQuery)setup.Selection.FeatureQuery).LocationShapes)
		{
			LoadLocationShape(setup, locationShape);
		}
		if (setup.IsMainModel && !QueryController.ReadOnly)
		{
			m_AlignmentGroupRow = new AlignmentsLocationGroupRow(setup);
			AddRow(m_AlignmentGroupRow);
			m_SearchGroupRow = new SearchResultGroupGridRow(setup);
			AddRow(m_SearchGroupRow);
		}
	}

	/// <summary>
	/// Picks the row class from the shape type; a shape of any other type gets no row.
	/// </summary>
	private void LoadLocationShape(ModelQuerySetup setup, QuadriLocationShapeBase shape)
	{
		switch (shape.ShapeType)
		{
		case LocationShapeType.RefLinkSection:
			AddRow(new RefLinkSectionRow(setup, (QuadriLocationRefLinkSection)shape));
			break;
		case LocationShapeType.Free:
			AddRow(new FreeShapeGridRow(setup, (QuadriLocationFreeShape)shape));
			break;
		case LocationShapeType.Feature:
			AddRow(new FeatureShapeGridRow(setup, (QuadriLocationFeatureShape)shape));
			break;
		}
	}
}
