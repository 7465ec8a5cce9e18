using System;
using System.Collections.Generic;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// A value separator command.
    /// Handle how values in the file are separated
    /// </summary>
    public class DelimitedSeparatorCommand : FormatCommandBase
    {
        #region Member variables
        /// <summary>
        /// The type takes precedence: m_Separator is used only for SeparatorType.Other, so the
        /// default reads as ';' despite the space stored here.
        /// </summary>
        private SeparatorType m_SeparatorType = SeparatorType.Semicolon;
        private char m_Separator = ' ';
        private static char Comma = ',';
        private static char Space = ' ';
        private static char Tab = '\t';
        private static char Semicolon = ';';
        private static char Colon = ':';
        #endregion
        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        public DelimitedSeparatorCommand()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="separatorType">The <see cref="SeparatorType"/></param>
        /// <param name="separator">The actual separator character, used when SeparatorType==SeparatorType.Other</param>
        public DelimitedSeparatorCommand(SeparatorType separatorType, char separator)
            :this()
        {
            m_SeparatorType = separatorType;
            m_Separator = separator;
        }
        #endregion
        #region IFileScriptCommand members
        public override void Execute(FileContent content)
        {
            // Check the content
            if (content == null)
                return;

            foreach (FileLine l in content)
            {
                // If there already are some values, break them up...
                if (l.Result.Count > 0)
                {
                    List<string> newvalues = new List<string>();
                    foreach (string s in l.Result)
                    {
                        // Splitting existing values lets several separator commands be chained,
                        // each breaking up the columns from the one before.
                        List<string> splitted = SplitString(s, Separator);
                        if (splitted.Count > 0)
                            newvalues.AddRange(splitted);
                    }

                    // If every value split into nothing, the previous Result is kept rather than
                    // left empty.
                    if (newvalues.Count>0)
                    {
                        l.Result.Clear();
                        l.Result.AddRange(newvalues);
                    }
                }
                else
                {
                    // Otherwise, split the text
                    List<string> splitted = SplitString(l.Text, Separator);
                    l.Result.AddRange(splitted);
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Splits a string along a separator
        /// </summary>
        /// <param name="line">The source text</param>
        /// <param name="separator">The separator</param>
        /// <returns>A list of values</returns>
        List<string> SplitString(string line, char separator)
        {
            List<string> values = new List<string>();
            string sline = line;
            int nextsep = sline.IndexOf(separator);
            while (nextsep > -1)
            {
                // A leading separator produces an empty first value, e.g. ";a" gives "" and "a".
                values.Add(sline.Substring(0, nextsep));
                sline = sline.Substring(nextsep + 1);

                // Remove duplicated separators...
                while (sline.Length > 0 && sline[0] == separator)
                {
                    sline = sline.Substring(1);
                }

                nextsep = sline.IndexOf(separator);
            }
            // A trailing separator adds no empty final value, so "a;b;" gives "a" and "b".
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
            get { return Properties.Resources.ScriptCommandName_ValueSeparator; }
        }

        /// <summary>
        /// Converts this instance to a string
        /// </summary>
        /// <returns>This instance as a string</returns>
        public override string ToString()
        {
            // The separator is shown only while the command is attached to a script; a tab appears
            // as a literal tab between the quotes.
            if (Script!=null)
                return string.Format("{0} : \' {1} \'",base.ToString(), Separator);
            return base.ToString();
        }

        /// <summary>
        /// Creates a copy of this instance
        /// </summary>
        /// <returns>A copy of this instance</returns>
        public override FormatCommandBase Clone()
        {
            // Passing Separator copies the resolved character, not the stored one, so a clone of a
            // non-Other type holds that type's character.
            return new DelimitedSeparatorCommand(SeparatorType, Separator);
        }

        #endregion
        #region Public Members
        /// <summary>
        /// The separator type
        /// </summary>
        public SeparatorType SeparatorType
        {
            get { return m_SeparatorType; }
            set
            {
                if (value!=m_SeparatorType)
                {
                    m_SeparatorType = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// The actual separator character
        /// </summary>
        public char Separator
        {
            get
            {
                // For every type except Other the stored character is replaced by the type's fixed
                // character.
                char separator = m_Separator;
                switch (m_SeparatorType)
                {
                    case SeparatorType.Space:
                        separator = Space;
                        break;
                    case SeparatorType.Comma:
                        separator = Comma;
                        break;
                    case SeparatorType.Tab:
                        separator = Tab;
                        break;
                    case SeparatorType.Semicolon:
                        separator = Semicolon;
                        break;
                    case SeparatorType.Colon:
                        separator = Colon;
                        break;
                }
                return separator;
            }
            set
            {
                // The compare is against the stored character, not the resolved one, so setting it
                // while the type is not Other changes nothing visible yet still notifies.
                if (value != m_Separator)
                {
                    m_Separator = value;
                    NotifyChanged();
                }
            }
        }
        #endregion
    }
}
