/*
 * Imports a delimited field code text file into a task tree. Apply reads the data rows with
 * ReadFromFile, nests them by code prefix with BuildNodeStructure and chooses or creates a parent
 * folder on the receiving creator. CreateTasks then walks the nodes and writes each row into a new
 * composite task through one shared serializer. AnalyzeFile inspects the first lines beforehand to
 * guess a start line, padding character, column count and detail column names, values of the same
 * kind that Apply takes from FieldCodeTextFileInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.IO.Quadri;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Tools
{
    public class FieldCodeSetFromTextFileApplier : DataApplier
    {
        #region Constants

        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod()
                                                                   .DeclaringType);
        #endregion

        #region IDataApplier Members

        /// <summary>
        /// Returns silently when data carries no file or the receiver is not a task creator; only a
        /// file missing on disk is raised as an error.
        /// </summary>
        public override void Apply(object data, object receiver)
        {
            FieldCodeTextFileInfo fieldCodeTextFileInfo = data as FieldCodeTextFileInfo;
            FileInfo              file = fieldCodeTextFileInfo?.FileInfo;
            if (file == null)
            {
                return;
            }

            ITaskCreator creator = receiver as ITaskCreator;
            if (creator == null)
            {
                return;
            }

            if (!file.Exists)
            {
                throw new ArgumentException($"File not found [{file}]", nameof(data));
            }

            // read the file and create the node structure
            List<FieldCodeNode> rootNodes = BuildNodeStructure(ReadFromFile(file, fieldCodeTextFileInfo.LineNumberToStartAt, fieldCodeTextFileInfo.CodePaddingCharacter,  fieldCodeTextFileInfo.NumColumn));

            // Without a template, the creator gets a new field code set root named after the file;
            // an existing template is reused as the parent and must be a folder.
            ITaskFolder parentTask;
            if (creator.TemplateTaskDefinition == null)
            {
                string rootTaskName = Path.GetFileNameWithoutExtension(file.Name);
                parentTask          = CreateRootTask(creator, rootTaskName);
            }
            else
            {
                parentTask = creator.TemplateTaskDefinition as ITaskFolder;
                if (parentTask == null)
                    throw new ArgumentException("Template Task Definition is not a Composite",
                                                nameof(receiver));
            }

            // Suggest the file name
            creator.SuggestTaskName(Path.GetFileNameWithoutExtension(file.Name));

            // One serializer instance serves every task created in the recursion below.
            FieldCodeTaskSerializer fcSerializer = new FieldCodeTaskSerializer();

            // Create field code tasks
            CreateTasks(parentTask, rootNodes, fcSerializer);
        }

        /// <summary>
        /// Works depth-first: each node becomes a composite task under parentTask, and its children
        /// are then created under that new task.
        /// </summary>
        static void CreateTasks(ITaskFolder parentTask, IEnumerable<FieldCodeNode> nodes,
                                FieldCodeTaskSerializer fcSerializer)
        {
            foreach (FieldCodeNode child in nodes)
            {
                var childTask = parentTask.CreateCompositeTaskDefinition
                    (fcSerializer.Definition, child.Data.ToString());

                // All property writes for this node sit between Initialize and Uninitialize, and
                // the recursion runs only afterwards, because it calls Initialize on the same
                // serializer for each child.
                fcSerializer.Initialize(childTask);

                fcSerializer.Code = child.Data.Code;

                if (child.Data.SpecificDetails != null)
                {
                    // Details map by position: 0 Scope, 1 Materials, 2 Execution, 3 Testing, 4
                    // Tolerance. Any beyond the fifth are ignored, and with fewer the remaining
                    // properties are not written here.
                    for (int i =0; i < child.Data.SpecificDetails.Count; i++)
                    {
                        switch (i)
                        {
                            case 0: fcSerializer.Scope = child.Data.SpecificDetails[i];
                                    break;
                            case 1: fcSerializer.Materials = child.Data.SpecificDetails[i];
                                    break;
                            case 2: fcSerializer.Execution = child.Data.SpecificDetails[i];
                                    break;
                            case 3: fcSerializer.Testing = child.Data.SpecificDetails[i];
                                    break;
                            case 4: fcSerializer.Tolerance = child.Data.SpecificDetails[i];
                                    break;
                        }
                    }
                }
               
                fcSerializer.CodeDescription = child.Data.CodeDescription;
                // This is null when the row carried no measure.
                fcSerializer.QuantityType = child.Data.Measure?.TypeName;
                fcSerializer.QuantityUnit = child.Data.MeasureUnit;

                fcSerializer.Uninitialize();

                if (child.HasChildren)
                {
                    CreateTasks(childTask, child.Children, fcSerializer);
                }
            }
        }

        /// <summary>
        /// Line numbers start at 1, so lineNumberToStartAt - 1 lines are skipped; a value of 1 or
        /// less skips nothing, and a file shorter than that yields an empty list.
        /// </summary>
        public static List<FieldCodeData> ReadFromFile(FileInfo file, int lineNumberToStartAt, char paddingChar, int numColumn)
        {
            List<FieldCodeData> list = new List<FieldCodeData>();
            using (StreamReader reader = OpenFile(file))
            {
                for (int i = 1; i < lineNumberToStartAt; i++)
                {
                    if (reader.ReadLine() == null)
                    {
                        break;
                    }
                }

                // Starts unset so the first non-blank data row picks the delimiter, which every
                // later row then reuses.
                char delimiter = '\0';
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        list.Add(FieldCodeData.CreateFromTabSeparatedLine(line, paddingChar, numColumn, ref delimiter));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Relies on file order. Each row's parent is found by walking up from the previous row's
        /// node to the nearest ancestor whose stripped code is a prefix of this row's stripped
        /// code; if there is none, the row becomes a root. For 1, 11, 111, 12 this gives 1 with
        /// children 11 and 12, with 111 under 11. An equal code also counts as a prefix, so a
        /// repeated code nests under its first occurrence.
        /// </summary>
        public static List<FieldCodeNode> BuildNodeStructure(List<FieldCodeData> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            FieldCodeNode         current = null;
            List<FieldCodeNode>   rootNodes = new List<FieldCodeNode>();

            foreach (FieldCodeData fcData in data)
            {
                FieldCodeNode newParent = current;

                // Strip of parent codes that are not valid parent
               
                while (newParent != null && !fcData.StrippedCode.StartsWith(newParent.Data.StrippedCode))
                {
                    newParent = newParent.Parent;
                }

                current = new FieldCodeNode(fcData, newParent);

                if (newParent == null)
                {
                    rootNodes.Add(current);
                }
                else
                {
                    newParent.Children.Add(current);
                }
            }

            return rootNodes;
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        public static bool AnalyzeFile(FileInfo file, out int lineNumberToStartAt, out char paddingChar,  
                                              out List<string> specificDetailNames, out int numColumn)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            lineNumberToStartAt = 1;
            paddingChar = '\0';
            specificDetailNames = null;
            numColumn = 0;

            if (!file.Exists)
            {
                return false;
            }

            List<string> lines = new List<string>(10);
            try
            {
                using (StreamReader reader = OpenFile(file))
                {
                    for (int i = 0; i < 10; i++)
                    {
                        var line = reader.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            lines.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.Error($"Unable to read file '{file}'", ex);
                return false;
            }

            if (lines.Count < 5)
            {
                return false;  // Need at least 5 lines
            }

            // Parse the lines
            char delimiter = '\0';
            // Every line is parsed with column count 0, so each row's layout follows its own field
            // count. The delimiter is fixed by the first line inside CreateFieldCode, and this
            // local stays '\0'.
            var codes = new List<FieldCodeData>(10);
            codes = CreateFieldCode(lines, delimiter);

            // A row whose code is Code in any casing is taken as the header: its field count
            // becomes numColumn and its middle columns become the detail names. Without such a
            // row, numColumn stays 0 and specificDetailNames stays null.
            foreach (var item in codes)
            {
                if (string.Compare(item.Code, "Code", true) == 0)
                {
                    numColumn = item.TotalNumberOfField;
                    specificDetailNames = item.SpecificDetails;
                    break;
                }
            }

            // Scans backwards from the last row while code lengths match the last row's. startLine
            // ends at the 1-based position, among the non-blank lines read, of the earliest row in
            // that run, and regularcode becomes that row's code. For code lengths 4, 5, 7, 7, 7
            // the scan stops at the 5 and startLine is 3; if only the last row has its length,
            // startLine stays at the row count.
            int lastFoundLength = -1;

            int startLine = codes.Count;
            string regularcode = string.Empty;

            for (int i = codes.Count - 1; i >= 0; i--)
            {
                var current = codes[i];
                if (current == null)
                {
                    continue;
                }

                var code = current.Code;
                var length = code.Length;

                if (lastFoundLength == -1)
                {
                    lastFoundLength = length;
                }
                else
                {
                    if (length != lastFoundLength)
                    {
                        break;
                    }
                    startLine = i + 1;
                }
                regularcode = code;
            }

            lineNumberToStartAt = startLine;

            if (regularcode.Length <= 0)
            {
                return true;
            }

            // A trailing '0' or any character that is not a letter or digit is taken as padding,
            // e.g. 1200 gives '0' and AB__ gives '_'. A trailing letter or other digit leaves
            // paddingChar as '\0'.
            char lastChar = regularcode[regularcode.Length - 1];

           if ('0' == lastChar || !char.IsLetterOrDigit(lastChar))
           {
                paddingChar = lastChar;
           }

            return true;
        }

        /// <summary>
        /// The delimiter argument is a copy; passing it by ref to each row lets the first row fix
        /// it for the rest of this list only.
        /// </summary>
        static List<FieldCodeData> CreateFieldCode(List<string> lines, char delimiter)
        {
            var codes = new List<FieldCodeData>(10);
            foreach (var line in lines)
            {
                if (line == string.Empty) 
                {
                    continue;
                }
                FieldCodeData data = FieldCodeData.CreateFromTabSeparatedLine(line, (char)0, 0, ref delimiter);
                codes.Add(data);
            }
            return codes;
        }

        /// <summary>
        /// Builds a new task tree with one field code set task under its root and sets that task's
        /// standard to the given name, which Apply passes as the file name. It stores the task and
        /// tree on the creator before returning the task as the parent for the field code tasks.
        /// </summary>
        static ITaskFolder CreateRootTask(ITaskCreator creator, string standard)
        {
            var taskTree = QuadriTaskTree.CreateNew(string.Empty);

            FieldCodeSetTaskSerializer fcsSerializer = new FieldCodeSetTaskSerializer();
            var                        template      = taskTree.Root.CreateCompositeTaskDefinition(fcsSerializer.Definition, fcsSerializer.Definition.Name);

            fcsSerializer.Initialize(template);
            fcsSerializer.Standard = standard;
            fcsSerializer.Uninitialize();

            creator.TemplateTaskDefinition = template;
            creator.TemplateTaskTree = taskTree;

            return template;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The caller owns the returned reader and must dispose it, which also closes the file
        /// stream. A byte order mark, when present, overrides Encoding.Default.
        /// </summary>
        static StreamReader OpenFile(FileInfo file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            FileStream   fileStream   = file.OpenRead();
            StreamReader streamReader = new StreamReader(fileStream, Encoding.Default, true);
            m_Log.Debug($"Field code file '{file.Name}' opened. Encoding: {streamReader.CurrentEncoding}");
            return streamReader;
        }
        #endregion 
    }
}
