/*
 * Parses one delimited text row of a field code listing into an immutable record and wraps records
 * in tree nodes. CreateFromTabSeparatedLine splits the row and maps its columns by their position
 * relative to the column count. It picks the delimiter from the first row it sees and hands it
 * back through the ref parameter, so later rows reuse it. FieldCodeNode links each record to an
 * optional parent and a lazily created child list, so callers can arrange a flat list of records
 * into a hierarchy.
 */
using Cyvovo.Core;
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Holds one row: the raw code, the code with trailing padding removed, the ordered middle
    /// columns, the description, and an optional measure and unit.
    /// </summary>
    public class FieldCodeData
    {
        private FieldCodeData(string code, List<string> specificDetails, string codeDescription, string strippedCode, MeasureUnitConfig.Measure measure, string unit)
        {
            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }

            if (specificDetails == null)
            {
                throw new ArgumentNullException(nameof(specificDetails));
            }

            if (codeDescription == null)
            {
                throw new ArgumentNullException(nameof(codeDescription));
            }
            Code = code;
            SpecificDetails = specificDetails;
            CodeDescription = codeDescription;

            // When no stripped form is given, the raw code stands in, so StrippedCode is never
            // null.
            StrippedCode = strippedCode ?? code;

            Measure = measure;
            MeasureUnit = unit;

            // The factory methods overwrite this through an object initializer with the row's
            // field count; objects built through Create keep 0.
            TotalNumberOfField = 0;
        }

        public static FieldCodeData Create(string code, List<string> specificDetails, string codeDescription, string strippedCode, MeasureUnitConfig.Measure measure, string unit)
        {
            return new FieldCodeData(code, specificDetails, codeDescription, strippedCode, measure, unit);
        }


        /// <summary>
        /// Acts only while delimiter is still 0, so once a row has fixed it, later rows keep it.
        /// The first tab or semicolon wins; if neither occurs, or the first one is the row's first
        /// character (index 0), tab is used.
        /// </summary>
        private static void FindDelimiter(ref char delimiter, string line)
        {
            if (delimiter == 0)
            {
                int index = line.IndexOfAny(new char[] { '\t', ';' });
                if (index > 0) delimiter = line[index];
                else delimiter = '\t';
            }
        }

        public static FieldCodeData CreateFromTabSeparatedLine(string line, char paddingChar, int numColumn, ref char delimiter)
        {
            if (line == null)
               throw new ArgumentNullException(nameof(line));
            if (string.Empty == line)
               throw new ArgumentException("Can not be empty", nameof(line));

            FindDelimiter(ref delimiter, line);
            string[] split = line.Split(delimiter);

            string code = split[0];

            // A non-positive count makes the layout follow this row's own field count; AnalyzeFile
            // parses with 0 because it has no count yet.
            if (numColumn <= 0)
            {
                numColumn = split.Length;
            }

            var specificDetails = new List<string>();  
            
            // Code Template Only
            if (numColumn == 2) 
            {
                // Two columns hold only the code and the description, with no measure or unit.
                return new FieldCodeData(code, specificDetails, split[1], code.TrimEnd(paddingChar), null, null) {TotalNumberOfField = split.Length };
            }
            // Code Template and parent node only
            if (numColumn == 3) 
            {
                specificDetails.Add(split[1]);
                return new FieldCodeData(code, specificDetails, split[2], code.TrimEnd(paddingChar), null, null) { TotalNumberOfField = split.Length };
            }

            // From four columns on, the last three are description, quantity type and unit, and
            // every column between the code and the description is a specific detail. For
            // numColumn 7, details are columns 1 to 3, description 4, type 5 and unit 6; for 4
            // there are no details.
            int codeTemplateColumn = numColumn - 3;
            for (int i = 1; i < codeTemplateColumn; i++)
            {
                specificDetails.Add(split[i]);
            }

            int codeDescriptionCol    = numColumn - 3;
            int quantityTypeCol       = numColumn - 2;
            int quantityUnitCol       = numColumn - 1;

            // Rows shorter than numColumn get an empty description and a null measure or unit
            // instead of an index error.
            string column4 = (codeDescriptionCol > 0) && (split.Length > codeDescriptionCol)
                ? split[codeDescriptionCol]
                : string.Empty;
            
            MeasureUnitConfig.Measure measure = (quantityTypeCol > 0) && (split.Length > quantityTypeCol)
                                              ? MeasureUnitConfig.Instance.ParseQuadriMeasure(split[quantityTypeCol])
                                              : null;

            string quantityUnit = (quantityUnitCol > 0) && (split.Length > quantityUnitCol)
                                ? split[quantityUnitCol]
                                : null;
                        
            // The stripped code drops trailing padding characters, e.g. code 1200 with padding '0'
            // gives 12, which BuildNodeStructure then uses for prefix matching.
            return new FieldCodeData(code, specificDetails, column4, code.TrimEnd(paddingChar), measure, quantityUnit) { TotalNumberOfField = split.Length };
        }

        public string Code { get; }
        public List<string> SpecificDetails { get; }
        public string CodeDescription { get; }
        public string StrippedCode { get; }
        public MeasureUnitConfig.Measure Measure { get; }
        public string MeasureUnit { get; }

        /// <summary>
        /// CreateTasks uses this text as the name of each created task.
        /// </summary>
        public override string ToString()
        {
            return FieldCodeTool.MakeTaskName(Code, CodeDescription);
        }

        /// <summary>
        /// The number of fields the row actually split into, which can differ from numColumn;
        /// AnalyzeFile takes the header row's value as the column count.
        /// </summary>
        public int TotalNumberOfField { get; private set; }
    }

    public class FieldCodeNode
    {
        #region Private members

        List<FieldCodeNode> m_ChildList;
        #endregion

        #region Ctors

        public FieldCodeNode(FieldCodeData data, FieldCodeNode parent)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            Data = data;
            Parent = parent;
        }
        #endregion

        #region Public Properties

        public FieldCodeData Data { get; }

        public FieldCodeNode Parent { get; }

        /// <summary>
        /// Created on first access with room for four entries, so leaf nodes that are only checked
        /// through HasChildren never allocate a list.
        /// </summary>
        public List<FieldCodeNode> Children => m_ChildList ?? ( m_ChildList = new List<FieldCodeNode>(4));

        public bool HasChildren => m_ChildList != null && m_ChildList.Count > 0;
        #endregion
    }
}
