/*
 * Describes one summarized quantity for a feature and its sheet, column and row position, with a
 * comparer that orders such records by sheet index and then column index.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    public class SummaryQuantityInfo
    {
        public SummaryQuantityInfo()
        {
            FeatureId = 0;
            SheetIndex = 0;
            ColumnIndex = 0;
            RowIndex = 0;
            QuantityOfGeometry = 0.0;
            SummaryQauntitySegments = 0.0;
            QFuncName = "";
            FeatureName = "";
            FeatureTypeName = "";
        }

        public int FeatureId;
        public int SheetIndex;
        public int ColumnIndex;
        public int RowIndex;
        public double QuantityOfGeometry;
        public double SummaryQauntitySegments;
        public String QFuncName;
        public String FeatureName;
        public String FeatureTypeName;
    }
}

class CompareQuantiyInfo : Comparer<SummaryQuantityInfo>
{
    /// <summary>
    /// Compares SheetIndex first and ColumnIndex only on a tie; RowIndex is ignored, so sheet 1
    /// column 3 against sheet 1 column 3 returns 0 whatever the rows.
    /// </summary>
    public override int Compare(SummaryQuantityInfo value1, SummaryQuantityInfo value2)
    {
        int result = 0;
        if (result == 0)
        {
            result = value1.SheetIndex.CompareTo(value2.SheetIndex);
        }
        if (result == 0)
        {
            result = value1.ColumnIndex.CompareTo(value2.ColumnIndex);
        }
        return result;
    }
}
