using System.Collections.Generic;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// This is the container for the file content
    /// It is a <see cref="List"/> of <see cref="FileLine"/>
    /// </summary>
    public class FileContent : List<FileLine>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FileContent()
        {
        }

        /// <summary>
        /// Copy contructor
        /// </summary>
        /// <param name="content">The content to copy from</param>
        public FileContent(FileContent content)
        {
            // Each copied line gets a fresh Result holding only its raw text, so results of
            // earlier format commands are never carried into the copy.
            foreach (FileLine l in content)
            {
                // Clone only the original text part...
                Add(l.Text);
            }
        }

        /// <summary>
        /// Constructor.
        /// Initialises this class with the lines
        /// </summary>
        /// <param name="lines">List of text lines to give to the content</param>
        public FileContent(List<string> lines)
        {
            AddRange(lines);
        }

        /// <summary>
        /// Creates a clone as a FileContent, containing only the N top and bottom lines
        /// </summary>
        /// <param name="numTopLines">The number of top lines to clone</param>
        /// <param name="numBottomLines">The number of bottom lines to clone</param>
        /// <returns>A FileContent clone</returns>
        public FileContent CloneForPreview(int numTopLines, int numBottomLines)
        {
            FileContent clone = new FileContent();
            // Strictly greater: when top plus bottom equals Count, the else branch runs and still
            // takes every line once, e.g. 3+2 of 5 lines.
            if(numTopLines+numBottomLines > Count)
            {
                // Simple, clone everything...
                foreach (FileLine l in this)
                {
                    clone.Add(l.Text);
                }
            }
            else
            {
                // Clone the top lines
                for (int i=0; i<numTopLines; ++i)
                {
                    if(Count>i)
                        clone.Add(this[i].Text);
                }

                // Clone the bottom lines...
                int startIndex = Count - numBottomLines;
                // With 10 lines, 3 top and 2 bottom, this copies indexes 8 and 9; the overlap case
                // never reaches here because of the Count check above.
                for (int i=startIndex; i<Count; ++i)
                {
                    if (Count > i)
                        clone.Add(this[i].Text);
                }
            }
            return clone;
        }

        /// <summary>
        /// Adds a text line to the file content
        /// </summary>
        /// <param name="line">Text line to add</param>
        public void Add(string line)
        {
            FileLine fline = new FileLine(line);
            base.Add(fline);
        }

        /// <summary>
        /// Add a range of text lines
        /// </summary>
        /// <param name="lines">List of text lines</param>
        public void AddRange(List<string> lines)
        {
            foreach (string s in lines)
            {
                FileLine fline = new FileLine(s);
                base.Add(fline);
            }
        }

        /// <summary>
        /// Finds the highest number of columns
        /// </summary>
        /// <returns>The highest number of result columns of all lines</returns>
        public int FindMaxColumns()
        {
            // Returns 0 for empty content; a freshly added line counts as one column because its
            // Result starts with the raw text.
            int max = 0;
            foreach (FileLine l in this)
            {
                if (l.Result.Count > max)
                {
                    max = l.Result.Count;
                }
            }
            return max;
        }
    }
}
