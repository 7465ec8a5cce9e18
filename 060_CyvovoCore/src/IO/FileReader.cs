using System;
using System.Collections.Generic;
using System.IO;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Simple class to open a file and read lines from it
    /// </summary>
    public class FileReader
    {
        #region Members
        private StreamReader m_File;
        private string m_Filename = "";
        private bool m_HasMoreLines = true;
        #endregion

        #region Cleanup and Close
        /// <summary>
        /// Destructor
        /// </summary>
        ~FileReader()
        {
            // Runs on the finalizer thread; Close guards against a null stream so a second call
            // after an explicit Close does nothing.
            Close();
        }

        /// <summary>
        /// Opens a file for read only access
        /// </summary>
        /// <param name="filename">The file to open</param>
        /// <returns>True on success, False on error</returns>
        public bool Open(string filename)
        {
            // Any previously open file is released first, so a failed Open leaves the reader
            // closed with an empty Filename and HasMoreLines false.
            Close();
            if(File.Exists(filename))
            {
                // The file may still vanish or be locked between the Exists check and opening, in
                // which case the StreamReader constructor throws.
                m_File = new StreamReader(filename);
                m_Filename = filename;
                m_HasMoreLines = true;
            }
            return IsOpen;
        }

        /// <summary>
        /// Closes the file
        /// </summary>
        public void Close()
        {
            if(m_File!=null)
            {
                m_File.Close();
                m_File.Dispose();
                m_File = null;
            }
            m_Filename = "";
            m_HasMoreLines = false;
        }

        #endregion
        #region Properties
        /// <summary>
        /// The associated filename
        /// </summary>
        public string Filename
        {
            get { return m_Filename; }
        }

        /// <summary>
        /// Returns true if the file is open
        /// </summary>
        public bool IsOpen
        {
            get { return m_File != null; }
        }
        #endregion
        #region Read
        /// <summary>
        /// Read all lines and return them in a string array
        /// </summary>
        /// <returns>A list of lines</returns>
        /// <exception cref="InvalidOperationException">If the file is not open</exception>
        public List<string> Read()
        {
            List<string> lines = new List<string>();
            if (!IsOpen)
            {
                throw new InvalidOperationException("The file is not open!");
            }
            // Reads to the end from the current position, so lines already taken by ReadLines are
            // not returned again.
            while(!m_File.EndOfStream)
            {
                lines.Add(m_File.ReadLine());
            }
            m_HasMoreLines = false;
            return lines;
        }

        /// <summary>
        /// Reads a number of lines from the file
        /// </summary>
        /// <param name="numLines">The number of lines to read</param>
        /// <returns>A list of read lines. If the the end of file has been reached, the list will have less lines than requested, and <see cref="HasMoreLines"/> will be set to false</returns>
        public List<string> ReadLines(int numLines)
        {
            List<string> lines = new List<string>();
            if (!IsOpen)
            {
                throw new InvalidOperationException("The file is not open!");
            }

            for (int i = 0; i < numLines; ++i)
            {
                // HasMoreLines turns false only when end of stream is hit inside the loop; reading
                // exactly the remaining lines leaves it true until the next call returns an empty
                // list.
                if(m_File.EndOfStream)
                {
                    m_HasMoreLines = false;
                    break;
                }
                lines.Add(m_File.ReadLine());
            }
            return lines;
        }
        #endregion
        #region HasMoreLines
        /// <summary>
        /// Returns true if this reader has more lines to give
        /// </summary>
        public bool HasMoreLines
        {
            get { return m_HasMoreLines; }
        }
        #endregion
    }
}
