using System;
using System.Collections.Generic;
using System.IO;

namespace PriveLiaClassLibrary.PointCloudImport
{
    /// <summary>
    /// Opens a point file and reads its lines.
    /// </summary>
    public class FileReader
    {
        private StreamReader m_File;

        /// <summary>
        /// Opens a file for reading; false when it does not exist.
        /// </summary>
        public bool Open(string filename)
        {
            Close();
            if (File.Exists(filename))
                m_File = new StreamReader(filename);
            return m_File != null;
        }

        /// <summary>
        /// Reads every line left in the file, then closes it.
        /// </summary>
        /// <exception cref="InvalidOperationException">If the file is not open</exception>
        public List<string> Read()
        {
            if (m_File == null)
                throw new InvalidOperationException("The file is not open!");
            List<string> lines = new List<string>();
            while (!m_File.EndOfStream)
                lines.Add(m_File.ReadLine());
            Close();
            return lines;
        }

        private void Close()
        {
            if (m_File != null)
            {
                m_File.Dispose();
                m_File = null;
            }
        }
    }
}
