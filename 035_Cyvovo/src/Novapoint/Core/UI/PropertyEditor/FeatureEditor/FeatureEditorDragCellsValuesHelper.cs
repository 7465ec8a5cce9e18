/*
 * Copies the value of a dragged source cell into every selected cell of the feature editor grid as
 * a single edit. It uses the inherited View and SourceGridCell. CopyCellsValues opens a
 * transaction on the editor's model and passes each selected row through the editor's data
 * populator, first to validate it and then to write it. When a row cannot take the attribute
 * directly, it creates a property-set feature of the column's extended type and writes the value
 * into a new row. Afterwards the editor is either reloaded, if rows were added, or the view is
 * just refreshed.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	public class FeatureEditorDragCellsValuesHelper : DragCellsValuesHelper
	{
		private readonly FeatureEditorControl m_featureEditor;

		public FeatureEditorDragCellsValuesHelper(SelectedCellsBorderHelper selectedCellsHelper, FeatureEditorControl control) : base(selectedCellsHelper)
		{
			m_featureEditor = control;
		}

		protected override void CopyCellsValues()
		{
			var model = m_featureEditor.Features?.Model;
			// Nothing is copied unless the transaction manager agrees to begin the edit. The
			// finally block then always calls the matching EndEdit, even if a row write throws.
			if (TransactionManager.Ins.BeginEdit(m_featureEditor, model, Resources.DragToCopy))
			{
				bool regenerateFeatures = false;
				try
				{
					var logger = UserLogManager.GetLogger("DragToCopy");
					// Flags that model changes come from this editor while they happen. The flag
					// is cleared again as the last step of the finally block.
					m_featureEditor.ObjModifiedByThisEditor = true;
					model.BeginUpdate();

					// The source value is read once, so every target row receives the same value.
					var srcValue = View.GetRowCellValue(SourceGridCell.RowHandle, SourceGridCell.Column);
					var selCells = View.GetSelectedCells();
					var populator = m_featureEditor.DataPopulator;
					var rows = new List<object>(selCells.Length);
					// Duplicate rows are not removed. Several selected cells in one row add that
					// row several times, so it is validated and written once per cell.
					foreach (var gridCell in selCells)
					{
						var row = View.GetRow(gridCell.RowHandle);
						rows.Add(row);
					}
					
					var dragCol = SourceGridCell.Column;

					foreach (var row in rows)
					{
						var errorMsg = populator.Validate(row, dragCol, srcValue);
						if (errorMsg == null)
						{
							// A false result means the row cannot hold this column's attribute
							// itself. A zero extended feature type means no fallback exists;
							// GroupDataPopulator, for example, always returns 0.
							if (!populator.SetAttribute(row, dragCol, srcValue))
							{
								int typedFeatureType = populator.FindExtentedFeatureTypeForColumn(dragCol, m_featureEditor.SelectedTemplate, model);
								if (typedFeatureType != 0)
								{
									var pset = PropertySetFeatureWrapper.CreatePropertySetFeature(
										populator.GetConcreteFeature(row), typedFeatureType, false);
									if (pset != null)
									{
										var addedRow = populator.AddRow(pset, row);
										addedRow.TrySetMember(dragCol, srcValue);
										regenerateFeatures = true;
									}
								}
							}
						}
						else
						{
							// A row that fails validation is logged and skipped, and the remaining
							// rows are still copied.
							logger.Error(errorMsg);
						}
					}
				}
				finally
				{
					TransactionManager.Ins.EndEdit(m_featureEditor, model);
					model.EndUpdate();

					// A full reload is needed when new property-set rows were added. Otherwise
					// refreshing the view is enough to show the changed values.
					if (regenerateFeatures)
						m_featureEditor.Reload(ReloadReason.ObjectModified);
					else
						View.RefreshData();
					
					m_featureEditor.ObjModifiedByThisEditor = false;
				}
			}
		}

	}
}
