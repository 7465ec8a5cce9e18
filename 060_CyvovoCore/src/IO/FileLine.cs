using System.Collections.Generic;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Container for a text line considered as a file entry
    /// </summary>
    public class FileLine
    {
        /// <summary>
        /// Text and Result are independent: changing Text later does not refresh Result.
        /// </summary>
        private string m_Text = "";
        private List<string> m_Result = new List<string>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public FileLine()
        {
        }

        /// <summary>
        /// Creates a FileLine with the text.
        /// The Result will already be set to the line (this will be overwritten later on)
        /// </summary>
        /// <param name="text">The text to give to the file line</param>
        public FileLine(string text)
            :this()
        {
            m_Text = text;
            // Seeding Result with the whole line lets the first format command split it, since the
            // commands split existing Result values rather than Text when any exist.
            m_Result.Add(text);
        }

        /// <summary>
        /// The text that forms the line
        /// </summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        /// <summary>
        /// Gets the result of the format commands
        /// The commands will store their results in here
        /// </summary>
        public List<string> Result
        {
            get { return m_Result; }
        }
    }
}
