/*
 * Supports the segment editor grid. It maps selected grid cells to the features, links and link
 * parts behind them and sends them to highlighting. It reloads the grid when features change
 * elsewhere, and it offers a drag menu that creates copies of a feature over the empty rows of a
 * vertical selection. Rows 0 and 1 are header rows, each data row's Tag holds its SegmentInfor,
 * columns up to m_maxLinkCol belong to links, and later columns belong to feature groups. The flag
 * m_objModifiedByThisControl is raised around the control's own model edits so that the
 * DataManager handlers skip reloading for them. OnCellMouseUp decides which drag-menu items are
 * enabled before the add handlers act on the same selection range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	/// <summary>
	/// 一个简单的Grid，允许用户选择浏览或者编辑一段roadreferences 或者 roadsections上的有关的features。
	/// 1. Grid的第一列是link，它将显示构成这段roadReference 或section 的所有links。
	/// 2. 剩下的列表示构成这段Link的所有的features（by type)，如果需要，该列可以通过绑定一个Combox来切换到不同类型的Feature
	/// 3. 每一个Link Cell一个完全的Link， 如果（Link被其它Feature所分割，
	/// Link在Grid上的显示也会被分割）
	/// </summary>
	public partial class SegmentEditorControl : UserControl
	{
		#region 辅助Method

		#region Attr type access extension
		/// <summary>
		/// True only when the current cell lies in a feature column whose attribute type, read from
		/// the header cell in row 1 of that column, has an integer value type. No current cell, a
		/// link column or a header without an attribute type all give false.
		/// </summary>
		private bool IsIntAttribute()
		{
			var cell = m_grid.CurrentCell;
			if (cell == null || cell.ColumnIndex <= m_maxLinkCol)
				return false;

			int columnIndex = cell.ColumnIndex;
			var headerCell = m_grid[columnIndex, 1];
			QuadriAttributeType aAttrType = FeatureAttributeHeaderCellController.GetAttrType(headerCell);
			if (aAttrType == null || aAttrType.ValueType != QuadriAttributeValueType.IntegerType)
				return false;

			return true;

		}
		#endregion

		#endregion

		#region selected objects


		/// <summary>
		/// 取得（除第一栏外的所有）Grid中Selected cell里对应的features和links。
		/// 没有link的feature cell 将会取得之前lookup link的结果（见LinkFirstCellController）
		/// </summary>
		/// <param name="onlySelectObjFromSelectionArea">是否仅选择Selection Area的Objects</param>
		private BoundingBox3D GetSelectedObjects(HashSet<IObjectItem> items, bool onlySelectObjFromSelectionArea = false)
		{
			// Fills the dictionary overload and keeps only its keys, dropping the record of which
			// rows each object came from.
			Dictionary<IObjectItem, Dictionary<int, SegmentInfor>> tempItems = new Dictionary<IObjectItem, Dictionary<int, SegmentInfor>>();
			BoundingBox3D result = GetSelectedObjects(tempItems, onlySelectObjFromSelectionArea);
			foreach (IObjectItem obj in tempItems.Keys)
				items.Add(obj);
			return result;
		}

		/// <summary>
		/// 取得（除第一栏外的所有）Grid中Selected cell里对应的features和links。
		/// 没有link的feature cell 将会取得之前lookup link的结果（见LinkFirstCellController）
		/// </summary>
		/// <param name="items">Attribute extent</param>
		/// <param name="onlySelectObjFromSelectionArea">是否仅选择Selection Area的Objects</param>
		private BoundingBox3D GetSelectedObjects(Dictionary<IObjectItem, Dictionary<int, SegmentInfor>> items, bool onlySelectObjFromSelectionArea = false)
		{
			// With exactly one selected cell queryCount is 1, so at most one object is collected.
			// For example, one cell in a feature column that shows a feature yields only that
			// feature, because the count reaches 1 before the link step. Several selected cells
			// lift the limit.
			BoundingBox3D result = null;
			List<DataGridViewCell> cells = m_grid.SelectedCellsWithoutMergedOne;
			int queryCount = cells.Count == 1 ? 1 : int.MaxValue;
			foreach (DataGridViewCell cell in cells)
			{
				// Rows 0 and 1 are headers and carry no SegmentInfor.
				if (cell.RowIndex < 2)
					continue;

				SegmentInfor info = (SegmentInfor)m_grid.Rows[cell.RowIndex].Tag;
				if (items.Count >= queryCount)
					continue;

				// A feature column contributes the feature shown in the cell. Each object maps to
				// the rows it was seen in, and a row is recorded only once per object.
				if (cell.ColumnIndex > m_maxLinkCol)
				{
					FeatureCellController fController = GetController(cell, false) as FeatureCellController;
					if (fController != null && fController.Feature != null)
					{
						Dictionary<int, SegmentInfor> rowdict = null;
						if (!items.TryGetValue(fController.Feature, out rowdict))
						{
							rowdict = new Dictionary<int, SegmentInfor>();
							items.Add(fController.Feature, rowdict);
						}

						if (!rowdict.ContainsKey(cell.RowIndex))
							rowdict.Add(cell.RowIndex, info);
					}
				}

				// The row's link or link part is added as well, unless the limit is reached or
				// onlySelectObjFromSelectionArea limits feature-column cells to their feature. A
				// link column cell selects the whole RefLink only in the link sequence column or
				// when the row has no link part.
				if (items.Count < queryCount && !(onlySelectObjFromSelectionArea && cell.ColumnIndex > m_maxLinkCol))
				{
					// we are not in multiple selection mode or we could also 
					// select link and linkpart.

					// Only the Link Start column should selecte the complete link. Otherwise 
					// we should somehow indicate what part of the link should be selected.
					if (cell.ColumnIndex == m_linkSeqColIndex || info.RefLinkPart == null)
					{
						Dictionary<int, SegmentInfor> rowdict = null;
						if (!items.TryGetValue(info.RefLink, out rowdict))
						{
							rowdict = new Dictionary<int, SegmentInfor>();
							items.Add(info.RefLink, rowdict);
						}

						if (!rowdict.ContainsKey(cell.RowIndex))
							rowdict.Add(cell.RowIndex, info);
					}
					else
					{
						// Any other cell of a row that lies on a link part selects only that part.
						Dictionary<int, SegmentInfor> rowdict = null;
						if (!items.TryGetValue(info.RefLinkPart, out rowdict))
						{
							rowdict = new Dictionary<int, SegmentInfor>();
							items.Add(info.RefLinkPart, rowdict);
						}

						if (!rowdict.ContainsKey(cell.RowIndex))
							rowdict.Add(cell.RowIndex, info);
					}
				}
			}

			return result;
		}
		#endregion

		#region model update event handlers

		/// <summary>
		/// Mirrors the grid selection into highlighting. m_disbaleSelectedEventHandler suppresses
		/// the handler entirely, and m_objectSelectedByThisControl is true only while the highlight
		/// call runs.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			if (m_disbaleSelectedEventHandler)
				return;

			var items = new HashSet<IObjectItem>();
			GetSelectedObjects(items);
			try
			{
				if (items.Count > 0)
				{
					m_objectSelectedByThisControl = true;
					List<SelectedItemBase> itemlist = new List<SelectedItemBase>(items.Count);
					foreach (IObjectItem item in items)
						itemlist.Add(new SelectedItemBase(item));

					var currentObjBaseList = new List<IObjectBase>(SelectManager.Instance.CurrentSelection.AllObjectItems);
					HighLighter.HightLight(itemlist);
				}
			}
			finally
			{
				// Runs even when nothing was selected or highlighting throws, so the flag is
				// always reset and a UI update is always requested.
				m_objectSelectedByThisControl = false;
				NeedUpdateStatus?.Invoke(UpdateUIFlag.UpdateUI);
			}
		}

		/// <summary>
		/// Reloads the grid when objects updated elsewhere include at least one feature. Changes
		/// made while m_objModifiedByThisControl is set, such as the add-feature handlers below,
		/// are ignored.
		/// </summary>
		private void DataManager_ObjectsUpdated(object sender, ObjectModelEventArgs e)
		{
			if (!m_objModifiedByThisControl
				&& e.ObjectCollection.Any(obj => obj is QuadriFeatureItem))
				Reload(false);
		}

		/// <summary>
		/// Same rule as for updates, applied to added objects.
		/// </summary>
		private void DataManager_ObjectsAdded(object sender, ObjectModelEventArgs e)
		{
			if (!m_objModifiedByThisControl
				&& e.ObjectCollection.Any(obj => obj is QuadriFeatureItem))
				Reload(false);
		}

		/// <summary>
		/// Same rule as for updates, applied to removed objects.
		/// </summary>
		private void DataManager_ObjectsRemoved(object sender, ObjectModelEventArgs e)
		{
			if (!m_objModifiedByThisControl
				&& e.ObjectCollection.Any(obj => obj is QuadriFeatureItem))
				Reload(false);
		}
		#endregion

		#region context menu

		/// <summary>
		/// Link columns whose values may be spread over rows by dragging: the five fixed link
		/// attribute columns plus any column listed in m_refLinkPartAttrIndexies, which may be
		/// null.
		/// </summary>
		private bool IsModifiableLinkAttrCol(int column)
		{
			if ((column == m_linkLaneColIndex
				|| column == m_linkMeasureMethodColIndex
				|| column == m_linkMeasureDateColIndex
				|| column == m_linkStartDateColIndex)
				|| column == m_linkLColIndex)
				return true;

			if (m_refLinkPartAttrIndexies != null)
				foreach (int attrIndex in m_refLinkPartAttrIndexies)
					if (attrIndex == column)
						return true;

			return false;
		}

		/// <summary>
		/// Shows the drag menu for a link column only when links are included, the column is
		/// modifiable, the model allows link editing and the drag start cell has a value. All three
		/// add-feature items are disabled here, and the menu's other items are left as they are.
		/// </summary>
		private void ShowDragMenuOnLinkColumn(int column, int row)
		{
			if (!m_settings.IncludeLink || !IsModifiableLinkAttrCol(column))
				return;

			QuadriModel model = NetElements?.Model;
			if (!TransactionManager.Ins.CanEditLink(Editor, model))
				return;

			DataGridViewCell linkStartCell = m_grid[column, row];
			if (linkStartCell.Value == null) // Empty value, do nothing
				return;

			m_mniAddOneFeaturePerLink.Enabled = false;
			m_mniAddOneFeaturePerLinkSequence.Enabled = false;
			m_mniMakeOnlyOneFeatureForAllRows.Enabled = false;
			m_mnuCellDrag.Show(m_grid, m_grid.PointToClient(Cursor.Position));
		}

		/// <summary>
		/// Acts after a left-button drag in data rows that selected more than one cell in a single
		/// column over at least two rows. Link columns are handed to ShowDragMenuOnLinkColumn.
		/// Feature columns need a feature in the drag start cell that the model lets the editor
		/// change.
		/// </summary>
		void OnCellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			int startRow;
			int endRow;
			int startCol;
			int endCol;
			int cellCount;
			if (e.Button != MouseButtons.Left
				|| e.RowIndex < 2 || e.ColumnIndex < 0
				|| !m_grid.IsMouseDragged
				|| !m_grid.GetSelectionRange(out startRow, out endRow, out startCol, out endCol, out cellCount)
				|| cellCount <= 1)
				return;

			if (startCol != endCol || startRow < 2)
				return;

			if (endRow == startRow)
				return;

			if (startCol <= m_maxLinkCol)
			{
				ShowDragMenuOnLinkColumn(startCol, startRow);
				return;
			}

			DataGridViewCell startCell = m_grid[startCol, startRow];
			FeatureCellController startCellController = GetController(startCell, false) as FeatureCellController;
			if (startCellController == null || startCellController.Feature == null)
				return;

			if (!TransactionManager.Ins.CanEditFeature(Editor, startCellController.Feature.Model))
				return;

			QuadriLocationalAttributeType locationAttrType;
			QuadriLocationalAttributeType secondLocationAttrType;
			// When CanCreateFeature fails, the menu appears only if the start cell has a value and
			// links are not editable, and then with all add items disabled.
			if (!CanCreateFeature(startCellController.Feature.FeatureType, out locationAttrType, out secondLocationAttrType))
			{
				if (startCell.Value == null
					|| TransactionManager.Ins.CanEditLink(Editor, startCellController.Feature.Model))
					return;

				m_mniAddOneFeaturePerLink.Enabled = false;
				m_mniAddOneFeaturePerLinkSequence.Enabled = false;
				m_mniMakeOnlyOneFeatureForAllRows.Enabled = false;
			}
			else
			{
				// Creating a feature per link sequence needs a linear extent, taken from the
				// second location type when there is one and otherwise from the main one.
				m_mniAddOneFeaturePerLinkSequence.Enabled = true;
				if (secondLocationAttrType == null)
					secondLocationAttrType = locationAttrType;
				if (secondLocationAttrType.ExtentType != QuadriExtentType.Linear)
					m_mniAddOneFeaturePerLinkSequence.Enabled = false;

				if (m_mniAddOneFeaturePerLinkSequence.Enabled)
				{
					// C8-6219 - allow adding of multiple features per linked sequence only if there is at least one empty gap
					bool oneGapFound = false;
					// The scan starts below the start cell, which is known to hold a feature.
					// MergedCell entries continue a span from above and are skipped.
					for (int row = startRow + 1; row <= endRow; ++row)
					{
						DataGridViewCell cell = m_grid[startCol, row];
						if (cell is MergedCell)
							continue;

						FeatureCellController curCellController = GetController(cell, false) as FeatureCellController;
						if (curCellController == null || curCellController.Feature == null)
						{
							oneGapFound = true;
							break;
						}
					}

					m_mniAddOneFeaturePerLinkSequence.Enabled = oneGapFound;
				}

				// Per-link creation also needs link columns, while making one feature for all rows
				// follows the per-sequence state.
				m_mniAddOneFeaturePerLink.Enabled = m_mniAddOneFeaturePerLinkSequence.Enabled && m_settings.IncludeLink;
				m_mniMakeOnlyOneFeatureForAllRows.Enabled = m_mniAddOneFeaturePerLinkSequence.Enabled;
			}

			if (startCell.Value != null || m_mniAddOneFeaturePerLinkSequence.Enabled)
				m_mnuCellDrag.Show(m_grid, m_grid.PointToClient(Cursor.Position));

		}

		/// <summary>
		/// For each reference link among the selected rows whose cell in the feature group shows no
		/// feature, creates a copy of the feature in the drag start cell and locates it on that
		/// link. It depends on OnCellMouseUp having enabled this item, which happens only after
		/// CanCreateFeature succeeded for the feature type.
		/// </summary>
		private void OnAddFeaturePerLinkSeq(object sender, EventArgs e)
		{
			// Find range covering this feature
			int startRow, endRow, startCol, endCol;
			m_grid.GetSelectionRange(out startRow, out endRow, out startCol, out endCol);
			// If row 0 at the selected column is part of a merged group header, startCol moves to
			// the group's first column, so the base feature and the column range cover the whole
			// group.
			DataGridViewCell featureGroupNameCell = m_grid[startCol, 0];
			{
				MergedCell mergedCell = featureGroupNameCell as MergedCell;
				if (mergedCell != null) // if we are at a merged cell
					startCol = mergedCell.OwnerCell.ColumnIndex;
			}

			DataGridViewCell featureCell = m_grid[startCol, startRow];
			FeatureCellController fController = GetController(featureCell, false) as FeatureCellController;
			if (fController == null || fController.Feature == null)
				return;
			QuadriFeatureItem baseFeature = fController.Feature;
			QuadriFeatureTypeItem baseFeatureType = baseFeature.FeatureType;
			if (baseFeatureType.IsReadOnly)
			{
				Cyvovo.Core.UI.VnMessageBox.Show(string.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.FeatureTypeIsReadOnly, baseFeatureType.Name));
				return;
			}

			Dictionary<QuadriRefLink, List<KeyValuePair<int, SegmentInfor>>> linkToRows = new Dictionary<QuadriRefLink, List<KeyValuePair<int, SegmentInfor>>>();
			// Empty rows are grouped by their RefLink, and each list is in ascending row order
			// because rows are visited top to bottom. Rows that already show a feature are left
			// out.
			for (int rowIndex = startRow; rowIndex <= endRow; ++rowIndex)
			{
				DataGridViewRow row = m_grid.Rows[rowIndex];
				DataGridViewCell rowCell = row.Cells[startCol];
				FeatureCellController rowController = GetController(rowCell, false) as FeatureCellController;
				if (rowController == null || rowController.Feature == null)
				{
					SegmentInfor info = row.Tag as SegmentInfor;
					QuadriRefLink refLinkPart = info.RefLink;
					List<KeyValuePair<int, SegmentInfor>> fRows;
					if (!linkToRows.TryGetValue(refLinkPart, out fRows))
					{
						fRows = new List<KeyValuePair<int, SegmentInfor>>();
						linkToRows.Add(refLinkPart, fRows);
					}
					fRows.Add(new KeyValuePair<int, SegmentInfor>(rowIndex, info));
				}
			}

			DataGridViewCell firstRowCell = m_grid.Rows[0].Cells[startCol];
			{
				MergedCell mergedCell = firstRowCell as MergedCell;
				if (mergedCell != null) // if we are at a merged cell
					firstRowCell = mergedCell.OwnerCell;
			}
			// The group's column range comes from the header's ColSpan; for example, startCol 5
			// with ColSpan 3 gives endCol 7.
			IMergableCell baseFeatureCellWithSpan = firstRowCell as IMergableCell;
			if (baseFeatureCellWithSpan != null)
				endCol = startCol + (int)baseFeatureCellWithSpan.ColSpan - 1;
			else
				endCol = startCol;

			DataGridViewRow hRow = m_grid.Rows[1]; // error(deprecate of third level header, for consistency)
			QuadriModel model = baseFeature.Model;
			var fs = baseFeature.Project.GetEmptyFeatureSet();

			// Determine if the base feature is linear or list based
			QuadriLocationalAttributeType mainLocationAttrType;
			QuadriLocationalAttributeType secondLocationAttrType;
			// Sets the main location type and, for list-based types, a second one. A non-null
			// second type means the main attribute holds a list of line extents.
			CanCreateFeature(baseFeature.FeatureType, out mainLocationAttrType, out secondLocationAttrType);

			try
			{
				// The flag is raised before the edits and cleared in finally only after EndUpdate
				// and UndoEndRecordChanges, so object events raised up to then do not trigger
				// Reload. All new features form one undo step.
				m_objModifiedByThisControl = true;
				model.UndoBeginRecordChanges("SegmentEditor");
				model.BeginUpdate();
				foreach (KeyValuePair<QuadriRefLink, List<KeyValuePair<int, SegmentInfor>>> kv in linkToRows)
				{
					QuadriRefLink refLink = kv.Key;
					// Each link gets its own copy of the base feature, placed under the mother
					// feature, with the copied locations removed before new ones are built.
					QuadriFeatureItem newFeature = fs.CreateFeatureCopy(baseFeature);
					AppendChildToMotherFeature(newFeature);
					newFeature.RemoveAllLocationalAttributes(); // 移除粘贴的FeatureLocation信息
					QuadriLocationalAttributeSet las = newFeature.LocationalAttributes;
					QuadriLocationalAttributeList currentList = null;
					QuadriBaseLocationalAttribute newAttr = las.CreateNewLocationalAttribute(mainLocationAttrType.Id);

					// For list based attributes, set up the list
					if (secondLocationAttrType != null)
					{
						QuadriListExtentAttribute listAttr = (QuadriListExtentAttribute)newAttr;
						currentList = listAttr.List;
					}

					// Start begins at 1.0 and end at 0.0 so that System.Math.Min/System.Math.Max take the first
					// row's RelFrom/RelTo, as long as these lie in 0..1.
					double start = 1.0;
					double end = 0.0;
					int startRowIndex = -1;
					int currentRowIndex = -1;
					int lastIndex = kv.Value.Count - 1;
					for (int i = 0; i <= lastIndex; i++)
					{
						KeyValuePair<int, SegmentInfor> rowInfo = kv.Value[i];
						// A run of rows is closed when this row does not directly follow the
						// previous one, or when it is the last entry; currentRowIndex is -1 only
						// before the first row. For example, with rows 3, 4 and 5 nothing closes
						// until row 5, which is added and ends run 3..5, with Start the lowest
						// RelFrom and End the highest RelTo.
						if (!(currentRowIndex <= 0 || currentRowIndex == rowInfo.Key - 1) || i == lastIndex)
						{
							// Unless this is the last entry, the run ends at the row above the
							// current one.
							int endRowIndex = rowInfo.Key - 1;
							if (i == lastIndex)
							{ 	//  last rowInfo
								start = System.Math.Min(rowInfo.Value.RelFrom, start);
								end = System.Math.Max(rowInfo.Value.RelTo, end);
								if (startRowIndex < 0)
									startRowIndex = rowInfo.Key;
								++endRowIndex;
							}

							// List-based features get one line extent per run inside the list,
							// while linear ones reuse the main attribute.
							if (currentList != null)
								newAttr = currentList.CreateNewLocationalAttribute();

							QuadriLineExtentAttribute lineAttr = (QuadriLineExtentAttribute)newAttr;
							lineAttr.RefLink = refLink;
							lineAttr.Direction = QuadriDirection.Normal;
							lineAttr.Start = start;
							lineAttr.End = end;

							// Add attributes to the feature
							DataGridViewRow featureRow = m_grid.Rows[startRowIndex];
							// For every column of the group, the cell at the run's first row gets
							// a controller bound to the new feature, holding the value
							// GetFeatureAttrValue gives for that column's header. The column is
							// then merged vertically over the run.
							for (int i2 = startCol; i2 <= endCol; i2++)
							{
								DataGridViewCell newFeatureCell = featureRow.Cells[i2];
								FeatureHeaderCellController fcController = HeaderCellController.GetHeaderController(newFeatureCell) as FeatureHeaderCellController;
								object valueToCopy = fcController.GetFeatureAttrValue(null, baseFeatureType, 0, ref newFeature);
								CellController newController = CreateController(null, newFeature, fcController, valueToCopy);
								newFeatureCell.Tag = newController;

								MergeCell(i2, startRowIndex, i2, endRowIndex, m_mergedColor);
							}

							FinalSetupCell(startRowIndex, endRowIndex, startCol, endCol);

							if (currentList == null)
								break;  // For linear attribute, we have done

							// For list-based features the current row opens the next run.
							startRowIndex = rowInfo.Key;
						}

						// Adds this row's relative span to the current run and remembers the row
						// for the adjacency test.
						start = System.Math.Min(rowInfo.Value.RelFrom, start);
						end = System.Math.Max(rowInfo.Value.RelTo, end);
						currentRowIndex = rowInfo.Key;
						if (startRowIndex < 0)
							startRowIndex = currentRowIndex;
					}
				}
			}
			finally
			{
				// EndUpdate closes BeginUpdate before the undo recording ends, the reverse of the
				// opening order.
				model.EndUpdate();
				model.UndoEndRecordChanges();
				m_objModifiedByThisControl = false;
			}
		}

		/// <summary>
		/// Follows the same steps as OnAddFeaturePerLinkSeq but groups empty rows by their
		/// RefLinkPart, creating one copy per link part, located on that part's RefLink.
		/// </summary>
		private void OnAddFeaturePerLink(object sender, EventArgs e)
		{
			// Find range covering this feature
			int startRow, endRow, startCol, endCol;
			m_grid.GetSelectionRange(out startRow, out endRow, out startCol, out endCol);
			DataGridViewCell featureGroupNameCell = m_grid[startCol, 0];
			{
				MergedCell mergedCell = featureGroupNameCell as MergedCell;
				if (mergedCell != null) // if we are at a merged cell
					startCol = mergedCell.OwnerCell.ColumnIndex;
			}

			DataGridViewCell featureCell = m_grid[startCol, startRow];
			FeatureCellController fController = GetController(featureCell, false) as FeatureCellController;
			if (fController == null || fController.Feature == null)
				return;
			QuadriFeatureItem baseFeature = fController.Feature;
			QuadriFeatureTypeItem baseFeatureType = baseFeature.FeatureType;
			if (baseFeatureType.IsReadOnly)
			{
				Cyvovo.Core.UI.VnMessageBox.Show(string.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.FeatureTypeIsReadOnly, baseFeatureType.Name));
				return;
			}

			Dictionary<QuadriRefLinkPart, List<KeyValuePair<int, SegmentInfor>>> refLinkPartToRows = new Dictionary<QuadriRefLinkPart, List<KeyValuePair<int, SegmentInfor>>>();
			for (int rowIndex = startRow; rowIndex <= endRow; ++rowIndex)
			{
				DataGridViewRow row = m_grid.Rows[rowIndex];
				DataGridViewCell rowCell = row.Cells[startCol];
				FeatureCellController rowController = GetController(rowCell, false) as FeatureCellController;
				if (rowController == null || rowController.Feature == null)
				{
					SegmentInfor info = row.Tag as SegmentInfor;
					// Rows that lie on no link part cannot receive a feature here.
					if (info.RefLinkPart == null)
						continue;

					QuadriRefLinkPart refLinkPart = info.RefLinkPart;
					List<KeyValuePair<int, SegmentInfor>> fRows;
					if (!refLinkPartToRows.TryGetValue(refLinkPart, out fRows))
					{
						fRows = new List<KeyValuePair<int, SegmentInfor>>();
						refLinkPartToRows.Add(refLinkPart, fRows);
					}
					fRows.Add(new KeyValuePair<int, SegmentInfor>(rowIndex, info));
				}
			}

			DataGridViewCell firstRowCell = m_grid.Rows[0].Cells[startCol];
			{
				MergedCell mergedCell = firstRowCell as MergedCell;
				if (mergedCell != null) // if we are at a merged cell
					firstRowCell = mergedCell.OwnerCell;
			}
			IMergableCell baseFeatureCellWithSpan = firstRowCell as IMergableCell;
			if (baseFeatureCellWithSpan != null)
				endCol = startCol + (int)baseFeatureCellWithSpan.ColSpan - 1;
			else
				endCol = startCol;

			DataGridViewRow hRow = m_grid.Rows[1];  // error(deprecate of third level header, for consistency)
			QuadriModel model = baseFeature.Model;
			var fs = baseFeature.Project.GetEmptyFeatureSet();

			// Determine if the base feature is linear or list based
			QuadriLocationalAttributeType mainLocationAttrType;
			QuadriLocationalAttributeType secondLocationAttrType;
			CanCreateFeature(baseFeature.FeatureType, out mainLocationAttrType, out secondLocationAttrType);

			try
			{
				// As in the per-sequence handler, the flag and the update and undo bracket make
				// the additions one undo step that does not reload the grid.
				m_objModifiedByThisControl = true;
				model.UndoBeginRecordChanges("SegmentEditor");
				model.BeginUpdate();
				foreach (KeyValuePair<QuadriRefLinkPart, List<KeyValuePair<int, SegmentInfor>>> kv in refLinkPartToRows)
				{
					QuadriRefLinkPart linkPart = kv.Key;
					QuadriFeatureItem newFeature = fs.CreateFeatureCopy(baseFeature);
					AppendChildToMotherFeature(newFeature);
					newFeature.RemoveAllLocationalAttributes(); // 移除粘贴的FeatureLocation信息
					QuadriAttributeSet attributes = newFeature.Attributes;
					QuadriLocationalAttributeSet las = newFeature.LocationalAttributes;
					QuadriLocationalAttributeList currentList = null;
					QuadriBaseLocationalAttribute newAttr = las.CreateNewLocationalAttribute(mainLocationAttrType.Id);

					// For list based attributes, set up the list
					if (secondLocationAttrType != null)
					{
						QuadriListExtentAttribute listAttr = (QuadriListExtentAttribute)newAttr;
						currentList = listAttr.List;
					}

					double start = 1.0;
					double end = 0.0;
					int startRowIndex = -1;
					int currentRowIndex = -1;
					int lastIndex = kv.Value.Count - 1;
					for (int i = 0; i <= lastIndex; i++)
					{
						KeyValuePair<int, SegmentInfor> rowInfo = kv.Value[i];
						// Runs are formed as in OnAddFeaturePerLinkSeq: a break in row adjacency
						// or the last entry closes one.
						if (!(currentRowIndex <= 0 || currentRowIndex == rowInfo.Key - 1) || i == lastIndex)
						{
							int endRowIndex = rowInfo.Key - 1;
							if (i == lastIndex)
							{ 	//  last rowInfo
								start = System.Math.Min(rowInfo.Value.RelFrom, start);
								end = System.Math.Max(rowInfo.Value.RelTo, end);
								if (startRowIndex < 0)
									startRowIndex = rowInfo.Key;
								++endRowIndex;
							}

							if (currentList != null)
								newAttr = currentList.CreateNewLocationalAttribute();

							QuadriLineExtentAttribute lineAttr = (QuadriLineExtentAttribute)newAttr;
							// The extent uses the link part's reference link, with Start and End
							// taken from the rows' relative spans.
							lineAttr.RefLink = linkPart.RefLink;
							lineAttr.Direction = QuadriDirection.Normal;
							lineAttr.Start = start;
							lineAttr.End = end;

							// Add attributes to the feature
							DataGridViewRow featureRow = m_grid.Rows[startRowIndex];
							for (int i2 = startCol; i2 <= endCol; i2++)
							{
								DataGridViewCell newFeatureCell = featureRow.Cells[i2];
								FeatureHeaderCellController fcController = HeaderCellController.GetHeaderController(newFeatureCell) as FeatureHeaderCellController;
								object valueToCopy = fcController.GetFeatureAttrValue(null, baseFeatureType, 0, ref newFeature);
								CellController newController = CreateController(null, newFeature, fcController, valueToCopy);
								newFeatureCell.Tag = newController;

								MergeCell(i2, startRowIndex, i2, endRowIndex, m_mergedColor);
							}

							FinalSetupCell(startRowIndex, endRowIndex, startCol, endCol);

							if (currentList == null)
								break;  // For linear attribute, we have done

							startRowIndex = rowInfo.Key;
						}

						start = System.Math.Min(rowInfo.Value.RelFrom, start);
						end = System.Math.Max(rowInfo.Value.RelTo, end);
						currentRowIndex = rowInfo.Key;
						if (startRowIndex < 0)
							startRowIndex = currentRowIndex;
					}
				}
			}
			finally
			{
				model.EndUpdate();
				model.UndoEndRecordChanges();
				m_objModifiedByThisControl = false;
			}
		}
		#endregion

	}
}
