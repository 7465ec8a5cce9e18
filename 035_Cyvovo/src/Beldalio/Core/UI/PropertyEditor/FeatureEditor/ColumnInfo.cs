/*
 * ColumnInfo describes one column of a feature editor grid, identified by a TypeEnum value that
 * drives its field name, caption, value type and how cell values are read. Derived classes can
 * override the virtual members to supply editors, setters and validation. Shared static instances
 * stand for the predefined columns: InitPredefinedCols groups them under band captions,
 * FindPredefined maps an enum value to its instance, and FindBandNameOfPredefined maps an instance
 * back to its band. InitPredefinedCols must run before FindBandNameOfPredefined, which otherwise
 * walks a null list. The static conversion helpers return a formatted error message on failure and
 * null on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.BandedGrid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
	public class ColumnInfo
    {
		/// <summary>
		/// Fixed at construction; FieldName, ValueType, Caption and the base TryGetValue all switch
		/// on it.
		/// </summary>
		public readonly TypeEnum Type;
        public enum TypeEnum
        {
            AttributeType = 0,
            SLRS_StartStation = 1,
            SLRS_EndStation = 2,
            SLRS_LinkSeqName = 3,
            SLRS_Side = 4,
            SLRS_Lane = 5,
            FeatureTypeName = 6,
            FeatureName = 7,
            TaskName = 8
        }

        /// <summary>
        /// Null until InitPredefinedCols runs; each pair holds a band caption and the columns
        /// listed under it.
        /// </summary>
        public static List<KeyValuePair<string, ColumnInfo[]>> PredefinedColInfo;

        /// <summary>
        /// Builds a new list on every call instead of appending, so calling it again does not
        /// duplicate bands.
        /// </summary>
        public static void InitPredefinedCols()
        {
            PredefinedColInfo = new List<KeyValuePair<string, ColumnInfo[]>>();
            PredefinedColInfo.Add(new KeyValuePair<string, ColumnInfo[]>(Resources.Common, new[] { FeatureTypeName, FeatureName}));
            PredefinedColInfo.Add(new KeyValuePair<string, ColumnInfo[]>(Resources.ChainageValues, new ColumnInfo[] { SLRSPositionColumnInfo.StartStation, SLRSPositionColumnInfo.EndStation, SLRSLineNameColumnInfo.LinkSeqName, SLRSLaneColumnInfo.Lanes, SLRSSidePosColumnInfo.Side }));
            PredefinedColInfo.Add(new KeyValuePair<string, ColumnInfo[]>(Resources.TaskGroup, new[] { TaskNameColumnInfo.TaskName }));
        }

        public static readonly ColumnInfo FeatureTypeName = new ColumnInfo(TypeEnum.FeatureTypeName);
        public static readonly ColumnInfo FeatureName = new ColumnInfo(TypeEnum.FeatureName);
        
        /// <summary>
        /// Protected, so outside code reaches the predefined columns only through the shared static
        /// instances, which are compared by reference.
        /// </summary>
        protected ColumnInfo(TypeEnum type)
        {
            Type = type;
        }

        /// <summary>
        /// Returns null for AttributeType and for any value not listed in the switch.
        /// </summary>
        public static ColumnInfo FindPredefined(TypeEnum type)
        {
            switch (type)
            {
                case TypeEnum.FeatureName:
                    return FeatureName;
                case TypeEnum.FeatureTypeName:
                    return FeatureTypeName;
                case TypeEnum.SLRS_StartStation:
                    return SLRSPositionColumnInfo.StartStation;
                case TypeEnum.SLRS_EndStation:
                    return SLRSPositionColumnInfo.EndStation;
                case TypeEnum.SLRS_LinkSeqName:
                    return SLRSLineNameColumnInfo.LinkSeqName;
                case TypeEnum.SLRS_Lane:
                    return SLRSLaneColumnInfo.Lanes;
                case TypeEnum.SLRS_Side:
                    return SLRSSidePosColumnInfo.Side;
                case TypeEnum.TaskName:
                    return TaskNameColumnInfo.TaskName;
            }
            return null;
        }

        /// <summary>
        /// Contains uses default equality, which is reference equality because ColumnInfo does not
        /// override Equals, so only the shared instances match. The first band holding the column
        /// wins; returns null if no band holds it.
        /// </summary>
        public static string FindBandNameOfPredefined(ColumnInfo colInfo)
        {
            foreach (KeyValuePair<string, ColumnInfo[]> pair in PredefinedColInfo)
            {
                if (pair.Value.Contains(colInfo))
                    return pair.Key;
            }
            return null;
        }
        
        /// <summary>
        /// The enum name becomes the field name, e.g. "SLRS_StartStation", so columns of the same
        /// Type share a field name unless a derived class overrides this.
        /// </summary>
        public virtual string FieldName {get { return Type.ToString(); }}

        public virtual bool ReadOnly { get { return true; } }

        /// <summary>
        /// Start and end stations are unbound decimal columns; every other type is a string.
        /// </summary>
        public virtual DevExpress.Data.UnboundColumnType ValueType
        {
            get
            {
                switch (Type)
                {
                    case TypeEnum.SLRS_StartStation:
                    case TypeEnum.SLRS_EndStation:
                        return DevExpress.Data.UnboundColumnType.Decimal;
                    default:
                        return DevExpress.Data.UnboundColumnType.String;
                }
            }
        }
        public virtual Type ColumnType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Null means the grid gets no custom repository editor for this column.
        /// </summary>
        public virtual RepositoryItem CreateEditor() { return null; }

        /// <summary>
        /// Only four types have captions here; the rest get an empty string unless overridden.
        /// </summary>
        public virtual string Caption
        {
            get
            {
                switch (Type)
                {
                    case TypeEnum.SLRS_EndStation:
                        return Resources.ToStation;
                    case TypeEnum.SLRS_StartStation:
                        return Resources.FromStation;
                    case TypeEnum.FeatureName:
                        return Resources.FeatureNameCol;
                    case TypeEnum.FeatureTypeName:
                        return Resources.FeatureTypeNameCol;
                    default:
                        return string.Empty;
                }
            }
        }
    
        /// <summary>
        /// No-op in the base class.
        /// </summary>
        public virtual void InitEditor(RowInfor f, BaseEdit activeEditor, DataPopulator dataPopulator, DevExpress.XtraGrid.Columns.GridColumn col, Template template)
        {
        }
        
        /// <summary>
        /// Returns true only when a value was produced. For FeatureTypeName the external row's
        /// feature takes precedence over the row's own feature.
        /// </summary>
        public virtual bool TryGetValue(RowInfor row, ref object result)
        {
            switch (Type)
            {
                case TypeEnum.FeatureName:
                    return GetFeaturesName(row, ref result);
                case TypeEnum.FeatureTypeName:
                    if (row.ExternalOf != null)
                        result = row.ExternalOf.Feature.FeatureTypeName;
                    else
                        result = row.Feature.FeatureTypeName;
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Names the ExternalOf feature when one is set, otherwise the row's own feature.
        /// </summary>
        private string GetFeatureName(RowInfor row)
        {
            if (row.ExternalOf != null)
                return ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(row.ExternalOf.Feature);
            else
                return ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(row.Feature);
        }

        /// <summary>
        /// Merges the names of a row and its grouped rows into one string. With delimiter '|',
        /// names "A|1|x" and "A|2|x" give: part 0 "A" equals "A"; part 1 "1" differs from "2",
        /// giving "1-2"; part 2 "x" matches; result "A|1-2|x". A row with no group just gets its
        /// own name.
        /// </summary>
        public bool GetFeaturesName(RowInfor row, ref object result)
        {
            if (row.RowInGroup == null || row.RowInGroup.Count == 0)
            {
                result = GetFeatureName(row);
            }
            else
            {
                List<string> resultStrList = new List<string>(row.RowInGroup.Count + 1);
                resultStrList.Add(GetFeatureName(row));
                foreach (RowInfor rif in row.RowInGroup)
                    resultStrList.Add(GetFeatureName(rif));
                List<string[]> nameParts = new List<string[]>(resultStrList.Count);
                int totalParts = -1;
                char[] delimitter = new char[] { ',' };
                // The delimiter is chosen from the first name only: '|' if it contains one,
                // otherwise ','.
                if (resultStrList[0].IndexOf('|') >= 0)
                    delimitter[0] = '|';
                foreach (string resultStr in resultStrList)
                {
                    string[] resultParts = resultStr.Split(delimitter, StringSplitOptions.RemoveEmptyEntries);
                    // Any name with one part or none (empty parts are dropped) means there is
                    // nothing to merge part by part, so the full names are joined with ", ".
                    if (resultParts.Length <= 1)
                    {
                        result = string.Join(", ", resultStrList);
                        return true;
                    }
                    // Names with differing part counts also fall back to the plain ", " join.
                    if (totalParts < 0)
                        totalParts = resultParts.Length;
                    else if (totalParts != resultParts.Length)
                    {
                        result = string.Join(", ", resultStrList);
                        return true;
                    }
                    nameParts.Add(resultParts);
                }
                // All names have the same number of parts.
                System.Text.StringBuilder mergedName = new System.Text.StringBuilder();
                string[] firstNameParts = nameParts[0];
                for (int i = 0; i < totalParts; ++i)
                {
                    string firstPart = firstNameParts[i];
                    if (mergedName.Length > 0)
                        mergedName.Append(delimitter[0]);
                    mergedName.Append(firstPart);
                    for (int ri = 1; ri < nameParts.Count; ++ri)
                    {
                        string restPart = nameParts[ri][i];
                        // Culture-sensitive, case-sensitive comparison. Every differing later name
                        // is appended, even repeats: parts "1", "2", "2" give "1-2-2".
                        if (string.Compare(restPart, firstPart) != 0)
                        {
                            // Join names together
                            mergedName.Append('-');
                            mergedName.Append(restPart);
                        }
                    }
                }
                result = mergedName.ToString();
            }
            return true;
        }

        /// <summary>
        /// The base class accepts no edits.
        /// </summary>
        public virtual bool TrySetValue(RowInfor row, object value)
        {
            return false;
        }

        public override string ToString()
        {
            return FieldName;
        }

        /// <summary>
        /// Null means the value is valid.
        /// </summary>
        public virtual string Validate(RowInfor f, object value)
        {
            return null;
        }

        /// <summary>
        /// int, double and decimal are converted directly; anything else is parsed from its
        /// ToString text. A null value throws when ToString is called.
        /// </summary>
        public static string ConvertToDouble(object value, out double dVal)
        {
            if (value is int)
                dVal = (int)value;
            else if (value is double)
                dVal = (double)value;
            else if (value is decimal)
                dVal = (double)(decimal)value;
            else if (!double.TryParse(value.ToString(), out dVal))
                return string.Format(Resources.StringIsNotANumber, value);
            return null;
        }

        /// <summary>
        /// Only boxed int converts directly, so a double such as 3.5 is parsed from its text and
        /// reported as not a number.
        /// </summary>
        public static string ConvertToInt(object value, out int iVal)
        {
            if (value is int)
                iVal = (int)value;
            else if (!int.TryParse(value.ToString(), out iVal))
                return string.Format(Resources.StringIsNotANumber, value);
            return null;
        }

        /// <summary>
        /// A DateTime is used as is; any other value is parsed from its ToString text.
        /// </summary>
        public static string ConvertToDateTime(object value, out DateTime dtVal)
        {
            if (value is DateTime)
                dtVal = (DateTime)value;
            else if (!DateTime.TryParse(value.ToString(), out dtVal))
                return string.Format(Resources.StringIsNotADateTime, value);
            return null;
        }
    }
    }
