namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// What a conversion by <see cref="QuadriConverter"/> is asked to do: the rule file it converts by,
    /// whether the source features it converts are deleted from the source model, and whether (and
    /// where) the tasks holding them are carried over to the destination model.
    /// </summary>
    public class QuadriConverterArgs
    {
        public QuadriConverterArgs(string conversionFile, bool autoDelete)
        {
            ConversionFile = conversionFile;
            AutoDelete = autoDelete;
        }

        /// <param name="convertTasks">True when the tasks of the converted features are carried over.</param>
        /// <param name="firstConversion">True for the first rule file of a run: it starts the simple
        /// geometries file afresh, later ones append to it.</param>
        public QuadriConverterArgs(string conversionFile, bool autoDelete, bool convertTasks, bool firstConversion)
            : this(conversionFile, autoDelete)
        {
            ConvertTasks = convertTasks;
            FirstConversion = firstConversion;
        }

        public QuadriConverterArgs(string conversionFile, bool autoDelete, bool convertTasks, bool firstConversion, string simpleGeometriesTempFileName)
            : this(conversionFile, autoDelete, convertTasks, firstConversion)
        {
            SimpleGeometriesTempFileName = simpleGeometriesTempFileName;
        }

        public QuadriConverterArgs(string conversionFile, bool autoDelete, bool convertTasks, bool firstConversion, string simpleGeometriesTempFileName,
            bool matchTasksByName, bool importTasksToFolder, string folderName)
            : this(conversionFile, autoDelete, convertTasks, firstConversion, simpleGeometriesTempFileName)
        {
            MatchTasksByName = matchTasksByName;
            ImportTasksToFolder = importTasksToFolder;
            FolderName = folderName;
        }

        /// <summary>The conversion rule file.</summary>
        public string ConversionFile { get; set; }

        /// <summary>True when each converted source feature is deleted from the source model.</summary>
        public bool AutoDelete { get; set; }

        /// <summary>True when the tasks of the converted features are carried over to the destination model.</summary>
        public bool ConvertTasks { get; set; }

        /// <summary>False when the source model holds no task to carry over.</summary>
        public bool HasTasksToConvert { get; set; } = true;

        /// <summary>True for the first rule file of a run: the simple geometries file is started afresh.</summary>
        public bool FirstConversion { get; set; }

        /// <summary>The file the outlines of features that get locational attributes are written to.</summary>
        public string SimpleGeometriesTempFileName { get; set; }

        /// <summary>True when a task is merged into the destination task of the same name instead of added beside it.</summary>
        public bool MatchTasksByName { get; set; }

        /// <summary>True when the carried tasks are put into the folder <see cref="FolderName"/>.</summary>
        public bool ImportTasksToFolder { get; set; }

        /// <summary>The task folder the carried tasks are put into.</summary>
        public string FolderName { get; set; }

        /// <summary>True when only the selected tasks (not every task of the source model) are carried over.</summary>
        public bool UseSelection { get; set; }

        /// <summary>True when the conversion follows another one and first lets it settle.</summary>
        public bool StartWithSleep { get; set; }

        /// <summary>The object codes the export writes the converted features by.</summary>
        public ObjectCodeIndexWrapper ObjectCodeIndex { get; set; }

        /// <summary>The projected CRS of the destination model (0: none given).</summary>
        public int DesProjectedCrsCode { get; set; }

        /// <summary>The vertical CRS of the destination model (0: none given).</summary>
        public int DesVerticalCrsCode { get; set; }
    }
}
