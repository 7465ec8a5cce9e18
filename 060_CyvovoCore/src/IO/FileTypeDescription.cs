using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// A class to provide information about a file type
    /// This is mostly used for Open/SaveFile dialog usage to provide
    /// file type filters
    /// </summary>
    public class FileTypeDescription
    {
        private string m_Name = "";
        private List<string> m_Extensions = new List<string>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public FileTypeDescription()
        {
        }

        /// <summary>
        /// Constructor with the name of the type
        /// </summary>
        /// <param name="name">Name of the file type</param>
        public FileTypeDescription(string name)
            :this()
        {
            m_Name = name;
        }

        /// <summary>
        /// Constructor with the name of the file type
        /// </summary>
        /// <param name="name">Name of the file type</param>
        /// <param name="extension">Extension for the file type</param>
        public FileTypeDescription(string name, string extension)
            : this(name)
        {
            // Extensions are expected with their leading dot, since the filter prefixes only an
            // asterisk, e.g. ".csv" becomes "*.csv".
            m_Extensions.Add(extension);
        }

        /// <summary>
        /// The name of the file type
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// A collection of extension for this file type
        /// </summary>
        public List<string> Extensions
        {
            get { return m_Extensions; }
        }

        /// <summary>
        /// Create a filter string from the name of the described file type
        /// and the associated extensions
        /// </summary>
        /// <returns>A filter string</returns>
        public string CreateFilterString()
        {
            string extensions = "";

            for(int i=0; i<m_Extensions.Count; ++i)
            {
                // The last extension gets no trailing semicolon, e.g. ".txt" and ".csv" give
                // "*.txt;*.csv".
                if(i==(m_Extensions.Count-1))
                {
                    extensions += string.Format("*{0}",m_Extensions[i]);
                }
                else
                {
                    extensions += string.Format("*{0};",m_Extensions[i]);
                }
            }

            // Produces the description and pattern pair a dialog filter needs, e.g. "Text
            // (*.txt;*.csv)|*.txt;*.csv"; with no extensions the pattern part is empty.
            return string.Format("{0} ({1})|{1}", Name, extensions);
        }

        /// <summary>
        /// Check to see if an extension is supported by this instance
        /// </summary>
        /// <param name="extension">The extension to check</param>
        /// <returns>True if the extension is supported, False otherwise</returns>
        public bool IsExtensionSupported(string extension)
        {
            if (string.IsNullOrEmpty(extension))
                return false;

            foreach(string e in m_Extensions)
            {
                // Comparison ignores case, and the stored form includes the dot, so callers must
                // pass ".csv" rather than "csv".
                if(string.Compare(e,extension,true)==0)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// A collection of FileTypeDescription
    /// </summary>
    public class FileTypeDescriptionCollection : Collection<FileTypeDescription>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FileTypeDescriptionCollection()
        {
        }

        /// <summary>
        /// Extracts all the filters from all the file type description in this collection
        /// and returns the full filter string
        /// </summary>
        /// <returns>A filter string usable with OpenFileDialog etc</returns>
        public string AsFileDlgFilter()
        {
            string filter = "";
            foreach(FileTypeDescription f in this)
            {
                // Pairs are joined with "|"; the trailing one is removed below so the dialog does
                // not see an empty extra entry.
                filter += f.CreateFilterString() + "|";
            }
            // An empty collection yields an empty string rather than a lone separator.
            if(filter.Length>0)
            {
                filter = filter.Substring(0, filter.Length - 1);
            }
            return filter;
        }

    }
}
