/*
 * Copies the values of a one-column grid selection, keeping one value per feature, and pastes them
 * into another one-column selection whose header attribute type can accept them. Create builds the
 * item from the current selection. CanPasteTo and PasteTo both call GetDesAttrTypeIfCanPaste to
 * check the destination column before anything is written. PasteTo converts each value with
 * Convert2Destination, lets the cell controller validate it, and then applies it. When the
 * destination range is longer than the copied list, the copied values are reused in a cycle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Clipboard
{
    public class AttributeValuesInColumnClipboardItem : ClipboardItem
    {
        /// <summary>
        /// Copied cell values in the order of their rows. Create only builds an item after
        /// collecting at least one value.
        /// </summary>
        protected List<object> m_srcValues = null;
        /// <summary>
        /// Attribute type of the source column's header. It decides which destination columns are
        /// compatible and how each value is converted.
        /// </summary>
        private QuadriAttributeType m_srcType = null;

        public AttributeValuesInColumnClipboardItem(List<object> srcValues, QuadriAttributeType srcType)
        {
            m_srcType = srcType;
            m_srcValues = srcValues;
        }

        /// <summary>
        /// Continuous sources paste into Continuous or Discrete columns. Generic and Textual
        /// sources paste into any column. Options sources paste only into a column with the same
        /// attribute type id. Any other source needs exactly the same value type.
        /// </summary>
        public static bool CanCopyValue(QuadriAttributeType srcType, QuadriAttributeType desType)
        {
            QuadriAttributeValueType srcValueType = srcType.ValueType;
            QuadriAttributeValueType desValueType = desType.ValueType;
            switch (srcValueType)
            {
                case QuadriAttributeValueType.Continuous:
                    return desValueType == QuadriAttributeValueType.Continuous || 
                        desValueType == QuadriAttributeValueType.Discrete;
                case QuadriAttributeValueType.Generic:
                case QuadriAttributeValueType.Textual:
                    return true;
                case QuadriAttributeValueType.Options:
                    return srcType.Id == desType.Id;
            }
            return srcValueType == desValueType;
        }

        /// <summary>
        /// Create refuses to copy columns of Binary, Geometry or Reference value type.
        /// </summary>
        public static bool SupportCopyOfType(QuadriAttributeValueType src)
        {
            return src != QuadriAttributeValueType.Binary && src != QuadriAttributeValueType.Geometry &&
                src != QuadriAttributeValueType.Reference;
        }

        /// <summary>
        /// A value whose types already match is returned unchanged. A Continuous source becomes a
        /// double and a Textual or Generic source becomes its string, so Textual "12" pasted into a
        /// Continuous column arrives as the string "12" and the destination's Validate decides
        /// whether to accept it. Every other mismatched pair yields null, and PasteTo skips such a
        /// cell.
        /// </summary>
        public static object Convert2Destination(object srcVal, QuadriAttributeValueType src, QuadriAttributeValueType des)
        {
            if (src == des)
                return srcVal;
            switch (src)
            {
                case QuadriAttributeValueType.Continuous:
                    return System.Convert.ToDouble(srcVal);
                case QuadriAttributeValueType.Textual:
                case QuadriAttributeValueType.Generic:
                    return srcVal.ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns the destination header's attribute type, or null when the selection spans more
        /// than one column, the header cell has no header controller, the source type cannot be
        /// copied into it, or the first selected cell has no feature owning that attribute. The out
        /// values come straight from the selection range.
        /// </summary>
        private QuadriAttributeType GetDesAttrTypeIfCanPaste(DataGridViewEx grid, IEditor editor, out int startRow, out int endRow,
            out int col)
        {
            int minCol  = 0;
            if (!grid.GetSelectionRange(out startRow, out endRow, out col, out minCol))
            {
                return null;
            }

            // Both column bounds of the selection must be equal, so only a single-column selection
            // passes.
            if (col != minCol) // Paste feature into one column only
                return null;

            // The editor supplies the index of the header row, and the header cell's Tag carries
            // the column's attribute type.
            DataGridViewRow headerRow = grid.Rows[editor.AttributeHeaderRowIndex];
            FeatureAttributeHeaderCellController headerCellCtrl = headerRow.Cells[col].Tag as FeatureAttributeHeaderCellController;
            if (headerCellCtrl == null || !CanCopyValue(m_srcType, headerCellCtrl.AttrType))
            {
                return null;
            }

            // Only the first selected row is checked here. PasteTo filters the later rows one by
            // one.
            FeatureAttributeCellController cell = grid[col, startRow].Tag as FeatureAttributeCellController;
            if (cell == null || cell.Feature == null)
            {
                return null;
            }

            if (cell.Feature.FeatureType.AttributeTypes.Find(headerCellCtrl.AttrType.Id) == null)
            {
                return null;
            }

            return headerCellCtrl.AttrType;
        }

        public override bool CanPasteTo(DataGridViewEx grid, IEditor editor)
        {
            int startRow, endRow, col;
            // The row and column bounds are discarded here. Only whether a destination type was
            // found matters.
            return GetDesAttrTypeIfCanPaste(grid, editor, out startRow, out endRow, out col) != null;
        }

        public override bool PasteTo(DataGridViewEx grid, IEditor editor, bool isOverride = false)
        {
            int startRow, endRow, col;
            var desAttrType = GetDesAttrTypeIfCanPaste(grid, editor, out startRow, out endRow, out col);
            if (desAttrType == null)
                return false;

            // A one-row selection pastes downward for as many rows as there are values, clipped to
            // the grid. For example, start row 5, 3 values and 20 rows give endRow 8, so rows 5 to
            // 7 are filled. Rows without a feature still use up part of that span, so fewer values
            // may land. A multi-row selection fills the whole selection.
            if(startRow == endRow)
            {
                endRow += m_srcValues.Count;
                if (endRow > grid.RowCount)
                    endRow = grid.RowCount;            
            }
            else
                ++endRow;//for loop exclusive endRow so add more 1 item

            int srcValueIdx = 0;
            // Rows with no feature controller, or whose feature lacks the destination attribute,
            // are skipped without using up a source value.
            for (int rowIdx = startRow; rowIdx < endRow; ++rowIdx)
            {
                var cell = grid[col, rowIdx];
                var featAttrCellCtrl = cell.Tag as FeatureAttributeCellController;
                if (featAttrCellCtrl == null || featAttrCellCtrl.Feature == null)
                    continue;

                if (featAttrCellCtrl.Feature.FeatureType.AttributeTypes.Find(desAttrType.Id) == null)
                    continue;

                object srcValue = m_srcValues[srcValueIdx];
                object desValue = Convert2Destination(srcValue, m_srcType.ValueType, desAttrType.ValueType);
                if (desValue != null && featAttrCellCtrl.Validate(cell, desValue))
                {
                    featAttrCellCtrl.SetCellValue(desValue);
                    featAttrCellCtrl.Apply(cell);
                    // The index moves on only after a successful paste and wraps around the list.
                    // Two values A and B over five accepted rows paste as A, B, A, B, A. A value
                    // that fails validation is retried on the next row.
                    srcValueIdx = ++srcValueIdx % m_srcValues.Count;
                }
            }
            // Returns true once the destination column passed its checks, even if no cell was
            // changed.
            return true;
        }

        /// <summary>
        /// Builds an item from a one-column selection whose header type can be copied. It reads the
        /// rows from startRow to endRow inclusive, skipping null cells and cells without a feature,
        /// and returns null if nothing was collected.
        /// </summary>
        public static AttributeValuesInColumnClipboardItem Create(DataGridViewEx grid, IEditor editor)
        {
            int startRow, endRow, col, minCol;
            if (!grid.GetSelectionRange(out startRow, out endRow, out col, out minCol))
            {
                return null;
            }

            if (col != minCol)
                return null;

            DataGridViewRow headerRow = grid.Rows[editor.AttributeHeaderRowIndex];
            FeatureAttributeHeaderCellController headerCellCtrl = headerRow.Cells[col].Tag as FeatureAttributeHeaderCellController;
            if (headerCellCtrl == null || !SupportCopyOfType(headerCellCtrl.AttrType.ValueType))
                return null;

            // The capacity is only a hint, since the inclusive loop can add one more value than
            // endRow - startRow.
            List<object> srcValues = new List<object>(endRow - startRow);
            HashSet<QuadriFeatureItem> processedFeatures = new HashSet<QuadriFeatureItem>();
            for (int rowIdx = startRow; rowIdx <= endRow; ++rowIdx)
            {
                var cell = grid[col, rowIdx];
                if (cell.Value == null)
                    continue;

                var featAttrCellCtrl = cell.Tag as FeatureAttributeCellController;
                if (featAttrCellCtrl == null || featAttrCellCtrl.Feature == null)
                    continue;

                // HashSet.Add returns false for a feature already seen, so only the topmost
                // non-null value of each feature is kept.
                if(processedFeatures.Add(featAttrCellCtrl.Feature))
                    srcValues.Add(cell.Value);
            }

            if (srcValues.Count == 0)
                return null;
            return new AttributeValuesInColumnClipboardItem(srcValues, headerCellCtrl.AttrType);
        }
    }
}
