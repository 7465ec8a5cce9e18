/*
 * Lays out and fills a segment-editor grid with one row per segment, below two frozen header rows.
 * The link columns come first, then one block of columns per feature type and sub-index.
 * GenerateColumnInfor decides how many sub-columns each feature type needs. InitGridColumn builds
 * the header rows and columns: link columns through InitGridRefLinkColumn, feature blocks through
 * InitGridFeatureColumn, then the rows. The column-index fields and m_maxLinkCol set here are read
 * by UpdateRow. UpdateRow fills one row at a time and carries "previous" state across calls, so it
 * can merge runs of equal link, link-part and feature cells vertically.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl : UserControl
    {
        #region generate column info

        /// <summary>
        /// Returns (feature type, sub-index) pairs in featureTypes order, one per grid column
        /// group, with each type's sub-indices 0..n-1 kept together. n comes from a per-type count
        /// that the segments may raise. Each segment is also asked to reorder its features against
        /// those final counts.
        /// </summary>
        protected List<KeyValuePair<QuadriFeatureTypeItem, int>> GenerateColumnInfor(List<QuadriFeatureTypeItem> featureTypes, List<SegmentInfor> segments)
        {
            var columns = new List<KeyValuePair<QuadriFeatureTypeItem, int>>();
            // Every feature type starts with a count of 1, so a type no segment touches still gets
            // its single column group.
            var featureTypeColumnLength = new Dictionary<int, int>();
            foreach (var ft in featureTypes)
                featureTypeColumnLength[ft.FeatureTypeId] = 1;

            if (segments != null)
            {
                // All segments update the shared counts before any segment reorders, so each
                // reorder sees the final count for every type.
                foreach (var si in segments)
                    si.UpdateNumerOfFeaturePerTypePerLocation(featureTypeColumnLength);

                // This dictionary is shared by all segments in the reorder pass rather than being
                // created per segment.
                var numberOfLPerFeatureType = new Dictionary<int, int>();
                foreach (var si in segments)
                    si.ReorderFeatureToFollowColumn(numberOfLPerFeatureType, featureTypeColumnLength);
            }

            foreach (var ft in featureTypes)
            {
                // Index 0 is added even when the count is 0 or missing. InitGridFeatureColumn
                // relies on this index-0 entry to load the type's attribute list.
                columns.Add(new KeyValuePair<QuadriFeatureTypeItem, int>(ft, 0));
                int n;
                if (featureTypeColumnLength.TryGetValue(ft.FeatureTypeId, out n) && n > 0)
                {
                    // Adds sub-indices 1..n-1. For example, a count of 3 yields (ft,0), (ft,1),
                    // (ft,2), and a count of 1 yields only (ft,0).
                    for (var i = 1; i < n; i++)
                        columns.Add(new KeyValuePair<QuadriFeatureTypeItem, int>(ft, i));
                }
            }
            return columns;
        }

        #endregion

        #region initialize grid
        /// <summary>
        /// Rebuilds the whole grid: clears the columns, sizes the rows for two header rows plus one
        /// per segment, adds link and feature columns, numbers the visible columns, then fills the
        /// rows. A null segment list leaves only the two header rows.
        /// </summary>
        protected void InitGridColumn(List<SegmentInfor> segments, List<KeyValuePair<QuadriFeatureTypeItem, int>> featureTypes)
        {
            m_grid.ColumnCount = 0;
            // Row 0 holds the merged group headers (the link group and the feature type names).
            // Row 1 holds the per-column attribute headers. Segment rows start at index 2.
            m_grid.RowCount = 2 + (segments == null ? 0 : segments.Count);

            // Freezing row 1 in a DataGridView also freezes row 0, so both header rows stay
            // visible while scrolling vertically.
            m_grid.Rows[1].Frozen = true;
            m_grid.Rows[0].DefaultCellStyle.BackColor = Color.DarkOrange;
            m_grid.Rows[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            m_grid.Rows[0].ReadOnly = true;
            m_grid.Rows[1].DefaultCellStyle.BackColor = Color.DarkOrange;
            m_grid.Rows[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            m_grid.Rows[1].ReadOnly = true;

            {
                for (int i = 0; i < m_grid.ColumnCount; i++)
                    m_grid.Columns[i].HeaderText = i.ToString();


                QuadriAttributeTypeSet refLinkPartAttrTypes = null;
                // Only in link mode, takes the attribute types of the first segment whose link
                // part has at least one. Those types define the link-part attribute columns for
                // every row. If none is found, the value stays null and no such columns are made.
                if (m_mode == SegmentationMode.LocationalAttributeAndLink && segments != null && segments.Count > 0)
                {
                    foreach (var s in segments)
                    {
                        if (s.RefLinkPart != null)
                        {
                            QuadriAttributeTypeSet attrTypes = s.RefLinkPart.AttributeTypes;
                            if (attrTypes.Count > 0)
                            {
                                refLinkPartAttrTypes = attrTypes;
                                break;
                            }
                        }
                    }
                }
                // Link columns must be built first, because InitGridRefLinkColumn sets
                // m_maxLinkCol and the feature columns are appended after it.
                InitGridRefLinkColumn(refLinkPartAttrTypes);
                InitGridFeatureColumn(featureTypes);
                m_grid.RowHeadersWidth = 60;

                m_grid.SetSortState(DataGridViewColumnSortMode.Programmatic);

                // Visible columns are numbered 0,1,2… without gaps, so columns hidden in SLRS mode
                // do not consume a header number. Both header-row cells of every column are made
                // read-only.
                int col = 0;
                for (int i = 0; i < m_grid.ColumnCount; i++)
                {
                    m_grid[i, 0].ReadOnly = true;
                    m_grid[i, 1].ReadOnly = true;
                    DataGridViewColumn column = m_grid.Columns[i];
                    if (column.Visible)
                    {
                        column.HeaderText = col.ToString();
                        col++;
                    }
                }
                // Freezing the last link column keeps all link columns in view while the feature
                // columns scroll horizontally.
                m_grid.Columns[m_maxLinkCol].Frozen = true;
                // Rows are filled only after every column exists, since row filling reads the
                // column-index fields and the header cells of rows 0 and 1.
                InitGridRow(segments);
            }
        }

        /// <summary>
        /// Creates the link columns and records each column's index in a field, or -1 when the
        /// column is absent. UpdateRow tests these fields before touching a cell. Ends by setting
        /// m_maxLinkCol to the last link column and merging the group header across the link
        /// columns.
        /// </summary>
        protected void InitGridRefLinkColumn(QuadriAttributeTypeSet refLinkPartAttrTypes)
        {
            // First column-count estimate: 2 in SLRS mode, otherwise 4 or 1 depending on
            // Settings.IncludeLink. These columns are preallocated and then claimed by index
            // through col.
            int refLinkColumnCount = LinkSeqSettingManager.Instance.ShowSLRS ? 2 : Settings.IncludeLink ? 4 : 1;
            // In link mode the preallocated count is the sequence and link columns plus one per
            // enabled From, To, Length and Lane flag.
            if (m_mode == SegmentationMode.LocationalAttributeAndLink)
            {
                refLinkColumnCount = 2;
                if (m_settings.IncludeLinkFrom) refLinkColumnCount++;
                if (m_settings.IncludeLinkTo) refLinkColumnCount++;
                if (m_settings.IncludeLinkLength) refLinkColumnCount++;
                if (m_settings.IncludeLinkLane) refLinkColumnCount++;
            }
            m_grid.ColumnCount = refLinkColumnCount;
            int col = 0;
            DataGridViewRow row = m_grid.Rows[0];
            // The link group title goes into cell 0 of row 0 and is later merged across all link
            // columns.
            row.Cells[0].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_Group_Header;

            DataGridViewRow row2 = m_grid.Rows[1];
            // col is the next preallocated slot. Each optional column that is enabled takes col++,
            // and a disabled one records -1.
            m_linkSeqColIndex = col++;
            row2.Cells[m_linkSeqColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.LinkSequence_Header;
            DataGridViewColumn column = m_grid.Columns[m_linkSeqColIndex];
            column.HeaderText = m_linkSeqColIndex.ToString();
            column.Width = 120;
            column.ReadOnly = true;
            if (!LinkSeqSettingManager.Instance.ShowSLRS)
            {
                if (m_mode == SegmentationMode.LocationalAttributeAndLink)
                {
                    m_linkColIndex = col++;
                    row2.Cells[m_linkColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_Header;
                    column = m_grid.Columns[m_linkColIndex];
                    column.HeaderText = m_linkColIndex.ToString();
                    column.Width = 40;
                    column.ReadOnly = true;
                }
                else m_linkColIndex = -1;

                // When positions are shown in meters, the From and To headers get a unit suffix.
                var unitText = LinkSeqSettingManager.Instance.ShowPositionAsMeter ? " (m)" : string.Empty;
                if (m_settings.IncludeLinkFrom)//FROM RNP
                {
                    m_linkFromColIndex = col++;
                    row2.Cells[m_linkFromColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_From_Header + unitText;
                    column = m_grid.Columns[m_linkFromColIndex];
                    column.HeaderText = m_linkFromColIndex.ToString();
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    column.DefaultCellStyle.Format = LengthFormat;
                    column.Width = 60;
                }
                else m_linkFromColIndex = -1;

                if (m_settings.IncludeLinkTo)//TO RNP
                {
                    m_linkToColIndex = col++;
                    row2.Cells[m_linkToColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_To_Header + unitText;
                    column = m_grid.Columns[m_linkToColIndex];
                    column.HeaderText = m_linkToColIndex.ToString();
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    column.DefaultCellStyle.Format = LengthFormat;
                    column.Width = 60;
                }
                else m_linkToColIndex = -1;

                if (m_settings.IncludeLinkLength)
                {
                    m_linkLColIndex = col++;
                    row2.Cells[m_linkLColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_L_Header;
                    column = m_grid.Columns[m_linkLColIndex];
                    column.HeaderText = m_linkLColIndex.ToString();
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    column.DefaultCellStyle.Format = LengthFormat;
                    column.Width = 60;
                    column.ReadOnly = true;
                }
                else m_linkLColIndex = -1;

                if (m_mode == SegmentationMode.LocationalAttributeAndLink)
                {
                    //	Link New Start Date
                    if (m_settings.IncludeLinkStartDate)
                    {
                        m_linkStartDateColIndex = col++;
                        // The date columns are inserted at col rather than appended, which pushes
                        // the still-unclaimed Lane slot to the right. With every flag on, 6
                        // columns are preallocated: start date is inserted at 5 and end date at 6,
                        // Lane then takes the shifted slot at 7, and measurement method and date
                        // are appended at 8 and 9.
                        m_grid.Columns.Insert(m_linkStartDateColIndex,
                            new DataGridViewCalendarColumn() { CellTemplate = new DataGridViewCalendarCell() });
                        row2.Cells[m_linkStartDateColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.StartDate;
                        m_grid.Columns[m_linkStartDateColIndex].Width = 50;
                        m_grid.Columns[m_linkStartDateColIndex].ValueType = typeof(DateTime);
                        m_grid.Columns[m_linkStartDateColIndex].HeaderText = m_linkStartDateColIndex.ToString();
                    }
                    else m_linkStartDateColIndex = -1;

                    //	Link Old End Date
                    if (m_settings.IncludeLinkEndDate)
                    {
                        m_linkEndDateColIndex = col++;
                        m_grid.Columns.Insert(m_linkEndDateColIndex,
                            new DataGridViewCalendarColumn() { CellTemplate = new DataGridViewCalendarCell() });
                        row2.Cells[m_linkEndDateColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.EndDate;
                        m_grid.Columns[m_linkEndDateColIndex].Width = 50;
                        m_grid.Columns[m_linkEndDateColIndex].ValueType = typeof(DateTime);
                        m_grid.Columns[m_linkEndDateColIndex].HeaderText = m_linkEndDateColIndex.ToString();
                    }
                    else m_linkEndDateColIndex = -1;

                    if (m_settings.IncludeLinkLane)
                    {
                        m_linkLaneColIndex = col++;
                        row2.Cells[m_linkLaneColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_Lane_Header;
                        m_grid.Columns[m_linkLaneColIndex].Width = 60;
                        m_grid.Columns[m_linkLaneColIndex].HeaderText = m_linkLaneColIndex.ToString();
                    }
                    else m_linkLaneColIndex = -1;

                    if (m_settings.IncludeLinkMea)
                    {
                        m_linkMeasureMethodColIndex = col++;
                        // The measurement-method column is appended at the end. At this point col
                        // equals ColumnCount, so the recorded index matches the new column's
                        // position.
                        var headerCellController = new LinkMeasurementHeaderCellController(Binder.Current?.ActiveModel, false);
                        m_grid.Columns.Add(headerCellController.CreateColumn(m_linkMeasureMethodColIndex.ToString()));
                        DataGridViewCell c = new DataGridViewTextBoxCell();
                        // The row-1 cell is replaced with a fresh text-box cell, which the header
                        // controller then initializes as the column's header.
                        row2.Cells[m_linkMeasureMethodColIndex] = c;
                        headerCellController.InitCell(c);
                    }
                    else m_linkMeasureMethodColIndex = -1;

                    if (m_settings.IncludeLinkMeaDate)
                    {
                        m_linkMeasureDateColIndex = col++;
                        m_grid.Columns.Add(new DataGridViewCalendarColumn() { CellTemplate = new DataGridViewCalendarCell() });
                        row2.Cells[m_linkMeasureDateColIndex].Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Link_MeasureDate_Header;
                        m_grid.Columns[m_linkMeasureDateColIndex].Width = 40;
                        m_grid.Columns[m_linkMeasureDateColIndex].ValueType = typeof(DateTime);
                        m_grid.Columns[m_linkMeasureDateColIndex].HeaderText = m_linkMeasureDateColIndex.ToString();
                    }
                    else m_linkMeasureDateColIndex = -1;

                    // Link-part attribute columns are appended for each attribute type that the
                    // settings include, and their grid indices are collected. The field stays null
                    // when no type qualifies.
                    m_refLinkPartAttrIndexies = null;
                    if (refLinkPartAttrTypes != null && refLinkPartAttrTypes.Count > 0)
                    {
                        var tempList = new List<int>(refLinkPartAttrTypes.Count);
                        for (int i = 0; i < refLinkPartAttrTypes.Count; i++)
                        {
                            var attrType = refLinkPartAttrTypes[i];
                            if (m_settings.IsLinkAttributeIncluded(attrType.Id))
                            {
                                // The new column is named after its own index, read before it is
                                // added.
                                var refLinkPartAttrId = m_grid.ColumnCount.ToString();

                                var headerController = FeatureAttributeHeaderCellController.Create(null, attrType, false, 11427 == attrType.Id);

                                col = m_grid.ColumnCount;
                                tempList.Add(col);
                                if (headerController != null)
                                {
                                    m_grid.Columns.Add(headerController.CreateColumn(refLinkPartAttrId));
                                    DataGridViewCell c = new DataGridViewTextBoxCell();
                                    row2.Cells[col] = c;
                                    headerController.InitCell(c);
                                }
                                else m_grid.Columns.Add(null, refLinkPartAttrId);
                                var refLinkPartAttrCol = m_grid.Columns[col];
                                refLinkPartAttrCol.MinimumWidth = 5;
                                refLinkPartAttrCol.Width = 40;
                            }
                        }
                        if (tempList.Count > 0)
                            m_refLinkPartAttrIndexies = tempList.ToArray();
                    }
                }
            }
            else
            {
                //	SLRS
                m_slrsColIndex = col++;
                // SLRS mode: a single SLRS column is appended after the preallocated ones. Its
                // index is taken from ColumnCount, which overrides the col++ value.
                var slrsHeaderController = new SLRSSegmentHeaderCellController();
                var slrsColName = m_grid.ColumnCount.ToString();
                m_slrsColIndex = m_grid.ColumnCount;
                m_grid.Columns.Add(slrsHeaderController.CreateColumn(slrsColName));
                var headerCell = row2.Cells[m_slrsColIndex];
                slrsHeaderController.InitCell(headerCell);

                // The preallocated columns between the sequence column and the SLRS column are
                // hidden. With 2 preallocated columns, the SLRS column lands at 2 and column 1 is
                // hidden.
                for (var i = m_linkSeqColIndex + 1; i < m_slrsColIndex; i++)
                    m_grid.Columns[i].Visible = false;

                // Every non-SLRS link index is set to -1, so UpdateRow skips those columns in SLRS
                // mode.
                m_linkColIndex = -1;
                m_linkFromColIndex = -1;
                m_linkToColIndex = -1;
                m_linkLColIndex = -1;
                m_linkStartDateColIndex = -1;
                m_linkEndDateColIndex = -1;
                m_linkLaneColIndex = -1;
                m_linkMeasureMethodColIndex = -1;
                m_linkMeasureDateColIndex = -1;
            }
            // m_maxLinkCol marks the boundary: columns after it are feature columns, and UpdateRow
            // computes feature positions from it.
            m_maxLinkCol = m_grid.ColumnCount - 1;

            // Merges row 0 from column 0 to the last link column, so the link group title spans
            // them all.
            m_grid.MergeCell(0, 0, m_maxLinkCol, 0);
        }

        /// <summary>
        /// In SLRS mode only, appends an L column and an A column and initializes their header
        /// cells in the attribute row. Returns how many columns were added: 2, or 0 when SLRS is
        /// off.
        /// </summary>
        protected int InitGridFeatureLAColumn(QuadriFeatureTypeItem featureType, DataGridViewRow ftRow, DataGridViewRow atRow)
        {
            if (!LinkSeqSettingManager.Instance.ShowSLRS)
                return 0;

            //	L
            var headerController = new FeatureLAHeaderCellController(EnumLAType.L);
            m_grid.Columns.Add(headerController.CreateColumn(m_grid.ColumnCount.ToString()));
            headerController.InitCell(atRow.Cells[m_grid.ColumnCount - 1]);

            //	A
            headerController = new FeatureLAHeaderCellController(EnumLAType.A);
            m_grid.Columns.Add(headerController.CreateColumn(m_grid.ColumnCount.ToString()));
            headerController.InitCell(atRow.Cells[m_grid.ColumnCount - 1]);
            return 2;
        }

        /// <summary>
        /// Appends one column per attribute for each (feature type, sub-index) pair, then writes
        /// the type name over the block in row 0 and merges it. Stops and truncates featureTypes
        /// once the grid passes 500 columns.
        /// </summary>
        protected void InitGridFeatureColumn(List<KeyValuePair<QuadriFeatureTypeItem, int>> featureTypes)
        {
            var ftRow = m_grid.Rows[0];
            var atRow = m_grid.Rows[1];
            List<QuadriAttributeType> attrTypes = null;

            for (int fti = 0; fti < featureTypes.Count; fti++)
            {
                var fti0 = featureTypes[fti];

                // The attribute list is loaded only at sub-index 0 and reused for the type's later
                // sub-indices. This depends on GenerateColumnInfor putting each type's index 0
                // first.
                if (fti0.Value == 0)
                    attrTypes = m_settings.ValidateAndSort(fti0.Key);

                // A feature type with no attributes to show gets no columns, and its pair gets no
                // tagged header cell.
                if (attrTypes.Count == 0)
                    continue;

                //	The first column is used to merge FT header cell later.
                int startMergeIndex = m_grid.ColumnCount;

                for (int ati = 0; ati < attrTypes.Count; ati++)
                {
                    var featureId = m_grid.ColumnCount.ToString();

                    var headerController = FeatureAttributeHeaderCellController.Create(null, attrTypes[ati], false, false);

                    // The width comes from a per-attribute-type cache, so a resized attribute
                    // column keeps its width across rebuilds.
                    int width = m_widthCache.GetWidth(attrTypes[ati]);
                    if (headerController != null)
                    {
                        DataGridViewColumn c = headerController.CreateColumn(featureId);
                        c.Width = width;
                        m_grid.Columns.Add(c);
                        DataGridViewCell headerCell = new DataGridViewTextBoxCell();
                        atRow.Cells[m_grid.ColumnCount - 1] = headerCell;
                        headerController.InitCell(headerCell);
                    }
                    else
                    {
                        // Without a header controller the column is still added with the cached
                        // width, and a blank text-box cell becomes its header.
                        var colIndex = m_grid.Columns.Add(null, featureId);
                        m_grid.Columns[colIndex].Width = width;
                        atRow.Cells[m_grid.ColumnCount - 1] = new DataGridViewTextBoxCell();
                    }
                }

                var ftCell = new DataGridViewTextBoxCell();
                ftCell.Value = fti0.Key.Name;
                ftRow.Cells[startMergeIndex] = ftCell;
                // The pair is stored on the first cell of the block. UpdateRow reads it back,
                // through the merged cell's owner, to find the feature type and sub-index for
                // every column in the block.
                ftCell.Tag = fti0;

                // Merges row 0 from the block's first column to the last column just added.
                MergeCell(startMergeIndex, 0, m_grid.ColumnCount - 1, 0, Color.Empty);

                // The check runs after a whole block is added, so the block that crosses 500 is
                // kept. For example, at 498 columns a type with 5 attributes brings the total to
                // 503 and is kept. The remaining pairs are removed from the caller's list, so
                // later code sees only the types that got columns.
                if (m_grid.ColumnCount > 500)  //	Stop resizing column
                {
                    fti++;
                    if (fti < featureTypes.Count)
                        featureTypes.RemoveRange(fti, featureTypes.Count - fti);
                    return;
                }
            }
        }

        /// <summary>
        /// Creates the italic variant of the grid's default font on first use and returns the same
        /// instance on later calls.
        /// </summary>
        protected Font GetHistoricalFont()
        {
            if (m_historicalFont == null)
                m_historicalFont = new Font(m_grid.DefaultCellStyle.Font, FontStyle.Italic);
            return m_historicalFont;
        }

        /// <summary>
        /// Fills one segment row. row0 and row1 are the two header rows, and i is the number shown
        /// in the row header. The ref parameters and the prevFeatures and prevRows arrays hold
        /// running state, so calls must come in row order with the same state objects. A run is
        /// merged only when a row with a different value ends it.
        /// </summary>
        protected void UpdateRow(
            DataGridViewRow row,
            DataGridViewRow row0,
            DataGridViewRow row1,
            SegmentInfor segInfo,
            ref QuadriRefLink prevLink,
            QuadriFeatureItem[] prevFeatures,
            int[] prevRows,
            int i,
            ref int rowStartOfLink,
            ref QuadriRefLinkPart prevLinkPart,
            ref int rowStartOfLinkPart)

        {

            DataGridViewCell cell = null;
            QuadriFeatureTypeItem featureType = null;
            QuadriFeatureItem feature = null;
            CellController cellController = null;

            bool isLinkChanged = false; 
            // Despite its name, previousRow is this row's own index. A run that ends here is
            // merged from its start row to previousRow - 1.
            var previousRow = row.Index;

            row.Tag = segInfo;
            row.HeaderCell.Value = i.ToString();

            double linkLength = segInfo.RefLink.Length;
            double scaleToNm = LinkSeqSettingManager.Instance.ShowPositionAsMeter ? linkLength : 1;

            var provider = ApplicationBase.Instance.ObjectInfoProvider;

            {
                // A new link starts a new run in the sequence column. The link name is written
                // only on the run's first row, and the earlier run is merged vertically before the
                // start row moves to this row.
                isLinkChanged = !segInfo.RefLink.Equals(prevLink);
                if (isLinkChanged)
                {
                    var refLinkCellIndex = m_linkSeqColIndex;
                    // The sequence cell is skipped when its index is negative or when it coincides
                    // with the SLRS column.
                    if (refLinkCellIndex >= 0 && m_slrsColIndex != refLinkCellIndex)
                    {
                        cell = row.Cells[refLinkCellIndex];
                        cellController = new IntCellController(cell);
                        cell.Value = provider.GetObjectName(segInfo.RefLink);
                        if (prevLink != null)
                            MergeCell(refLinkCellIndex, rowStartOfLink, refLinkCellIndex, previousRow - 1, m_mergedColor);
                    }
                    prevLink = segInfo.RefLink;
                    rowStartOfLink = previousRow;

                }

                // The link-part number is written on every row that has a link part, not only
                // where a run starts.
                if (m_linkColIndex >= 0)
                {
                    if (segInfo.RefLinkPart != null)
                    {
                        cell = row.Cells[m_linkColIndex];
                        cellController = new IntCellController(cell);
                        cell.Value = segInfo.RefLinkPart.RefLinkPartNumber;
                    }
                }
                // The From and To cells get controllers built from the segment and the link's
                // alignment. The alignment is looked up through m_alignCache.
                if (m_linkFromColIndex >= 0)
                {
                    cell = row.Cells[m_linkFromColIndex];
                    cellController = new SegmentFromController(segInfo, cell, AlignmentCache.GetAlignment(segInfo.RefLink, m_alignCache));
                }

                if (m_linkToColIndex >= 0)
                {
                    cell = row.Cells[m_linkToColIndex];
                    cellController = new SegmentToController(segInfo, cell, AlignmentCache.GetAlignment(segInfo.RefLink, m_alignCache));
                }
                if (m_linkLColIndex >= 0)
                {
                    cell = row.Cells[m_linkLColIndex];
                    cellController = new RefLinkPartLengthCellController(segInfo.RefLinkPart, cell);
                    // The length value depends on the IncludeLink setting and is written on every
                    // row.
                    cell.Value = segInfo.GetLength(m_settings.IncludeLink);
                }

                if (m_mode == SegmentationMode.LocationalAttributeAndLink)
                {
                    // The link-part columns are filled only when the link part differs from the
                    // previous row's, so later rows of the same part are covered by the merge when
                    // the run ends.
                    if (prevLinkPart != segInfo.RefLinkPart)
                    {
                        if (segInfo.RefLinkPart != null)
                        {
                            if (m_linkStartDateColIndex >= 0)
                            {
                                cell = row.Cells[m_linkStartDateColIndex];
                                cellController = new DateTimeCellController(cell);
                                cell.Value = segInfo.RefLinkPart.StartDate;
                            }

                            if (m_linkEndDateColIndex >= 0)
                            {
                                cell = row.Cells[m_linkEndDateColIndex];
                                cellController = new DateTimeCellController(cell);
                                cell.Value = segInfo.RefLinkPart.EndDate;
                            }

                            if (m_linkLaneColIndex >= 0)
                            {
                                cell = row.Cells[m_linkLaneColIndex];
                                cellController = new RefLinkPartLaneCellController(segInfo.RefLinkPart, cell);
                            }

                            if (m_linkMeasureMethodColIndex >= 0)
                            {
                                cell = row.Cells[m_linkMeasureMethodColIndex];
                                cellController = new LinkMeasurementCellController(segInfo.RefLinkPart, cell);
                            }

                            if (m_linkMeasureDateColIndex >= 0)
                            {
                                cell = row.Cells[m_linkMeasureDateColIndex];
                                cellController = new DateTimeCellController(cell);
                                cell.Value = segInfo.RefLinkPart.DateOfMeasurement;
                            }
                            if (m_refLinkPartAttrIndexies != null)
                            {
                                // Each attribute column finds its type through its row-1 header
                                // cell and then looks for a matching attribute on the link part.
                                // attr stays null when there is none, and the controller is
                                // created with that null.
                                var attrList = segInfo.RefLinkPart.Attributes;
                                foreach (var index in m_refLinkPartAttrIndexies)
                                {
                                    var attrType = FeatureAttributeHeaderCellController.GetAttrType(row1.Cells[index]);
                                    QuadriBaseAttribute attr = null;
                                    attrList.TryGetAttribute(attrType.Id, out attr);
                                    cell = row.Cells[index];
                                    cellController = RefLinkPartAttributeCellController.Create(cell, segInfo.RefLinkPart, attrType, attr);
                                }
                            }
                        }
                        else
                        {
                            // A row without a link part has all its link-part cells made
                            // read-only, so nothing can be entered there.
                            if (m_linkStartDateColIndex >= 0)
                                row.Cells[m_linkStartDateColIndex].ReadOnly = true;

                            if (m_linkEndDateColIndex >= 0)
                                row.Cells[m_linkEndDateColIndex].ReadOnly = true;

                            if (m_linkLaneColIndex >= 0)
                                row.Cells[m_linkLaneColIndex].ReadOnly = true;

                            if (m_linkMeasureMethodColIndex >= 0)
                                row.Cells[m_linkMeasureMethodColIndex].ReadOnly = true;

                            if (m_linkMeasureDateColIndex >= 0)
                                row.Cells[m_linkMeasureDateColIndex].ReadOnly = true;

                            if (m_refLinkPartAttrIndexies != null)
                            {
                                foreach (var index in m_refLinkPartAttrIndexies)
                                    row.Cells[index].ReadOnly = true;
                            }
                        }

                        // Closes the previous link part's run by merging every link-part column
                        // from rowStartOfLinkPart to the row above. Nothing is merged for the
                        // first part, because prevLinkPart is still null then.
                        if (prevLinkPart != null)
                        {
                            if (m_linkStartDateColIndex >= 0)
                                MergeCell(m_linkStartDateColIndex, rowStartOfLinkPart, m_linkStartDateColIndex, previousRow - 1, m_mergedColor);

                            if (m_linkEndDateColIndex >= 0)
                                MergeCell(m_linkEndDateColIndex, rowStartOfLinkPart, m_linkEndDateColIndex, previousRow - 1, m_mergedColor);

                            if (m_linkLaneColIndex >= 0)
                                MergeCell(m_linkLaneColIndex, rowStartOfLinkPart, m_linkLaneColIndex, previousRow - 1, m_mergedColor);

                            if (m_linkMeasureMethodColIndex >= 0)
                                MergeCell(m_linkMeasureMethodColIndex, rowStartOfLinkPart, m_linkMeasureMethodColIndex, previousRow - 1, m_mergedColor);

                            if (m_linkMeasureDateColIndex >= 0)
                                MergeCell(m_linkMeasureDateColIndex, rowStartOfLinkPart, m_linkMeasureDateColIndex, previousRow - 1, m_mergedColor);

                            if (m_refLinkPartAttrIndexies != null)
                            {
                                foreach (var index in m_refLinkPartAttrIndexies)
                                    MergeCell(index, rowStartOfLinkPart, index, previousRow - 1, m_mergedColor);
                            }
                        }
                        rowStartOfLinkPart = previousRow;
                    }
                    // prevLinkPart is updated on every row, while the run start moves only when
                    // the part changes.
                    prevLinkPart = segInfo.RefLinkPart;
                }

                if (LinkSeqSettingManager.Instance.ShowSLRS)
                {
                    // In SLRS mode the SLRS header controller is read from the attribute-row
                    // header cell and creates the cell controller for this segment.
                    var slrsCell = row.Cells[m_slrsColIndex];
                    var slrsHeaderController = HeaderCellController.GetHeaderController(row1.Cells[m_slrsColIndex]) as SLRSSegmentHeaderCellController;
                    var slrsCellController = slrsHeaderController.CreateCellController(slrsCell, segInfo);
                }
            }

            // In link mode, rows with no link part or with an ended link part (EndDate set) are
            // hidden but still kept in the grid.
            bool cond = m_mode == SegmentationMode.LocationalAttributeAndLink && (segInfo.RefLinkPart == null || segInfo.RefLinkPart.EndDate.HasValue);
            if (cond)
            {
                row.Visible = false;
            }

            // Goes through each feature column after the link columns. prevFeatures and prevRows
            // are indexed from 0 at the first feature column.
            for (var j = m_maxLinkCol + 1; j < m_grid.ColumnCount; j++)
            {
                var featureTypeCell = row0.Cells[j];
                // Inside a merged row-0 block the cell is a MergedCell, so its owner cell is used
                // to reach the tagged (type, sub-index) pair.
                if (featureTypeCell is MergedCell)
                    featureTypeCell = ((MergedCell)featureTypeCell).OwnerCell;

                var featureFilter = (KeyValuePair<QuadriFeatureTypeItem, int>)featureTypeCell.Tag;
                featureType = featureFilter.Key;

                var featureAttrCell = row.Cells[j];
                var featureCtr = HeaderCellController.GetHeaderController(featureAttrCell) as FeatureHeaderCellController;

                // Returns the display value and sets feature by reference to the feature shown in
                // this column.
                object cellValue = featureCtr.GetFeatureAttrValue(segInfo, featureType, featureFilter.Value, ref feature);

                // For example, with m_maxLinkCol = 5, column 6 maps to feature slot 0 and column 9
                // to slot 3.
                var featureIndex = j - m_maxLinkCol - 1;
                // A cell continues the previous row's run only if it shows the same feature. A
                // link change breaks the run when m_doesNotMergeCellOverLinkSeq is set, and so
                // does any row listed in m_doesnotMergeRowIndexs.
                bool isSameFeature = prevFeatures != null && object.Equals(prevFeatures[featureIndex], feature) && !(m_doesNotMergeCellOverLinkSeq && isLinkChanged) && !m_doesnotMergeRowIndexs.Contains(previousRow);
                if (!isSameFeature)
                {
                    // Only the first row of a run gets a controller in its Tag, and the merge
                    // later covers the rest of the run.
                    var fc = CreateController(null, feature, featureCtr, cellValue);
                    featureAttrCell.Tag = fc;

                    if (prevFeatures != null)
                    {
                        // Closes the previous run in this column, but only if it showed a feature.
                        if (prevFeatures[featureIndex] != null)
                            MergeCell(j, prevRows[featureIndex], j, previousRow - 1, m_mergedColor);

                        // The new run starts at this row. When prevFeatures is null, no tracking
                        // or merging happens and every row gets its own controller.
                        prevFeatures[featureIndex] = feature;
                        prevRows[featureIndex] = previousRow;
                    }
                }

            }

        }
        #endregion
    }
}
