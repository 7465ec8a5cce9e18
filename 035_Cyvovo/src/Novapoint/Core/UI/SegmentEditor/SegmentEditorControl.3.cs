/*
 * Fills the segment grid's data rows from SegmentInfor lists, merges runs of equal cells, and sets
 * each cell's read-only state, text colour and background. It also builds those segment lists with
 * a SegmentationAlgorithm, from the links in m_objects, from a route result, or from the features
 * named in an association list. A typical path runs from a ComputeSegments overload through
 * seg.GetResult and RemoveHistoricalSegment, then into InitGridRow, UpdateRow, MergeCell and
 * FinalSetupCell. Rows 0 and 1 of m_grid are headers and data starts at row 2. GetSegmentaionAlg
 * must run before RemoveHistoricalSegment because it sets m_mode, which that method reads. Colours
 * per feature (m_featureColor, m_usedColor) and controllers per id (m_featureAttr2Controller)
 * persist across calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Error;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	public partial class SegmentEditorControl : UserControl
	{
		#region Cell init&edit

		/// <summary>
		/// Segment i is written into the existing row i+2, so rows must already exist for every
		/// segment. UpdateRow receives the ref and array arguments to track where the current run
		/// of equal link, link-part and per-column feature values began. Runs still open after the
		/// last segment are merged down to the last row here, and then FinalSetupCell styles every
		/// data row.
		/// </summary>
		protected void InitGridRow(List<SegmentInfor> segments)
		{
			// A null or empty list leaves the grid untouched, and FinalSetupCell is not called
			// either.
			if (segments == null || segments.Count == 0)
				return;
			QuadriRefLink preLink = null;
			// Every run start begins at row 2, the first data row.
			int mergeRowStart = 2;
			QuadriRefLinkPart preLinkPart = null;
			int mergeRowStartLink = 2;
			DataGridViewCell firstCell = null;
			DataGridViewRow featureTypeRow = m_grid.Rows[0];
			DataGridViewRow headerRow = m_grid.Rows[1];
			// There is one slot per feature column, meaning the columns after m_maxLinkCol. For
			// example, 12 columns with m_maxLinkCol 4 give columns 5 to 11, which is 7 slots.
			QuadriFeatureItem[] preFeatures = new QuadriFeatureItem[m_grid.ColumnCount-m_maxLinkCol-1];
			int[] mergeFeatureStarts = new int[preFeatures.Length];
			for (int i = 0; i < mergeFeatureStarts.Length; i++)
				mergeFeatureStarts[i] = 2;
			for (int i = 0; i < segments.Count; ++i)
			{
				SegmentInfor seg = segments[i];
				int row = i + 2; // Two first are header
				DataGridViewRow dgrow = m_grid.Rows[row];
				UpdateRow(dgrow, featureTypeRow, headerRow, seg,
					ref preLink, preFeatures, mergeFeatureStarts, i, ref mergeRowStart,
					ref preLinkPart, ref mergeRowStartLink);

			}
			//Merge link seq
			MergeCell(m_linkSeqColIndex, mergeRowStart, m_linkSeqColIndex, this.m_grid.RowCount - 1, m_mergedColor);
			//Merge cell link
			if (preLinkPart != null)
			{
				// A negative index means the optional link column is not in the grid, so its merge
				// is skipped.
				if (m_linkStartDateColIndex >= 0)
					MergeCell(m_linkStartDateColIndex, mergeRowStartLink, m_linkStartDateColIndex, this.m_grid.RowCount - 1, m_mergedColor);
				if (m_linkEndDateColIndex >= 0)
					MergeCell(m_linkEndDateColIndex, mergeRowStartLink, m_linkEndDateColIndex, this.m_grid.RowCount - 1, m_mergedColor);

				if (m_linkLaneColIndex >= 0)
					MergeCell(m_linkLaneColIndex, mergeRowStartLink, m_linkLaneColIndex, this.m_grid.RowCount - 1, m_mergedColor);
				if (m_linkMeasureMethodColIndex >= 0)
					MergeCell(m_linkMeasureMethodColIndex, mergeRowStartLink, m_linkMeasureMethodColIndex, this.m_grid.RowCount - 1, m_mergedColor);
				if (m_linkMeasureDateColIndex >= 0)
					MergeCell(m_linkMeasureDateColIndex, mergeRowStartLink, m_linkMeasureDateColIndex, this.m_grid.RowCount - 1, m_mergedColor);

				// The extra link-part attribute columns are merged over the same final run as the
				// other link columns.
				if (m_refLinkPartAttrIndexies != null)
				{
					foreach(int index in m_refLinkPartAttrIndexies)
						MergeCell(index, mergeRowStartLink, index, this.m_grid.RowCount - 1, m_mergedColor);
				}
			}
			
			//Merge cell features
			for (int colIndex = m_maxLinkCol + 1; colIndex < m_grid.ColumnCount; ++colIndex)
			{
				// Maps the grid column to its slot in mergeFeatureStarts, so the first feature
				// column maps to 0.
				int realIndex = colIndex - m_maxLinkCol - 1;
				firstCell = m_grid[colIndex, mergeFeatureStarts[realIndex]];
				// The final run in this column is merged only when its first cell carries a Tag.
				if (firstCell.Tag != null)
					MergeCell(colIndex, mergeFeatureStarts[realIndex], colIndex,
							this.m_grid.RowCount - 1, m_mergedColor);
			}

			// This runs after merging because FinalSetupCell skips MergedCell instances and styles
			// only the owner cells.
			FinalSetupCell();
		}

		/// <summary>
		/// Merges the rectangle in m_grid and paints the owner (top-left) cell. Nothing happens for
		/// the link sequence column when it is also the SLRS column.
		/// </summary>
		private void MergeCell(int leftColIndex, int topRowIndex, int rightColIndex,
										int bottomRowIndex, Color color)
		{
			if (m_linkSeqColIndex == leftColIndex && m_linkSeqColIndex == m_slrsColIndex)
				return;
			// A one-cell range, where right equals left and bottom equals top, is not merged and
			// not coloured.
			if (rightColIndex > leftColIndex || bottomRowIndex > topRowIndex)
			{
				m_grid.MergeCell(leftColIndex, topRowIndex, rightColIndex, bottomRowIndex);
				// Passing Color.Empty merges the cells without changing the owner cell's
				// background.
				if( color!=Color.Empty)
					m_grid[leftColIndex, topRowIndex].Style.BackColor = color;
			}
		}

		/// <summary>
		/// Returns a random light colour; Random.Next's upper bound is exclusive, so each channel
		/// is 128 to 254. With a non-null usedColor the colour is also unique and is recorded in
		/// usedColor. A null usedColor turns off uniqueness tracking.
		/// </summary>
		private Color GenerateColor(Random rand, Dictionary<Color, object> usedColor)
		{
			int count = 0;
			while(true)
			{
				Color color = Color.FromArgb(rand.Next(128, 255), rand.Next(128, 255), rand.Next(128, 255));
				// Rejects near-grey colours, where R and B differ by less than 2 and B and G
				// differ by less than 2. For example, (200, 201, 200) is drawn again.
				if( System.Math.Abs(color.R-color.B)<2 && System.Math.Abs(color.B-color.G) < 2)
				{
					continue;
				}
				if (usedColor == null || usedColor.ContainsKey(color) == false)
				{
					if (usedColor != null)
						usedColor.Add(color, null);
					return color;
				}
				// Only collisions with colours already used are counted. After more than 100
				// collisions the method gives up and returns white.
				++count;
				if (count > 100)
					break;
			}
			return Color.White;
		}

		private void FinalSetupCell()
		{
			// Passing -1 for both rows selects all data rows, from 2 to the last row.
			FinalSetupCell(-1, -1);
		}

		private void FinalSetupCell(int startRow, int endRow = -1)
		{
			// Feature columns come after m_maxLinkCol and link columns are 0 to m_maxLinkCol. Each
			// range is styled by its own method.
			FinalSetupCell(startRow, endRow, this.m_maxLinkCol + 1, this.m_grid.ColumnCount - 1);
			FinalSetupLinkCell(startRow, endRow, 0, this.m_maxLinkCol);
		}

		/// <summary>
		/// Styles the feature cells in the given rows and columns; a negative start or end row
		/// means 2 or the last row. Edit permission is read once from TransactionManager for the
		/// whole range. A cell is editable only if permission is granted and its controller allows
		/// edits and the feature state is New or Modified, or the feature is listed in
		/// m_featureOpenForEdit.
		/// </summary>
		private void FinalSetupCell(int startRow, int endRow, int startCol, int endColl)
		{
			if (startRow < 0) startRow = 2;
			if (endRow < 0) endRow = this.m_grid.RowCount - 1;
			// The seed is the clock ticks cast to int. The generator is used only for features
			// that have no colour yet.
			Random rand = new Random((int)DateTime.Now.Ticks);
			bool canEdit = TransactionManager.Ins.CanEditFeature(this.Editor, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
			for (int col = startCol; col<=endColl;++col)
			{
				for (int row = startRow; row <= endRow; ++row)
				{
					DataGridViewCell cell = this.m_grid[col, row];
					if (cell is MergedCell)
						continue;
					SetCellToolTip(cell);
					FeatureCellController fCtlr = cell.Tag as FeatureCellController;
                    if (!canEdit)
                    {
                        cell.ReadOnly = true;
                        // A cell with no controller or no feature gets the fixed CannotEditColor
                        // background and skips the rest of the setup.
                        if (fCtlr == null || fCtlr.Feature == null)
                        {
                            cell.Style.BackColor = CannotEditColor;
                            continue;
                        }
                        cell.Style.ForeColor = Color.Gray;
                    }
                    else
                    {
                        // Because && binds tighter than ||, this reads as: no controller, or
                        // controller refuses edits, or state is neither New nor Modified.
                        if (fCtlr == null || fCtlr.CanEdit == false || fCtlr.Feature.FeatureState != QuadriItemServerState.New && fCtlr.Feature.FeatureState != QuadriItemServerState.Modified)
                        {
                            cell.ReadOnly = true;
                            if (fCtlr == null || fCtlr.Feature == null)
                            {
                                cell.Style.BackColor = CannotEditColor;
                                continue;
                            }
							// A feature explicitly opened for edit overrides the read-only rule
							// and is shown with black text.
							if (this.m_featureOpenForEdit.Contains(fCtlr.Feature.FeatureId))
							{
								cell.ReadOnly = false;
								cell.Style.ForeColor = Color.Black;
							}
							else
							{
								cell.Style.ForeColor = Color.Gray;
							}
                        }
                        else
                        {
                            cell.ReadOnly = false;
                            cell.Style.ForeColor = Color.Black;
                        }
                    }
					// The controller fills the cell's value and display before colouring.
					fCtlr.InitCell(cell);
					Color color;
					// Colours are kept per FeatureId across calls, so every cell of one feature
					// shares one background, even when the feature spans several columns or rows.
					if( this.m_featureColor.TryGetValue(fCtlr.Feature.FeatureId, out color) == false)
					{
						color = GenerateColor(rand, this.m_usedColor);
						this.m_featureColor.Add(fCtlr.Feature.FeatureId, color);
					}
					cell.Style.BackColor = color;
					// OPT-10337 Coloring and symbol handler
					if(fCtlr.Feature.VersionEndDate.HasValue)
						cell.Style.Font = GetHistoricalFont();
				}
			}
		}

		/// <summary>
		/// Styles the link columns, from 0 to m_maxLinkCol, with the same row defaults as the
		/// feature version. The link sequence and link columns are always read-only and grey. The
		/// from/to columns follow feature edit permission. All other columns follow link edit
		/// permission and the state of the row's RefLinkPart.
		/// </summary>
		private void FinalSetupLinkCell(int startRow, int endRow, int startCol, int endColl)
		{
			if (startRow < 0) startRow = 2;
			if (endRow < 0) endRow = this.m_grid.RowCount - 1;
			Random rand = new Random((int)DateTime.Now.Ticks);
			bool canEdit = TransactionManager.Ins.CanEditLink(this.Editor, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
			bool canEditFeature = TransactionManager.Ins.CanEditFeature(this.Editor, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
			for (int col = startCol; col <= endColl; ++col)
			{
				for (int row = startRow; row <= endRow; ++row)
				{
					DataGridViewRow dgRow = m_grid.Rows[row];
					// The row's Tag holds its segment. When it is null, the cell is treated like a
					// cell with no link part.
					SegmentInfor seg = dgRow.Tag as SegmentInfor;
					DataGridViewCell cell = this.m_grid[col, row];
					if (col == m_linkSeqColIndex || col == m_linkColIndex)
					{
						cell.ReadOnly = true;
						cell.Style.ForeColor = Color.Gray;
					}
					else if(col == m_linkFromColIndex || col == m_linkToColIndex)
					{
						// From/to positions are governed by the feature permission, not the link
						// permission.
						cell.ReadOnly = !canEditFeature;
						if( canEditFeature == false)
							cell.Style.ForeColor = Color.Gray;
						else
							cell.Style.ForeColor = Color.Black;
					}
					else if (!canEdit)
					{
						cell.ReadOnly = true;
						if (seg == null || seg.RefLinkPart == null)
						{
							cell.Style.BackColor = CannotEditColor;
							continue;
						}
						cell.Style.ForeColor = Color.Gray;
					}
					else
					{
						// Editable only when the row has a link part that is not IsReadOnly and
						// whose ServerState is New or Modified.
						if (seg == null || seg.RefLinkPart == null || seg.RefLinkPart.IsReadOnly == true || (seg.RefLinkPart.ServerState != QuadriItemServerState.New && seg.RefLinkPart.ServerState != QuadriItemServerState.Modified))
						{
							cell.ReadOnly = true;
							if (seg == null || seg.RefLinkPart == null)
							{
								cell.Style.BackColor = CannotEditColor;
								continue;
							}
							// Link parts opened for edit are identified by the pair of link
							// NetElementId and part number. Tuple compares by value, so a newly
							// built tuple matches a stored one.
							Tuple<int,int> linkPart = new Tuple<int, int> (seg.RefLink.NetElementId, seg.RefLinkPart.RefLinkPartNumber);
							if (m_linkOpenForEdit.Contains(linkPart))
							{
								cell.ReadOnly = false;
								cell.Style.ForeColor = Color.Black;
							}
							else
							{
								cell.Style.ForeColor = Color.Gray;
							}
						}
						else
						{
							cell.ReadOnly = false;
						}
					}
				}
			}
		}

		#endregion

		#region Controllers

		/// <summary>
		/// Returns the controller stored in the cell's Tag. When checkMergedCell is true and the
		/// cell is a MergedCell, it falls back to the owner cell's Tag. Otherwise, or when neither
		/// Tag holds a controller, it returns null.
		/// </summary>
		private CellController GetController(DataGridViewCell cell, bool checkMergedCell = false)
		{
			CellController ctlr = cell.Tag as CellController;
			if (ctlr != null)
				return ctlr;
			if (checkMergedCell)
			{
				MergedCell mCell = cell as MergedCell;
				if (mCell != null)
				{
					ctlr = mCell.OwnerCell.Tag as CellController;
					if (ctlr != null)
						return ctlr;
				}
			}
			return null;
		}

		private DataGridViewCell GetFeatureTypeCell(DataGridViewCell cell)
		{
			// Row 0 holds the feature type header. When that header spans several columns, the
			// owner cell carries the Tag.
			var firstCell = m_grid.Rows[0].Cells[cell.ColumnIndex];
			var fMCell = firstCell as MergedCell;
			if (fMCell != null)
				firstCell = fMCell.OwnerCell;
			return firstCell;
		}

		private KeyValuePair<QuadriFeatureTypeItem,int> GetFeatureType(DataGridViewCell cell)
		{
			DataGridViewCell firstCell = GetFeatureTypeCell(cell);
			// The header Tag is unboxed as a KeyValuePair. A Tag of any other type throws
			// InvalidCastException, and a null Tag throws NullReferenceException.
			return (KeyValuePair <QuadriFeatureTypeItem,int>)firstCell.Tag;
		}

		/// <summary>
		/// Returns null for a null feature. Otherwise controllers are cached by the id the header
		/// controller computes for the cell and feature, so one controller serves every cell with
		/// that id. A cached controller is re-initialised with the given cell instead of being
		/// created again.
		/// </summary>
		private CellController CreateController(DataGridViewCell cell,
					QuadriFeatureItem feature, FeatureHeaderCellController headerCtlr, object attr)
		{
			if (feature == null)
				return null;
			ulong fId = headerCtlr.GetCellFeatureId(cell, feature);
			CellController ctlr;
			if (this.m_featureAttr2Controller.TryGetValue(fId, out ctlr) == false)
			{
				ctlr = headerCtlr.CreateCellController(cell, feature, attr);
				this.m_featureAttr2Controller.Add(fId, ctlr);
			}
			else
			{
				if (cell != null)
					ctlr.InitCell(cell);
			}
			return ctlr;
		}

		#endregion
		#region GenSegmentInfor

		private SegmentationAlgorithm GetSegmentaionAlg()
		{
			// ShowSLRS forces attribute-only segmentation even when the settings include links.
			if (LinkSeqSettingManager.Instance.ShowSLRS)
				m_mode = SegmentationMode.LocationalAttribute;
			else if (m_settings.IncludeLink)
				m_mode = SegmentationMode.LocationalAttributeAndLink;
			else
				m_mode = SegmentationMode.LocationalAttribute;
			switch (m_mode)
			{
				case SegmentationMode.LocationalAttribute:
					return new SegmentationAlgorithm();
				case SegmentationMode.LocationalAttributeAndLink:
					return new SegmentationWithLinkAlgorithm();
			}
			// Each of the three assignments above gives one of the two handled modes, so this
			// return is not reached.
			return null;
		}

		/// <summary>
		/// In any mode other than LocationalAttribute, segments without a RefLinkPart are removed
		/// from the list in place, and the same list is returned. A null list is returned as null.
		/// </summary>
		protected List<SegmentInfor> RemoveHistoricalSegment( List<SegmentInfor> segs)
		{
			if (m_mode != SegmentationMode.LocationalAttribute && segs != null)
			{
				// Remove all of historical segment In RL link mode
				int i = 0; 
				// The index advances only when nothing was removed, so two adjacent segments
				// without a link part are both removed.
				while( i < segs.Count)
				{
					if(segs[i].RefLinkPart == null)
						segs.RemoveAt(i);
					else
						++i;
				}
			}	
			return segs;
		}

		/// <summary>
		/// Segments every live ref link in m_objects and concatenates the results in m_objects
		/// order. addedFTypes records the type ids already added to fTypes, so each feature type is
		/// added once. A null addedFTypes is replaced by a new, empty dictionary.
		/// </summary>
		protected List<SegmentInfor> ComputeSegments(List<QuadriFeatureTypeItem> fTypes,
						Dictionary<int,int> addedFTypes, ErrorManager errMgr = null)
		{
			if (addedFTypes == null)
				addedFTypes = new Dictionary<int, int>();
			List<SegmentInfor> result = new List<SegmentInfor>();
			SegmentationAlgorithm seg = GetSegmentaionAlg();
			if (seg == null)
				return null;
			int count = this.m_objects.Count;
			for (int i = 0; i < count; ++i)
			{
				var obj = this.m_objects.GetItem(i);
				var refLink = obj as QuadriRefLink;
				bool isAlive = refLink != null && refLink.IsAlive;
				if (refLink != null && isAlive)//NOTE , QTDB 40
				{
					ComputeSegments(refLink, null, seg, fTypes, addedFTypes, errMgr);
					// The same algorithm instance serves each link, so its result is read straight
					// after that link is processed.
					SegmentInfor[] oneLinkSegs = seg.GetResult();
					if(oneLinkSegs!=null && oneLinkSegs.Length > 0)
						result.AddRange(oneLinkSegs);
				}
			}
			return RemoveHistoricalSegment(result);
		}

		/// <summary>
		/// With append set, the segments already in the grid come first and their feature types are
		/// added to fTypes. Segments for each ref link section of the route follow. m_objects is
		/// replaced only when the route yields at least one net element.
		/// </summary>
		protected List<SegmentInfor> ComputeSegments(QuadriModel model, 
						CreateRouteOnNetworkInteractionResult routeResult,
						List<QuadriFeatureTypeItem> fTypes, bool append,
						ErrorManager errMgr = null)
		{
			SegmentationAlgorithm seg = GetSegmentaionAlg();
			if (seg == null)
				return null;
			Dictionary<int, int> addedFTypes = new Dictionary<int, int>();
			List<SegmentInfor> result = new List<SegmentInfor>();

			if (append)
			{
				ReadOnlyDictionary<int, QuadriFeatureTypeItem> types = 
						model.Project.FeatureTypes;
				for (int i = 2; i < this.m_grid.RowCount; ++i)
				{
					DataGridViewRow row = this.m_grid.Rows[i];
					SegmentInfor seg1 = row.Tag as SegmentInfor;
					// Existing data rows are expected to have a SegmentInfor in their Tag.
					result.Add(seg1);
					foreach (var o in seg1.m_features)
					{
						if (addedFTypes.ContainsKey(o.Key) == false)
						{
							addedFTypes.Add(o.Key, o.Key);
							// The type is looked up by id in the project's FeatureTypes, which
							// assumes every id in the row's features exists there.
							fTypes.Add(types[o.Key]);
						}
					}
				}
			}

			QuadriNetElementQuery set = routeResult.RefLinkSections;
			QuadriNetElementSet objects = model.Project.GetNetElements(set, true);
			if (objects.Count > 0)
			{
				// For generate DX grid
				this.m_objects = objects;
				QuadriLocationShapeCollection shapes = set.LocationShapes;
				foreach(var l in shapes)
				{
					if(l.ShapeType == LocationShapeType.RefLinkSection)
					{
						QuadriLocationRefLinkSection section = 
								(QuadriLocationRefLinkSection)l;
						QuadriFeatureSet emptySet = null;
						QuadriRefLink refLink = objects.GetItemFromID(
															section.NetElementId)
										as QuadriRefLink;
						if (refLink != null)
						{
							// All features of the link are passed in, and positions outside the
							// section are filtered later by isInclude.
							emptySet = refLink.GetAllFeatures();
							ComputeSegments(refLink, section, emptySet, seg,
								fTypes, addedFTypes, errMgr);
							SegmentInfor[] all = seg.GetResult();
							if (all != null && all.Length > 0)
							{
								// Links travelled end to start are reversed, so the segment order
								// follows the route's direction.
								if (section.Direction == QuadriDirection.StartToEnd)
									result.AddRange(all);
								else
									result.AddRange(Enumerable.Reverse(all));
							}
						}
					}
				}
			}
			return RemoveHistoricalSegment(result);
		}

		/// <summary>
		/// For each associated feature, collects its live ref links. Each link gets its own feature
		/// set holding only the associated features on that link, so other features on those links
		/// are left out. Each link is then segmented and errors are written to UserLog. m_objects
		/// is replaced by the collected links, even when there are none.
		/// </summary>
		protected List<SegmentInfor> ComputeSegments(QuadriFeatureItem motherFeature, 
						QuadriListAttribute listOfAssoc, 
						List<QuadriFeatureTypeItem> fTypes)
		{
			Dictionary<int, int> addedFTypes = new Dictionary<int, int>();
			List<SegmentInfor> result = new List<SegmentInfor>();
			SegmentationAlgorithm seg = GetSegmentaionAlg();
			if (seg == null)
				return null;

			QuadriNetElementSet objects = motherFeature.Project.GetEmptyNetElementSet();
			QuadriAttributeList list = listOfAssoc.List;
			Dictionary<QuadriRefLink, QuadriFeatureSet> linkToEmptyFeatureSet = 
						new Dictionary<QuadriRefLink,QuadriFeatureSet>();
			for (int i = 0; i < list.Count; ++i)
			{
				// The `as` cast expects every list entry to be an association attribute.
				QuadriAssociationAttribute attr = list.GetAttributeAt(i) as 
												QuadriAssociationAttribute;
				QuadriFeatureItem f = attr.AssociatedFeature;
				QuadriNetElementSet eset = f.GetConnectedNetElements();
				for (int j = 0; j < eset.Count; ++j)
				{
					QuadriRefLink r = eset.GetItem(j) as QuadriRefLink;
					bool isAlive = r != null && r.IsAlive;
					if (r != null && isAlive)//NOTE , QTDB 40
					{
						QuadriFeatureSet fSet = null;
						// The first time a link is seen, it is added to the element set and given
						// an empty feature set.
						if (linkToEmptyFeatureSet.TryGetValue(r, out fSet) == false)
						{
							objects.AddItem(r);
							fSet = motherFeature.Project.GetEmptyFeatureSet();
							linkToEmptyFeatureSet.Add(r, fSet);
						}
						// Prevents adding the same feature twice when it appears more than once in
						// the list or on the link.
						if( fSet.ContainsItem(f) == false)
							fSet.AddItem(f);//mosule feature
					}
				}
			}

			ErrorManager errMgr = new ErrorManager();
			foreach(var kv in linkToEmptyFeatureSet)
			{
				QuadriRefLink refLink = kv.Key;
				QuadriFeatureSet featureSet = kv.Value;
				ComputeSegments(refLink, null, featureSet, seg,
					fTypes, addedFTypes, errMgr);
				SegmentInfor[] all = seg.GetResult();
				if (all != null && all.Length > 0)
					result.AddRange(all);
			}
			// The error manager is local, so only errors from this overload are written to UserLog
			// here.
			errMgr.Dump(UserLog);

			// For generate DX grid
			this.m_objects = objects;
			return RemoveHistoricalSegment(result);
		}


		/// <summary>
		/// Convenience form that segments every feature on the link.
		/// </summary>
		private void ComputeSegments(QuadriRefLink refLink, QuadriLocationRefLinkSection section,
									 SegmentationAlgorithm segmentation,
									 List<QuadriFeatureTypeItem> fTypes,
									 Dictionary<int, int> addedFTypes,
									 ErrorManager errMgr)
		{
			QuadriFeatureSet features = refLink.GetAllFeatures();
			ComputeSegments(refLink, section, features, segmentation,
								fTypes, addedFTypes, errMgr);
		}

		/// <summary>
		/// Binds the algorithm to the link and optional section first, then adds each feature that
		/// m_settings includes. A feature's type is added to fTypes only when at least one of its
		/// locational attributes produced a segment.
		/// </summary>
		private void ComputeSegments(QuadriRefLink refLink,
								QuadriLocationRefLinkSection includeSection,
								QuadriFeatureSet features,
								SegmentationAlgorithm segmentation,
								List<QuadriFeatureTypeItem> fTypes,
								Dictionary<int, int> addedFTypes,
								ErrorManager errMgr)
		{
			segmentation.SetRefLink(refLink, includeSection);
			int count = features.Count;
			for (int j = 0; j < count; ++j)
			{
				var feature = features.GetItem(j);
				if (m_settings.IsIncluded(feature))
				{
					var locSet = feature.LocationalAttributes;
					if (ComputeSegments(refLink, includeSection, feature, locSet,
									segmentation, errMgr))
					{
						if (addedFTypes.ContainsKey(feature.FeatureTypeId) == false)
						{
							addedFTypes.Add(feature.FeatureTypeId, feature.FeatureTypeId);
							fTypes.Add(feature.FeatureType);
						}
					}
				}
			}
		}

		/// <summary>
		/// Tests whether the interval start..end overlaps the section, treated as half-open; a null
		/// section accepts everything. Endpoints are swapped when the section is reversed. With
		/// section 10..20, the interval 15..25 overlaps, 0..10 and 20..30 do not (they only touch),
		/// and points at 10 and at 20 are both accepted.
		/// </summary>
		bool isInclude(QuadriLocationRefLinkSection section, double start, double end)
		{
			if (section == null)
				return true;
			double includeStart = section.StartPosition;
			double includeEnd = section.EndPosition;
			if (includeStart > includeEnd)
			{
				includeStart = includeEnd;
				includeEnd = section.StartPosition;
			}
			if (start >= includeStart && start < includeEnd)
				return true;
			if (end > includeStart && end <= includeEnd)
				return true;
			if (includeStart >= start && includeStart < end)
				return true;
			if (includeEnd > start && includeEnd <= end)
				return true;
			return false;
		}

		/// <summary>
		/// Uses |= rather than ||, so every attribute is added to the segmentation even after one
		/// has succeeded.
		/// </summary>
		bool ComputeSegments(QuadriRefLink refLink,
							QuadriLocationRefLinkSection includeSection,
							QuadriFeatureItem feature,
							QuadriBaseLocationalAttributeSet locSet,
							SegmentationAlgorithm segmentation,
							ErrorManager errMgr)
		{
			bool result = false;
			int count = locSet.Count;
			for (int i = 0; i < count; ++i)
				result |= ComputeSegment(refLink, includeSection,
					feature, locSet.GetLocationalAttributeAt(i), segmentation, errMgr);
			return result;
		}

		/// <summary>
		/// Dispatches on extent type and returns true when a segment was added. List extents
		/// recurse into their elements. Other extent types add nothing and return false.
		/// </summary>
		bool ComputeSegment(QuadriRefLink refLink, QuadriLocationRefLinkSection includeSection,
					QuadriFeatureItem feature, QuadriBaseLocationalAttribute loc,
					SegmentationAlgorithm segmentation, ErrorManager errMgr)
		{
			bool result = false;
			QuadriLocationalAttributeType type = loc.LocationalAttributeType;
			switch (type.ExtentType)
			{
				case QuadriExtentType.LIST_OF_ATTRIBUTES:
					QuadriListExtentAttribute listExtent = loc as QuadriListExtentAttribute;
					return ComputeSegments(refLink, includeSection, feature, listExtent.List, segmentation, errMgr);
				case QuadriExtentType.LINE:
					QuadriLineExtentAttribute lineExtent = loc as QuadriLineExtentAttribute;
					if (lineExtent.RefLink.NetElementId == refLink.NetElementId)
					{
						if (isInclude(includeSection, lineExtent.Start, lineExtent.End))
						{
							segmentation.Add(lineExtent.Start, lineExtent.End, feature, null, errMgr);
							result = true;
						}
					}
					break;
				case QuadriExtentType.TURN:
					QuadriTurnExtentAttribute turnExtent = loc as QuadriTurnExtentAttribute;
					var section = turnExtent.GetEntryRefLinkSection();
					// A turn's entry section is used when it lies on this link; otherwise the exit
					// section is tried.
					if( section.NetElementId != refLink.NetElementId)
						section = turnExtent.GetExitRefLinkSection();
					if (section.NetElementId == refLink.NetElementId)
					{
						if (isInclude(includeSection, section.StartPosition, section.EndPosition))
						{
							segmentation.Add(section.StartPosition, section.EndPosition, feature, null, errMgr);
							result = true;
						}
					}
					break;
				case QuadriExtentType.POINT:
					QuadriPointExtentAttribute ptExtent = loc as QuadriPointExtentAttribute;
					if (ptExtent.RefLink.NetElementId == refLink.NetElementId)
					{
						if (isInclude(includeSection, ptExtent.Location, ptExtent.Location))
						{
							// A point is added as a zero-length segment at its location.
							segmentation.Add(ptExtent.Location, ptExtent.Location, feature, null, errMgr);
							result = true;
						}
					}
					break;
			}
			return result;
		}
		#endregion
		#region Selection

		public bool ObjectSelectedByThisControl
		{
			get { return this.m_objectSelectedByThisControl;  }
		}

		/// <summary>
		/// Returns null unless exactly one cell is selected in a data row. A feature column gives
		/// its feature, the link column gives the row's link part, and any other link-side column
		/// gives the row's ref link.
		/// </summary>
		public IObjectItem CurrentObject
		{
			get
			{
				if (m_grid.SelectedCells.Count != 1)
					return null;
				DataGridViewCell cell = m_grid.SelectedCells[0];
				// A merged cell is resolved to its owner, because only the owner has the Tag and
				// the real row index.
				if (cell is MergedCell)
					cell = ((MergedCell)cell).OwnerCell;
				if (cell.RowIndex < 2)
					return null;
				if (cell.ColumnIndex > m_maxLinkCol)
				{
					FeatureCellController fCtlr = GetController(cell) as FeatureCellController;
					if (fCtlr != null && fCtlr.Feature != null)
						return fCtlr.Feature;
					return null;
				}
				SegmentInfor seg = (SegmentInfor)cell.OwningRow.Tag;
				if (cell.ColumnIndex == m_linkColIndex)
					return seg.RefLinkPart;
				return seg.RefLink;
			}
		}

		private void OnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			
		}

		private void OnCellDblClick(object sender, DataGridViewCellEventArgs e)
	{
	}

		#endregion
		#region OP-94670_Support-entering"Lane"-values

		/// <summary>
		/// Passes the edited value to the cell's controller and, when m_applyAfterEdit is set,
		/// applies it inside an edit transaction. m_objModifiedByThisControl is true only while
		/// Apply runs. The finally block ends the edit, clears the flag and restores the current
		/// cell even if Apply throws. A cell without a controller is ignored.
		/// </summary>
		public void OnApplyLaneValue(DataGridViewCell cell)
		{
			CellController ctlr = GetController(cell);
			if (ctlr != null)
			{
				ctlr.CellValueIsChanged(cell);
				if ( m_applyAfterEdit )
				{
					try
					{
						TransactionManager.Ins.BeginEdit(this.Editor, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
						this.m_objModifiedByThisControl = true;
						ctlr.Apply(cell);
					}
					finally
					{
						TransactionManager.Ins.EndEdit(this.Editor, Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel);
						this.m_objModifiedByThisControl = false;
						m_grid.CurrentCell = cell;
					}
				}
			}
		}
		#endregion
		#region OP-97487 _Support auto-numbering of Sequence

		public void OnAutoNumber(object sender, EventArgs e)
		{
			// Numbering starts at the first feature column and at row 2, the first data row.
			AutomaticOrderNumber.AutoNumber(this.m_maxLinkCol + 1, 2, this.m_grid, this,
				m_applyAfterEdit);
		}

#endregion
		/// <summary>
		/// The editor is the grandparent control; the property is null when that control does not
		/// implement IEditor, and it throws if there is no Parent.
		/// </summary>
		protected IEditor Editor { get => this.Parent.Parent as IEditor; }
	}
}
