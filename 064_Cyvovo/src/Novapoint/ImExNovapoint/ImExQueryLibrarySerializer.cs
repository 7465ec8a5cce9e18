/*
 * Defines the "QueryLibrary" task type, whose only property is a string list of file names.
 * InitializeDefinition registers the m_FileNames definition, and FileNames reads and writes its
 * value through the base helpers keyed by that same definition object.
 */
namespace Cyvovo.Novapoint.ImExNovapoint
{
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.UI;

    public class ImExQueryLibrarySerializer : TaskSerializerBase
    {
        #region Properties

        public static string TaskTypeTag = "QueryLibrary";

        public string FileNames
        {
            get => GetStringProperty(m_FileNames);
            set => SetStringProperty(m_FileNames, value);
        }

        #endregion Properties

        #region Methods

        protected override TaskTypeDefinition InitializeDefinition()
        {
            var propdefs = new TaskPropertyDefinition[] { m_FileNames };
            TaskTypeDefinition def = new TaskTypeDefinition(TaskTypeTag, "Stored Selection", "Collection of imported files", propdefs);
            return def;
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// The task definition and the FileNames accessor share this one instance, so both refer to
        /// the same stored property.
        /// </summary>
        private TaskPropertyDefinition m_FileNames = new TaskPropertyDefinition("FILE_NAMES", "Filenames", TaskPropertyType.StringList);

        #endregion Fields
    }
}
