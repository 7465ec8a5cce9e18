namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Removes a column from all results
    /// </summary>
    public class RemoveColumnCommand : FormatCommandBase
    {
        #region Member variables
        private int m_Column = 0;
        #endregion
        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        public RemoveColumnCommand()
        {
        }

        /// <summary>
        /// Constructor.
        /// Initialises this instance with the column number to remove
        /// </summary>
        /// <param name="column">The column number, where 0 is the first column</param>
        public RemoveColumnCommand(int column)
            :this()
        {
            m_Column = column;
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
                // Remove the column if the line has it...
                if (l.Result.Count > Column)
                {
                    // Removal shifts later columns left, so two commands with the same column
                    // remove two different original columns.
                    l.Result.RemoveAt(Column);
                }
            }
        }
        #endregion
        #region FileScriptCommandBase overrides
        /// <summary>
        /// The command's name
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.ScriptCommandName_RemoveColumn; }
        }

        /// <summary>
        /// Converts this instance to a string
        /// </summary>
        /// <returns>This instance as a string</returns>
        public override string ToString()
        {
            if (Script != null)
                return string.Format("{0} : {1}", base.ToString(), Column+1);
            return base.ToString();
        }

        /// <summary>
        /// Creates a copy of this instance
        /// </summary>
        /// <returns>A copy of this instance</returns>
        public override FormatCommandBase Clone()
        {
            return new RemoveColumnCommand(Column);
        }
        #endregion
        #region Public members
        /// <summary>
        /// The column number to remove, 0 value for the first column
        /// </summary>
        public int Column
        {
            get
            {
                // Negative values behave as column 0 when read, though the raw negative value is
                // kept and compared by the setter.
                if (m_Column < 0)
                    return 0;
                return m_Column;
            }
            set
            {
                if(value!=m_Column)
                {
                    m_Column = value;
                    NotifyChanged();
                }
            }
        }
        #endregion
    }
}
