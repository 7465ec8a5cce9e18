/*
 * Copies the focused grid cell's value to the Windows clipboard as text, and pastes clipboard text
 * into the selected cells of a feature editor grid. Pasting first groups the selected cells by
 * column. It keeps only editable columns whose row maps to a feature that CanEditServerFeature
 * accepts, then converts the text once per column to that column's value type or legal value. Each
 * row is then checked, validated and written through the data populator inside a paste transaction
 * and a model update, and the grid is reloaded or refreshed afterwards. CanCopy and CanPaste apply
 * the same tests the commands use, so the UI can enable them.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using DevExpress.XtraGrid;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    public static class ClipbboardUtils
    {
        /// <summary>
        /// Copying is possible whenever the focused cell holds a value; a null value disables it.
        /// </summary>
        public static bool CanCopy(GridView view)
        {
            return view.FocusedValue != null;
        }

        public static void Copy(GridView view)
        {
            object focus = view.FocusedValue;

            if (focus != null)
                Copy(focus);
        }

        /// <summary>
        /// Only the value's ToString text is stored, so pasting always starts from a string rather
        /// than a typed object.
        /// </summary>
        public static void Copy(object value)
        {
            System.Windows.Forms.Clipboard.SetText(value.ToString()); 
        }
        /// <summary>
        /// Builds a map from each column to the row handles to paste into. With a cell selection
        /// every selected cell counts; with none, only the focused cell is used. A cell is dropped
        /// when its column is read-only, its row yields no concrete feature, or
        /// CanEditServerFeature rejects that feature, so the map can be empty but is never null.
        /// Example: cells in rows 2 and 5 of column A and row 2 of column B give {A: [2, 5], B:
        /// [2]}.
        /// </summary>
        public static Dictionary<GridColumn, List<int>> GetSelectedCellByRows(GridView view, DataPopulator dataPopulator)
        {
            Dictionary<GridColumn, List<int>> result = new Dictionary<GridColumn, List<int>>();
            GridCell[] cells = view.GetSelectedCells();
            if (cells != null && cells.Length != 0)
            {
                foreach (GridCell cell in cells)
                {
                    if(cell.Column.ReadOnly==false)
                    {
                        Object bo = view.GetRow(cell.RowHandle);
                        QuadriFeatureItem feature = dataPopulator.GetConcreteFeature(bo);

                        if (feature != null && Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc.CanEditServerFeature(feature))
                        {
                            List<int> rows;
                            // Rows of the same column share one list so that PasteTo converts the
                            // clipboard text only once per column.
                            if (!result.TryGetValue(cell.Column, out rows))
                            {
                                rows = new List<int>();
                                result.Add(cell.Column, rows);
                            }
                            rows.Add(cell.RowHandle);
                        }
                    }
                   
                }
            }
            else
            {
                GridColumn col = view.FocusedColumn;
                if (col != null && col.ReadOnly == false)
                {
                    int rowHandle = view.FocusedRowHandle;
                    // A negative row handle does not address a data row, so nothing is pasted
                    // there.
                    if (col != null && rowHandle >= 0)
                    {
                        Object bo = view.GetRow(rowHandle);
                        QuadriFeatureItem feature = dataPopulator.GetConcreteFeature(bo);

                        if (feature != null && Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc.CanEditServerFeature(feature))
                        {
                            List<int> rows = new List<int>(1);
                            rows.Add(rowHandle);
                            result.Add(col, rows);
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Returns the clipboard text, or null when the clipboard holds no text, which callers
        /// treat as nothing to paste.
        /// </summary>
        public static Object GetClipboardData()
        {
            if (System.Windows.Forms.Clipboard.ContainsText())
                return System.Windows.Forms.Clipboard.GetText();

            return null;
        }

        /// <summary>
        /// True only when there is text to paste and at least one target cell survives the same
        /// filtering that PasteTo applies.
        /// </summary>
        public static bool CanPaste(GridView view, DataPopulator dataPopulator)
        {
            if (ClipbboardUtils.GetClipboardData() == null)
                return false;

            return ClipbboardUtils.GetSelectedCellByRows(view, dataPopulator).Count > 0;
        }

        /// <summary>
        /// Turns the pasted value into what the column expects and returns null whenever it cannot,
        /// including for read-only columns or columns without ColumnInfo. For legal-value
        /// attributes the text must equal a legal value's ToString under a case-sensitive compare,
        /// so "Asphalt" does not match "asphalt". Other columns use the TypeDescriptor converter
        /// for the column type, and both an unsupported source type and a conversion exception give
        /// null.
        /// </summary>
        public static object ConvertToDestinationCol(GridColumn col, object srcObj)
        {
            if (col.ReadOnly)
                return null;

            ColumnInfo colInfo = col.Tag as ColumnInfo;
            if (colInfo == null)
                return null;
            AttributeTypeColumnInfo atci = colInfo as AttributeTypeColumnInfo;
            if (atci != null && atci.AttrType.ValueType == QuadriAttributeValueType.LegalValue)
            {
                QuadriAttributeType type = atci.AttrType;
                var legalValues = type.LegalValues;

                string val = srcObj.ToString();
                foreach (QuadriEnumValue legalVal in legalValues)
                {
                    if (String.Compare(legalVal.ToString(), val) == 0)
                        return legalVal;
                }

                return null;
            }
            else
            {
                try
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(colInfo.ColumnType);
                    if (converter.CanConvertFrom(srcObj.GetType()))
                        return converter.ConvertFrom(srcObj);
                }
                catch (Exception)
                {
                    // A malformed string, such as "abc" for an integer column, ends up here, and
                    // the caller then skips the column.
                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns without effect when the clipboard has no text or no cell qualifies. Otherwise
        /// the whole paste runs as one edit named by the Paste resource, and nothing is written if
        /// BeginEdit refuses it.
        /// </summary>
        public static void PasteTo(FeatureEditorControl featureEditor)
        {
            object content = GetClipboardData();

            if (content == null)
                return;

            DataPopulator dataPopulator = featureEditor.DataPopulator;

            GridView view = (GridView)featureEditor.FeatureTable.MainView;

            Dictionary<GridColumn, List<int>> selFeatures = GetSelectedCellByRows(view, dataPopulator);
            if (selFeatures == null || selFeatures.Count == 0)
                return;

            QuadriModel model = featureEditor.Features?.Model;
            
            bool rowModified = false;

            if (Cyvovo.Novapoint.Core.UI.SegmentEditor.TransactionManager.Ins.BeginEdit(featureEditor, model, Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Paste))
            {
                Template selectedTemplate = featureEditor.SelectedTemplate;

                try
                {
                    Cyvovo.Core.Log.IUserLog userLog = Cyvovo.Core.Log.UserLogManager.GetLogger("Paste");

                    // Stays set for the duration of the paste and is cleared in the finally block,
                    // after the model update has ended.
                    featureEditor.ObjModifiedByThisEditor = true;
                    model.BeginUpdate();
                    
                    foreach (KeyValuePair<GridColumn, List<int>> pair in selFeatures)
                    {
                        GridColumn col = pair.Key;
                        object dtsObj = ConvertToDestinationCol(col, content);
                        // A failed conversion skips the whole column with a single warning instead
                        // of warning once per row.
                        if (dtsObj == null)
                        {
                            userLog.WarnFormat(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.CannotSetValueToColumn, content, col.Caption);
                            continue;
                        }

                        foreach (int i in pair.Value)
                        {
                            Object bo = view.GetRow(i);
                            // Editability is checked per row against the selected template,
                            // because rows of the same column can differ.
                            if (!dataPopulator.CanEditCell(bo, col, selectedTemplate))
                            {
                                userLog.WarnFormat(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.CannotSetValueToColumn, content, col.Caption);
                                continue;
                            }

                            string errMsg = dataPopulator.Validate(bo, col, dtsObj);

                            if (errMsg == null)
                            {
                                // When the value cannot be set on the existing row, the populator
                                // looks for an extended feature type for the column. A nonzero
                                // type means a property-set feature is created for the row's
                                // feature, added as a new row, and given the value.
                                if (!dataPopulator.SetAttribute(bo, col, dtsObj))
                                {
                                    int newFT = dataPopulator.FindExtentedFeatureTypeForColumn(col, selectedTemplate, model);
                                    if(newFT != 0)
                                    {
                                        QuadriFeatureItem newFeature = PropertySetFeatureWrapper.CreatePropertySetFeature(dataPopulator.GetConcreteFeature(bo), newFT, false);
                                        if (newFeature != null)
                                        {
                                            RowInfor addRow = dataPopulator.AddRow(newFeature, bo);
                                            addRow.TrySetMember(col, dtsObj);
                                            // Added rows change the grid's row set, so this forces
                                            // a full reload instead of a simple data refresh.
                                            rowModified = true;
                                        }
                                    }
                                }
                            }
                            else
                                userLog.Error(errMsg);
                        }
                    }
                }
                finally
                {
                    // Runs even when a write throws, closing the transaction before the model
                    // update is ended.
                    Cyvovo.Novapoint.Core.UI.SegmentEditor.TransactionManager.Ins.EndEdit(featureEditor, model);
                    if (rowModified)
                        featureEditor.Reload(ReloadReason.ObjectModified);
                    else
                        view.RefreshData();
                    model.EndUpdate();
                    featureEditor.ObjModifiedByThisEditor = false;
                }
            }
        }
    }
}
