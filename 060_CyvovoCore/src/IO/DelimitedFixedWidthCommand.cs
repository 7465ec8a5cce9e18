using System.Collections.Generic;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// A fixed width format script command, handles how fixed width
    /// values are organised in the file
    /// </summary>
    public class DelimitedFixedWidthCommand : FormatCommandBase
    {
        #region Member variables
        /// <summary>
        /// Width of 10 is the default when none is given or the XML holds no valid width.
        /// </summary>
        private int m_Width = 10;
        #endregion
        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        public DelimitedFixedWidthCommand()
        {
        }

        /// <summary>
        /// Constructor, initialises the field with the width
        /// </summary>
        /// <param name="width">The fixed width</param>
        public DelimitedFixedWidthCommand(int width)
            :this()
        {
            m_Width = width;
        }
        #endregion
        #region IFileScriptCommand members
        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="content">The content to parse</param>
        public override void Execute(FileContent content)
        {
            // Check the content
            if (content == null)
                return;

            foreach (FileLine l in content)
            {
                // If there already are some values, break them up...
                if (l.Result.Count>0)
                {
                    List<string> newvalues = new List<string>();
                    foreach (string s in l.Result)
                    {
                        // Each existing value is split on its own, so fixed widths restart at the
                        // start of each column produced by an earlier command.
                        List<string> splitted = SplitString(s, Width);
                        if (splitted.Count>0)
                            newvalues.AddRange(splitted);
                    }

                    // If every value was empty, the old Result is kept unchanged instead of being
                    // cleared to nothing.
                    if (newvalues.Count>0)
                    {
                        l.Result.Clear();
                        l.Result.AddRange(newvalues);
                    }
                }
                else
                {
                    // Otherwise, split the text
                    List<string> splitted = SplitString(l.Text, Width);
                    l.Result.AddRange(splitted);
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Splits a string along a fixed width
        /// </summary>
        /// <param name="line">The source text</param>
        /// <param name="width">The width</param>
        /// <returns>A list of split values</returns>
        List<string> SplitString(string line, int width)
        {
            List<string> values = new List<string>();
            string sline = line;
            // A width of zero or less never shortens the string, so this loop would not end;
            // callers must keep Width positive.
            while (sline.Length > width)
            {
                // For "ABCDEFG" with width 3 this yields "ABC", "DEF" and then "G" after the loop;
                // an empty line yields no values.
                values.Add(sline.Substring(0, width));
                sline = sline.Substring(width);
            }
            if (sline.Length > 0)
            {
                values.Add(sline);
            }
            return values;
        }
        #endregion
        #region FileScriptCommandBase overrides
        /// <summary>
        /// The command's name
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.ScriptCommandName_FixedWidthSeparator; }
        }

        /// <summary>
        /// Converts this instance to a string
        /// </summary>
        /// <returns>This instance as a string</returns>
        public override string ToString()
        {
            // The width is shown only while the command is attached to a script.
            if (Script != null)
                return string.Format("{0} : {1}", base.ToString(), Width);
            return base.ToString();
        }

        /// <summary>
        /// Creates a copy of this instance
        /// </summary>
        /// <returns>A copy of this instance</returns>
        public override FormatCommandBase Clone()
        {
            return new DelimitedFixedWidthCommand(Width);
        }
        #endregion
        #region Public members
        /// <summary>
        /// The fixed width value
        /// </summary>
        public int Width
        {
            get {return m_Width;}
            set
            {
                // Only a real change raises the notification, so setting the same width again does
                // not mark the script changed.
                if(value!=m_Width)
                {
                    m_Width = value;
                    NotifyChanged();
                }
            }
        }
        #endregion
    }
}
