using System.Collections.ObjectModel;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Container for a filename and associated filename for the script
    /// </summary>
    public class FileScriptPair
    {
        private string m_FileName = "";
        private string m_ScriptName = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public FileScriptPair()
        {
        }

        /// <summary>
        /// Constructor. Initialises this instance with the filenames
        /// </summary>
        /// <param name="filename">The file to script</param>
        /// <param name="scriptname">The script to use with the file</param>
        public FileScriptPair(string filename, string scriptname)
        {
            m_FileName = filename;
            m_ScriptName = scriptname;
        }

        /// <summary>
        /// The file name
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// The script name
        /// </summary>
        public string ScriptName
        {
            get { return m_ScriptName; }
            set { m_ScriptName = value; }
        }
    }

    /// <summary>
    /// A collection of FileScriptPair
    /// </summary>
    public class FileScriptPairCollection : Collection<FileScriptPair>
    {
        /// <summary>
        /// Finds (the first) pair for the filename.
        /// This performs a case insensitive search.
        /// </summary>
        /// <param name="filename">The filename to search for</param>
        /// <returns>The found pair, null if nothing was found</returns>
        public FileScriptPair Find(string filename)
        {
            FileScriptPair found = null;
            foreach (FileScriptPair p in this)
            {
                // The third argument true makes the comparison ignore case, matching how Windows
                // treats file names.
                if(string.Compare(p.FileName, filename, true)==0)
                {
                    found = p;
                    break;
                }
            }
            return found;
        }
    }
}
