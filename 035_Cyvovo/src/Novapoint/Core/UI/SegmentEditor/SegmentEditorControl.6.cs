/*
 * Runs the context-menu commands and cell clicks of the segment editor grid. In this grid, row 0
 * holds header cells that span each feature's columns, row 1 holds attribute-type headers, and
 * data rows from 2 on carry a SegmentInfor in their Tag. Most commands read the selected rectangle
 * with GetSelectionRange, resolve MergedCell to its owner cell and look up each cell's
 * FeatureCellController. They then change the model between BeginUpdate and EndUpdate while
 * m_objModifiedByThisControl is raised, and lower it again in finally. Several finish with
 * Reload(false) to rebuild the grid from the model. OnGridContextMenuOpening decides which
 * commands are enabled and builds the copy set that OnCopyLocationalAttribute later puts on the
 * clipboard.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Clipboard;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	public partial class SegmentEditorControl : UserControl
	{
		/// <summary>
		/// 在指定的选择内，使指定列位置所有行的特征合并，最终只有合并的那1个特征
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMakeOnlyOneFeatureForAllRows(object sender, EventArgs e)
		{
			// Extends the feature in the top-left selected cell over the selected rows below that
			// have no feature. Each contiguous run of such rows on one link gets a new line extent
			// in that feature, and the run's cells are merged.
			int top, bottom, left, right;
			m_grid.GetSelectionRange(out top, out bottom, out left, out right);
			// The grid indexer takes column then row, so this reads the row-0 header above the
			// selection. If that header is merged, left moves back to the first column of the
			// feature's span.
			var baseCell = m_grid[left, 0];
			if (baseCell is MergedCell) left = ((MergedCell)baseCell).OwnerCell.ColumnIndex;
			var refCell = m_grid[left, top];
			
			// The reference cell must already show a feature; otherwise there is nothing to
			// extend, and the method returns.
			var ctl = GetController(refCell, false) as FeatureCellController;
			if (ctl?.Feature == null) return;
			int refRow = top;
			var refSegment = refCell.OwningRow.Tag as SegmentInfor;
			// Groups the featureless rows by their RefLink and keeps each row index, so every link
			// gets its own extents. Rows that already carry a feature are skipped.
			Dictionary<QuadriRefLink, List<KeyValuePair<int, SegmentInfor>>> dlist01 = new Dictionary<QuadriRefLink, List<KeyValuePair<int, SegmentInfor>>>();
			for (int i = top; i <= bottom; i++)
			{
				DataGridViewRow row = m_grid.Rows[i];
				DataGridViewCell cell = row.Cells[left];
				if (cell is MergedCell) cell = ((MergedCell)cell).OwnerCell as DataGridViewCell;
				var ctl01 = GetController(cell, false) as FeatureCellController;
				if (ctl01 != null && ctl01.Feature != null) continue;
				var segmentInfor = row.Tag as SegmentInfor;
				var link = segmentInfor.RefLink;
				List<KeyValuePair<int, SegmentInfor>> segmentList;
				if (!dlist01.TryGetValue(link, out segmentList))
				{
					segmentList = new List<KeyValuePair<int, SegmentInfor>>();
					dlist01.Add(link, segmentList);
				}
				segmentList.Add(new KeyValuePair<int, SegmentInfor>(i, segmentInfor));
			}

			// The row-0 header's ColSpan fixes right to the last column of this feature. Columns
			// 4, 5 and 6 give left = 4, ColSpan = 3 and right = 6, whatever width was selected.
			DataGridViewCell attrRow = m_grid.Rows[0].Cells[left];
			if (attrRow is MergedCell) attrRow = ((MergedCell)attrRow).OwnerCell as DataGridViewCell;
			var mrc = attrRow as IMergableCell;
			if (mrc != null) right = left + (int)mrc.ColSpan - 1; else right = left;
			var attrValueRow = m_grid.Rows[1];
			QuadriFeatureItem feature = ctl.Feature;
			QuadriModel model = feature.Model;
			QuadriLocationalAttributeType lcType, lineLcType;
			// lineLcType must be found for line extents to be created. When it is null the method
			// returns before any undo record or update begins.
			CanCreateFeature(feature.FeatureType, out lcType, out lineLcType);
			if (lineLcType == null) return;
			try
			{
				// Undo recording and BeginUpdate are opened here and closed in finally in reverse
				// order, so an exception still ends both.
				m_objModifiedByThisControl = true;
				model.UndoBeginRecordChanges("SegmentEditor");
                model.BeginUpdate();
				QuadriLocationalAttributeSet lcSet = feature.LocationalAttributes;
				QuadriFeatureTypeItem type = feature.FeatureType;
				// New extents go into the inner list of the feature's list-extent locational
				// attribute of type lcType.
				QuadriBaseLocationalAttribute lc = lcSet.GetLocationalAttribute(lcType.Id);
				QuadriListExtentAttribute lstLC = lc as QuadriListExtentAttribute;
				QuadriLocationalAttributeList innerList = lstLC.List;
				foreach (var item in dlist01)
				{
					var link = item.Key;
					
					// Start at 1 and end at 0 so the first System.Math.Min/System.Math.Max takes the row's own
					// relative range. For rows covering 0.2–0.5 and 0.5–0.8 the extent becomes
					// 0.2–0.8.
					double start = 1;
					double end = 0;
					// If this link is on the same net element as the reference row, the first run
					// starts at the reference row so its cells join the feature's cell. Otherwise
					// -1 means the run starts at the first grouped row.
					int rowCount = refSegment.RefLink.NetElementId == link.NetElementId ? refRow : -1;
					int beginRow = rowCount;
					for (int x = item.Value.Count - 1, j = 0; j <= x; j++)
					{
						var r = item.Value[j];
						// A run is closed when the next row is not directly below the previous
						// one, or when the last row of the group is reached. For the last row, its
						// own range is added and endRow is moved onto it.
						if ((rowCount > 0 && rowCount != (r.Key - 1)) || j == x)
						{
							int endRow = r.Key - 1;
							if (j == x)
							{
								start = System.Math.Min(r.Value.RelFrom, start);
								end = System.Math.Max(r.Value.RelTo, end);
								// Example: reference row 5 with empty rows 6 and 7 on the same net
								// element. No gap is found, so this branch runs only at row 7, and
								// rows 5 to 7 are merged.
								if (beginRow < 0) beginRow = r.Key;
								endRow++;
							}
							// Each closed run becomes one new line extent on the link, with
							// direction Same and the relative start and end gathered so far.
							lc = innerList.CreateNewLocationalAttribute();
							var lstLL = lc as QuadriLineExtentAttribute;
							lstLL.RefLink = link;
							lstLL.Direction = QuadriDirection.Same;
							lstLL.Start = start;
							lstLL.End = end;
							// Every column of the feature in the run's first row gets a controller
							// bound to the feature. The cells down to endRow are then merged with
							// m_mergedColor.
							var row = m_grid.Rows[beginRow];
							for (int k = left; k <= right; k++)
							{
								DataGridViewCell cell = row.Cells[k];
								FeatureHeaderCellController hctl = HeaderCellController.GetHeaderController(cell) as FeatureHeaderCellController;
								object v = hctl.GetFeatureAttrValue(null, type, 0, ref feature);
								CellController propCtl = CreateController(null, feature, hctl, v);
								cell.Tag = propCtl;
								MergeCell(k, beginRow, k, endRow, m_mergedColor);
							}
							FinalSetupCell(beginRow, endRow, left, right);

							// The next run starts at the row that broke the sequence.
							beginRow = r.Key;
						}
						start = System.Math.Min(r.Value.RelFrom, start);
						end = System.Math.Max(r.Value.RelTo, end);
						rowCount = r.Key;
						if (beginRow < 0) beginRow = rowCount;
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

		/// <summary>
		/// 合并选中的特征
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMergeSelectedFeature(object sender, EventArgs e)
		{
			// Delegates to MergeSelectedFeaturesFromSelection, which the menu command shares.
			MergeSelectedFeaturesFromSelection();
		}

		/// <summary>
		/// 合并选中的特征
		/// </summary>
		private void MergeSelectedFeaturesFromSelection()
		{
			// Walks the selection one feature span at a time. Each feature found below the top row
			// is folded into the top row's feature when their attribute values match, and is then
			// deleted.
			int top, bottom, left, right;
			// Returns silently when the grid reports no selection.
			if (!m_grid.GetSelectionRange(out top, out bottom, out left, out right)) return;
			// The model is taken from the first valid top-row feature, and BeginUpdate is only
			// called then. The finally block ends the update only if it was started.
			QuadriModel model = null;
			try
			{
				m_objModifiedByThisControl = true;
				DataGridViewRow attrRow = m_grid.Rows[1];
				DataGridViewRow valueRow;
				DataGridViewCell cell;
				FeatureCellController controller;
				DataGridViewCell attrCell;
				int newColumnIndex;
				// 从左往右合并特征
				for (int i = left; i <= right; i = newColumnIndex)
				{
					valueRow = m_grid.Rows[top];
					cell = valueRow.Cells[i];
					controller = GetController(cell, false) as FeatureCellController;
					attrCell = GetFeatureTypeCell(cell);
					var firstColumnIndex = i;
					newColumnIndex = i + 1;
					IMergableCell mergeable = attrCell as IMergableCell;
					// newColumnIndex jumps to the column after this feature's header span, so the
					// outer loop visits each feature once.
					if (mergeable != null) newColumnIndex = (int)mergeable.ColSpan + attrCell.ColumnIndex;
					// The attribute types of every column in the span decide whether two features
					// count as equal.
					List<QuadriAttributeType> types = new List<QuadriAttributeType>(newColumnIndex - firstColumnIndex);
					for (int j = firstColumnIndex; j < newColumnIndex; j++)
					{
						var at = attrRow.Cells[j];
						QuadriAttributeType type = FeatureAttributeHeaderCellController.GetAttrType(at);
						types.Add(type);
					}
					// 取有效合并特征
					if (controller != null && controller.Feature != null)
					{
						if (model == null)
						{
							model = controller.Feature.Model;
							model.BeginUpdate();	// 在这里开启事务
						}
						QuadriLocationalAttributeSet cls = controller.Feature.LocationalAttributes;
						// Only the span's first column is checked in the rows below the top row.
						// Empty cells, disposed or dead features, and the top feature itself are
						// skipped.
						for (int j = top + 1; j <= bottom; j++)
						{
							FeatureCellController ctl = GetController(m_grid[i, j], false) as FeatureCellController;
							if (ctl == null || ctl.Feature == null || ctl.Feature.IsDisposed() || !ctl.Feature.IsAlive
								|| ctl.Feature.FeatureId == controller.Feature.FeatureId) continue;
							// 有效合并特征才继续
							if (UtilFunc.IsEqual(controller.Feature, ctl.Feature, types))
							{
								// Before the matching feature is deleted, its locational
								// attributes are appended to the top feature.
								UtilFunc.AppendLocationalAttributes(cls, ctl.Feature.LocationalAttributes);
								ctl.Feature.Delete();	//删除增量特征
							}
						}
					}
				}
			}
			finally
			{
				if (model != null) model.EndUpdate();
				m_objModifiedByThisControl = false;
				// The grid is rebuilt from the model even when nothing was merged or an exception
				// occurred.
				Reload(false);
			}
		}

		/// <summary>
		/// Switches to the mother view for the single feature under the selection. Returns false
		/// when a mother view is already shown, when nothing is selected, when the selection covers
		/// zero or several features, or when the feature cannot be a mother feature.
		/// </summary>
		public bool ChangeToMotherView()
		{
			if (m_motherFeature != null) return false;
			int top, bottom, left, right;
			if (!m_grid.GetSelectionRange(out top, out bottom, out left, out right)) return false;
			// 如果选择项有多个特征类型，就退出
			Dictionary<QuadriFeatureItem, object> type2Features = new Dictionary<QuadriFeatureItem, object>();
			for (int i = top; i <= bottom; i++)
			{
				DataGridViewRow r = m_grid.Rows[i];
				for (int j = left; j <= right; j++)
				{
					FeatureCellController controller = GetController(r.Cells[j], false) as FeatureCellController;
					if (controller != null && controller.Feature != null && !type2Features.ContainsKey(controller.Feature))
						type2Features.Add(controller.Feature, null);
				}
			}
			if (type2Features.Count != 1) return false;
			foreach (var item in type2Features)
			{
				QuadriFeatureItem feature = item.Key;
				if (CanBeMotherFeature(feature))
				{
					// The current objects are kept in m_saveObjs before LoadFromMotherFeature
					// replaces the view.
					m_saveObjs = m_objects;
					LoadFromMotherFeature(feature, null);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 统计选中行，所有位置参照的长度
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLinkLengthSummary(object sender, EventArgs e)
		{
			// Collects each distinct link part in the selected rows in first-seen order and opens
			// the link-length dialog on them. On OK it refreshes the length, measure-method and
			// measurement-date cells of those rows.
			int top, bottom, left, right;
			if (!m_grid.GetSelectionRange(out top, out bottom, out left, out right)) return;
			List<QuadriRefLinkPart> list = new List<QuadriRefLinkPart>(bottom - top + 1);
			// The set only removes duplicates, since several rows can share one link part; the
			// list keeps the order.
			HashSet<QuadriRefLinkPart> set = new HashSet<QuadriRefLinkPart>();
			for (int i = top; i <= bottom; i++)
			{
				DataGridViewRow r = m_grid.Rows[i];
				SegmentInfor segment = r.Tag as SegmentInfor;
				if (segment.RefLinkPart != null && !set.Contains(segment.RefLinkPart))
				{
					list.Add(segment.RefLinkPart);
					set.Add(segment.RefLinkPart);
				}
			}
			if (list.Count < 1) return;
			// The model of the first link part is held in an update for as long as the dialog is
			// open.
			QuadriModel model = list[0].Model;
			model.BeginUpdate();
			m_objModifiedByThisControl = true;
			try
			{
				LinkLengthForm frm = new LinkLengthForm(list);
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					m_grid.SuspendLayout();
					for (int i = top; i <= bottom; i++)
					{
						// Header rows 0 and 1 carry no segment and are skipped.
						if (i < 2) continue;
						DataGridViewRow r = m_grid.Rows[i];
						SegmentInfor seg = r.Tag as SegmentInfor;
						if (seg.RefLinkPart == null) continue;
						DataGridViewCell cell = r.Cells[m_linkLColIndex];
						// Merged cells show the owner cell's value and are not written to.
						if (!(cell is MergedCell))
							cell.Value = seg.GetLength(m_settings.IncludeLink);
						cell = r.Cells[m_linkMeasureMethodColIndex];
						if (!(cell is MergedCell))
						{
							CellController ctl = GetController(cell, false);
							if (ctl != null) ctl.InitCell(cell);
						}
						cell = r.Cells[m_linkMeasureDateColIndex];
						if (!(cell is MergedCell))
							cell.Value = seg.RefLinkPart.DateOfMeasurement;
					}
					m_grid.ResumeLayout();
				}
			}
			finally
			{
				model.EndUpdate();
				m_objModifiedByThisControl = false;
			}
		}

		/// <summary>
		/// 右键菜单打开前
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGridContextMenuOpening(object sender, CancelEventArgs e)
		{

			// Without a selection, the four selection-based items are disabled and the rest keep
			// their last state.
			int top, bottom, left, right;
			if (!m_grid.GetSelectionRange(out top, out bottom, out left, out right))
			{
				mergeSelectedFeaturesToolStripMenuItem.Enabled = false;
				linksLengthSummaryToolStripMenuItem.Enabled = false;
				m_mniResetLinksLengthByItsGeometrysLeng.Enabled = false;
				m_mniGoToLocation.Enabled = false;
				return;
			}
			bool editable = TransactionManager.Ins.CanEditFeature(Editor, Binder.Current?.ActiveModel);
			m_mniGoToLocation.Enabled = CanGoToLocation();
			// Merging needs at least two rows and a start column past the link columns, that is,
			// inside the feature area.
			mergeSelectedFeaturesToolStripMenuItem.Enabled = (bottom > top && left > m_maxLinkCol) && editable;
			// The length summary needs at least two rows and exactly the link-length column. The
			// reset item below also accepts a single row.
			linksLengthSummaryToolStripMenuItem.Enabled = (bottom > top && m_settings.IncludeLink && left == right && left == m_linkLColIndex) 
				&& TransactionManager.Ins.CanEditLink(Editor, Binder.Current?.ActiveModel);
			m_mniResetLinksLengthByItsGeometrysLeng.Enabled = (bottom >= top && m_settings.IncludeLink && left == right && left == m_linkLColIndex)
				&& TransactionManager.Ins.CanEditLink(Editor, Binder.Current?.ActiveModel);
			m_mniturnLocationalDirection.Enabled = CanTurnDirectionOfSelectedFeature();
			m_mnuPaste.Enabled = CanPasteFeatureLocationalAttributes() && editable;
			// Builds the copy set now and keeps it in the menu item's Tag;
			// OnCopyLocationalAttribute reads it from there. Copy stays disabled when the set is
			// null or empty.
			m_mnuCopyLocationalAttr.Tag = LocationalAttributeClipboardItem.CreateSet(m_grid, Editor);
			m_mnuCopyLocationalAttr.Enabled = m_mnuCopyLocationalAttr.Tag != null && ((LocationalAttributeClipboardItem)m_mnuCopyLocationalAttr.Tag).Count() > 0 && editable;
			// Since bottom is never above top, the check amounts to top >= 2: the selection must
			// start in data rows.
			hideToolStripMenuItem.Enabled = IsEditMode() && (top >= 2 && !(bottom < 2));
			removeNotSelectedRowsToolStripMenuItem.Enabled = IsEditMode() && (top >= 2 && !(bottom < 2));
			removeAllToolStripMenuItem.Enabled = IsEditMode();

			//添加 P2K4编辑中，增加PointExtent功能
			if(m_settings.IncludeLink && editable)
			{
				bool enabled = false;
				// A point extent is offered only for one selected cell in a feature column that
				// holds a feature.
				if (m_grid.SelectedCells.Count == 1)
				{
					var cell = m_grid.SelectedCells[0];
					if (cell.ColumnIndex > m_maxLinkCol)
					{
						var c = GetController(cell, false) as FeatureCellController;
						enabled = c != null && c.Feature != null;
					}
				}
				m_mntPointExtent.Enabled = enabled;
			}
			else
			{
				m_mntPointExtent.Enabled = false;
			}
			#region P2K7  对所选中特征添加属性删除菜单

			bool useage = false;
			if(editable)
			{			
				QuadriFeatureItem feature = GetSelectedFeature();
				if (feature != null && !feature.ReadOnly)
				{
					// && binds tighter than ||. The test passes for a negative id, or for a
					// positive id listed in the project's FeatureIDsOpenForCorrection; id 0 never
					// passes.
					if (feature.FeatureId < 0 || feature.FeatureId > 0 && feature.Project.FeatureIDsOpenForCorrection.Contains(feature.FeatureId))
						useage = true;
				}
				
				DataGridViewRow currentRow = m_grid.CurrentRow;
				// Splitting needs a current data row, not a header row.
				if(currentRow == null || currentRow.Index < 2)
					m_mniSplitRow.Enabled = false;
				else
					m_mniSplitRow.Enabled = true;
			}
			else
			{
				m_mniSplitRow.Enabled = false;
			}

			m_mniRemoveAllFeaturesLocationalAttrs.Enabled = useage;
			m_mniRemoveSelectedLocationalAttrs.Enabled = useage;

			#endregion
		}

		/// <summary>
		/// 打开编辑器之前，判断是否还有编辑权，返回为true表示有编辑权限
		/// </summary>
		/// <returns></returns>
		private bool IsEditMode()
		{
			// True when the editor may edit either links or features in the active model.
			return TransactionManager.Ins.CanEditLink(Editor, Binder.Current?.ActiveModel) || TransactionManager.Ins.CanEditFeature(Editor, Binder.Current?.ActiveModel);
		}

		/// <summary>
		/// 拷贝对应的 属性定位 值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCopyLocationalAttribute(object sender, EventArgs e)
		{
			// The selected feature items are recorded alongside the set that
			// OnGridContextMenuOpening stored in the Tag.
			CopyFromFeatures = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().ToList();
			var set = m_mnuCopyLocationalAttr.Tag as LocationalAttributeClipboardItem;
			Clipboard.Clipboard.Instance.Add(set);
		}

		/// <summary>
		/// 将剪贴板中的位置参照粘贴到表格中
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPaste(object sender, EventArgs e)
		{
			// BeginUpdate runs only when there is an active model. The grid reloads only when
			// PasteTo reports success.
			QuadriModel model = Binder.Current?.ActiveModel;
			try
			{
				if (model != null) model.BeginUpdate();
				m_objModifiedByThisControl = true;
				if (Clipboard.Clipboard.Instance.PasteTo(m_grid, Editor)) Reload(false);
			}
			finally
			{
				if (model != null) model.EndUpdate();
				m_objModifiedByThisControl = false;
			}
		}

		/// <summary>
		/// Copies the top-left selected value down its column. When overrided is true existing
		/// values are replaced; otherwise only empty cells are filled. Link columns also write to
		/// the link part, and feature columns apply the value through the cell's controller.
		/// </summary>
		private void CopyValueFromFirstCell2LowerOne(bool overrided)
		{
			int top, bottom, left, right;
			m_grid.GetSelectionRange(out top, out bottom, out left, out right);
			DataGridViewRow r = m_grid.Rows[top];
			DataGridViewCell c = r.Cells[left];
			SegmentInfor seg = r.Tag as SegmentInfor;
			// Nothing happens for an empty source cell or for columns before the lane column.
			if (c.Value == null) return;
			if (left < m_linkLaneColIndex) return;
			QuadriModel model = NetElements?.Model;
			if (model == null) return;
			// The work runs only if the edit transaction on the net elements' model can begin, and
			// EndEdit is called in finally after EndUpdate.
			if (TransactionManager.Ins.BeginEdit(Editor, model))
			{
				model.BeginUpdate();
				try
				{
					m_objModifiedByThisControl = true;
					if (left == m_linkLaneColIndex)
					{
						QuadriRefLinkPart curPart = seg.RefLinkPart;
						// Lanes are stored as the text split on '|', with empty entries dropped.
						// For example, "1|2||3" gives three lanes.
						List<string> val = ((string)c.Value).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
						if (val.Count > 0)
						{
							for (int i = top + 1; i <= bottom; i++)
							{
								DataGridViewRow r2 = m_grid.Rows[i];
								SegmentInfor seg2 = r2.Tag as SegmentInfor;
								// curPart follows the previous row. Of consecutive rows that share
								// one link part, only the first is written, so each part is
								// updated once.
								if (seg2.RefLinkPart != null && seg2.RefLinkPart != curPart)
								{
									DataGridViewCell c1 = r2.Cells[left];
									if (!c1.ReadOnly && (c1.Value == null || overrided))
									{
										c1.Value = c.Value;
										seg2.RefLinkPart.Lanes = val;
									}
								}
								curPart = seg2.RefLinkPart;
							}
						}
					}
					else if (left == m_linkMeasureMethodColIndex)
					{
						QuadriRefLinkPart curPart = seg.RefLinkPart;
						for (int i = top + 1; i <= bottom; i++)
						{
							DataGridViewRow r2 = m_grid.Rows[i];
							SegmentInfor seg2 = r2.Tag as SegmentInfor;
							var v = c.Value as string;
							if (seg2.RefLinkPart != null && seg2.RefLinkPart != curPart)
							{
								DataGridViewCell c1 = r2.Cells[left];
								if (!c1.ReadOnly && (c1.Value == null || overrided))
								{
									c1.Value = c.Value;
									CellController ctl = GetController(c1, true);
									// GetController is called with true here, and Apply writes the
									// measure method from the cell into the model.
									if (ctl != null) ctl.Apply(c1);
								}
							}
							curPart = seg2.RefLinkPart;
						}
					}
					else if(left == m_linkMeasureDateColIndex)
					{
						QuadriRefLinkPart curPart = seg.RefLinkPart;
						for (int i = top + 1; i <= bottom; i++)
						{
							DataGridViewRow r2 = m_grid.Rows[i];
							SegmentInfor seg2 = r2.Tag as SegmentInfor;
							// The source value is unboxed as DateTime on every pass, so this
							// branch expects the cell to hold a DateTime.
							DateTime v = (DateTime)c.Value;
							if (seg2.RefLinkPart != null && seg2.RefLinkPart != curPart)
							{
								DataGridViewCell c1 = r2.Cells[left];
								if (!c1.ReadOnly && (c1.Value == null || overrided))
								{
									c1.Value = c.Value;
									seg2.RefLinkPart.DateOfMeasurement = v;
								}
							}
							curPart = seg2.RefLinkPart;
						}
					}
					else
					{
						for (int i = top + 1; i <= bottom; i++)
						{
							DataGridViewRow r2 = m_grid.Rows[i];
							DataGridViewCell c1 = r2.Cells[left];
							// Feature columns skip merged and read-only cells. Writing a value
							// notifies the controller and then applies it to the feature.
							if (c1 is MergedCell || c1.ReadOnly) continue;
							if (c1.Value == null || overrided)
							{
								CellController ctl = GetController(c1, false);
								c1.Value = c.Value;
								ctl.CellValueIsChanged(c1);
								ctl.Apply(c1);
							}
						}
					}
				}
				finally
				{
					model.EndUpdate();
					m_objModifiedByThisControl = false;
					TransactionManager.Ins.EndEdit(Editor, model);
				}
			}
		}

		/// <summary>
		/// 将原始值复制到下面的值，并且覆盖现有的
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCopyValueAndOverrideByDrag(object sender, EventArgs e)
		{
			// Fill down, replacing values that already exist.
			CopyValueFromFirstCell2LowerOne(true);
		}

		/// <summary>
		/// 将原始值复制到下面的值，并且忽略现有的
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCopyValueIngoreExisting(object sender, EventArgs e)
		{
			// Fill down into empty cells only.
			CopyValueFromFirstCell2LowerOne(false);
		}

		/// <summary>
		/// 用于检验选择项目是否改变了，如果改变了则重新初始化内部数据
		/// </summary>
		/// <param name="oldSelections"></param>
		/// <returns></returns>
		protected bool CheckIfNeedResetWhenSelectionChanged(List<IObjectBase> oldSelections)
		{
			// A reset is needed when the selection size changed, or when one feature was selected
			// and a different object is now selected. Equal counts above one are not compared item
			// by item.
			bool res = false;
			ReadOnlySelectionSet newSelections = SelectManager.Instance.CurrentSelection;
			if (oldSelections.Count != newSelections.Count)
			{
				res = true;
			}
			else if (oldSelections.Count == 1)
			{
				QuadriFeatureItem old = oldSelections.First() as QuadriFeatureItem;
				QuadriFeatureItem c = newSelections.AllObjectItems.First() as QuadriFeatureItem;
				res = old != null && !old.Equals(c);
			}
			if (res) ResetWhenSelectionChanged(oldSelections);
			return res;
		}

		/// <summary>
		/// 用于选择项目改变时重置
		/// </summary>
		/// <param name="oldSelections"></param>
		protected void ResetWhenSelectionChanged(List<IObjectBase> oldSelections)
		{
			// With null, the project is found from the first data row whose segment holds any
			// feature. With a non-empty list, it comes from the first old item if that is a
			// feature. In both cases the project's correction ids and both open-for-edit
			// collections are cleared.
			if (LaneHintForm.Ins.Visible) LaneHintForm.Ins.Hide();
			if (oldSelections == null)
			{
				int i = 2;
				while (i < m_grid.RowCount)
				{
					DataGridViewRow r = m_grid.Rows[i];
					SegmentInfor segment = r.Tag as SegmentInfor;
					if (segment == null)
					{
						i++;
						continue;
					}

					foreach (var item in segment.m_features)
					{
						foreach (var item1 in item.Value)
						{
							if (item1 != null)
							{
								item1.Project.FeatureIDsOpenForCorrection = new List<int>();
								m_featureOpenForEdit.Clear();
								m_linkOpenForEdit.Clear();
								// One project is cleared; the scan stops at the first feature
								// found.
								return;
							}
						}
					}
					i++;
				}
			}
			if (oldSelections?.Count > 0)
			{
				QuadriFeatureItem featureItem = oldSelections.First() as QuadriFeatureItem;
				if (featureItem != null)
				{
					featureItem.Project.FeatureIDsOpenForCorrection = new List<int>();
					m_featureOpenForEdit.Clear();
					m_linkOpenForEdit.Clear();
				}
			}

		}

		/// <summary>
		/// 填充输入的网络要素集合
		/// </summary>
		/// <param name="elements"></param>
		public void FillElements(QuadriNetElementSet elements)
		{
			// 主要编辑的网络要素集合
			NetElements = elements;
			// 用于编辑的特征列表及类型列表
			List<int> k_list = m_objects?.GetFeatureIDs();
			// An edit transaction is begun only when the loaded objects contain feature ids and no
			// mother view is active.
			if (k_list != null && k_list.Count > 0 && m_motherFeature == null)
				TransactionManager.Ins.BeginEdit(Editor, NetElements.Model);
			// 编辑器
			m_settings = EditorSettings.Default();
			// 通过已选中的要素及设置，进行填充
			Reload(false);
		}

		public bool IsGridHandle(IntPtr handle)
		{
			// Compares window handles, letting callers tell whether a message targets this grid.
			return m_grid.Handle == handle;
		}
			
		public DataGridViewEx Grid { get => m_grid; }

		private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header rows are ignored. A click on a relation attribute, or on a list whose first
			// sub-attribute is a relation, opens the mother view of the clicked cell's feature.
			if (e.RowIndex < 2) return;
			var attrRow = m_grid.Rows[1];
			if (e.ColumnIndex > m_maxLinkCol)
			{
				var attrCell = attrRow.Cells[e.ColumnIndex];
				QuadriAttributeType type = FeatureAttributeHeaderCellController.GetAttrType(attrCell);
				// 对应特征是定义类型也可以改复合类型的
				var vt = type.ValueType;
				if (vt == QuadriAttributeValueType.Relation || (vt== QuadriAttributeValueType.List && type.SubAttributeTypes[0].ValueType == QuadriAttributeValueType.Relation))
				{
					var cell = m_grid[e.ColumnIndex, e.RowIndex];
					var ctl = GetController(cell, false) as FeatureCellController;
					if (ctl?.Feature != null)
					{
						// The current objects are saved before the view changes. Owners are then
						// told to refresh their status through NeedUpdateStatus.
						m_saveObjs = m_objects;
						LoadFromMotherFeature(ctl.Feature, type);
						NeedUpdateStatus?.Invoke(UpdateUIFlag.UpdateStatus);
					}
				}
			}
		}

	}
}
