/*
 * Hides grid rows whose stations fall outside a range taken from a grid filter criterion. Create
 * scans a GroupOperator's binary conditions on the start-station and end-station columns. It keeps
 * the lowest start value and the highest end value as limits. RowIsVisiable then shows a row only
 * if its start station is at least the start limit and its end station is at most the end limit.
 * Only each condition's column and value are used; its comparison operator is not read.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	public partial class SectionFilter : IRowFilter
	{
		/// <summary>
		/// If a station column is missing, or both are hidden, this returns true without setting
		/// handled. A null station value passes its limit. Example: with limits 100 to 500, a row
		/// from 120 to 480 shows, one from 80 to 300 is hidden, and one from 200 to 600 is hidden.
		/// </summary>
		bool IRowFilter.RowIsVisiable(GridView grid, int rowHandle, ref bool handled)
		{
			var startSectionCol = grid.Columns[SLRSPositionColumnInfo.StartStation.FieldName];
			if (startSectionCol == null) return true;

			var endSectionCol = grid.Columns[SLRSPositionColumnInfo.EndStation.FieldName];
			if (endSectionCol == null) return true;
			if (!startSectionCol.Visible && !endSectionCol.Visible)
				return true;

			Nullable<double> current_start = null;
			Nullable<double> current_end = null;

			var start = grid.GetRowCellValue(rowHandle, startSectionCol);
			if (start != null)
				current_start = Convert.ToDouble(start);
			var end = grid.GetRowCellValue(rowHandle, endSectionCol);
			if (end != null)
				current_end = Convert.ToDouble(end);

			handled = true;
			if (m_startSection.HasValue && current_start.HasValue
				&& !(current_start.Value >= m_startSection.Value))
			{
				return false;
			}
			if (m_endSection.HasValue && current_end.HasValue)
			{
				return current_end.Value <= m_endSection.Value;
			}
			return true;
		}

		public static SectionFilter Create(CriteriaOperator criteria)
		{
			if (criteria is DevExpress.Data.Filtering.GroupOperator)
			{
				Nullable<double> start_limit = null;
				Nullable<double> end_limit = null;
				foreach (var filter in ((DevExpress.Data.Filtering.GroupOperator)criteria).Operands)
				{
					if (filter is DevExpress.Data.Filtering.BinaryOperator)
					{
						double value;
						var column = ExtractColAndValue(filter as DevExpress.Data.Filtering.BinaryOperator, out value);
						if (String.Equals(column, SLRSPositionColumnInfo.StartStation.FieldName))
						{
							// When several start conditions exist, the lowest wins; for example,
							// 100 and 150 give a start limit of 100.
							if (!start_limit.HasValue || start_limit.Value > value)
								start_limit = value;
						}
						else if (String.Equals(column, SLRSPositionColumnInfo.EndStation.FieldName))
						{
							// When several end conditions exist, the highest wins, keeping the
							// range as wide as possible.
							if (!end_limit.HasValue || end_limit.Value < value)
								end_limit = value;
						}
					}
				}

				// Null comes back when the criterion is not a group or has no usable station
				// condition.
				if (start_limit.HasValue || end_limit.HasValue)
				{
					return new SectionFilter() { m_startSection = start_limit, m_endSection = end_limit };
				}
			}

			return null;
		}

		/// <summary>
		/// The column a "column op value" condition tests, with its value as a number; null when the condition is not
		/// of that form or its value is no number.
		/// </summary>
		private static string ExtractColAndValue(DevExpress.Data.Filtering.BinaryOperator condition, out double value)
		{
			value = double.NaN;
			var property = condition.LeftOperand as DevExpress.Data.Filtering.OperandProperty;
			var operand = condition.RightOperand as DevExpress.Data.Filtering.OperandValue;
			if (property == null || operand == null)
				return null;
			try
			{
				// Invariant culture makes a text value such as "12.5" parse the same under any UI
				// locale.
				value = Convert.ToDouble(operand.Value, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return null;
			}
			catch (InvalidCastException)
			{
				return null;
			}
			return property.PropertyName;
		}

		private Nullable<double> m_startSection = null;
		private Nullable<double> m_endSection = null;
	}
}
