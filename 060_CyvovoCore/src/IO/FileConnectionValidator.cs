/*
 * Splits a FileConnection's file name into folder, base name and extension, and writes the parts
 * back as one path whenever Name or LocationName changes. Setting Connection, or passing one to
 * the constructor, re-splits the name. The setters then rebuild FileName as path\name.ext through
 * NotifyChanged, so edits go straight into the connection object shared with the caller.
 */
using System.IO;

namespace Cyvovo.Core.IO
{
    public class FileConnectionValidator : IConnectionValidator
    {
        private FileConnection m_Connection;
        private string m_Name = "";
        private string m_Extension = "";
        private string m_Path = "";

        public FileConnectionValidator()
        {
        }

        public FileConnectionValidator(FileConnection connection) : this()
        {
            m_Connection = connection;
            SplitConnectionStrings(m_Connection);
        }


        public bool Exists()
        {
            if (m_Connection == null)
                return false;
            return File.Exists(m_Connection.FileName);
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                if (value != m_Name)
                {
                    m_Name = value;
                    NotifyChanged();
                }
            }
        }

        public string LocationName
        {
            get { return m_Path; }
            set
            {
                if (value != m_Path)
                {
                    m_Path = value;
                    NotifyChanged();
                }
            }
        }

        public IConnection Connection
        {
            get { return m_Connection; }
            set
            {
                // A connection of any other type becomes null through the as-cast, which clears
                // all three parts.
                m_Connection = value as FileConnection;
                SplitConnectionStrings(m_Connection);
            }
        }


        private void NotifyChanged()
        {
            ConcatenateStrings(m_Connection);
        }


        private void SplitConnectionStrings(FileConnection connection)
        {
            m_Name = "";
            m_Path = "";
            m_Extension = "";
            if (connection == null)
                return;

            string str = connection.FileName;

            // Example: C:\data\model.ifc gives extension ifc, then name model and path C:\data. A
            // name without a dot leaves all parts empty, and one with a dot but no backslash keeps
            // only the extension.
            int index = str.LastIndexOf('.');
            if (index < 0)
                return;
            m_Extension = str.Substring(index + 1);
            str = str.Substring(0, index);

            index = str.LastIndexOf('\\');
            if (index < 0)
                return;
            m_Name = str.Substring(index + 1);
            m_Path = str.Substring(0, index);
        }

        private void ConcatenateStrings(FileConnection connection)
        {
            if (connection == null)
                return;

            // The separators are always written, so an empty path with name model and extension
            // ifc gives \model.ifc.
            string str = string.Format("{0}\\{1}.{2}", m_Path, m_Name, m_Extension);
            connection.FileName = str;
        }
    }
}
