/*
 * Holds the main project file name, further project files, a from-existing flag and a dirty flag,
 * with optional priority control options; changing either file setting marks the options dirty and
 * raises NotifyChange.
 */
using System;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{

    public class AttachedProjectFileToolOptions : ToolOptions
    {
        #region member variables

        private String m_MainProjectFileName;
        private String[] m_MiscProjectFiles;
        #endregion

        /// <summary>
        /// IsDirty is cleared after the two file properties are set to null, because their setters
        /// mark the options dirty on any change; in the other order Reset could leave IsDirty true.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            MainProjectFileName = null;
            MiscProjectFiles = null;
            IsFromExisting = false;
            IsDirty = false;
            PriorityControlOptions?.Reset();
            EndUpdate();
        }

        #region properties
        public String MainProjectFileName
        {
            get { return m_MainProjectFileName; }
            set
            {
                if (m_MainProjectFileName != value)
                {
                    m_MainProjectFileName = value;
                    IsDirty = true;
                    NotifyChange();
                }
            }
        }

        public String[] MiscProjectFiles
        {
            get { return m_MiscProjectFiles; }
            set
            {
                // Reference comparison: a new array holding the same names still counts as a
                // change.
                if (m_MiscProjectFiles != value)
                {
                    m_MiscProjectFiles = value;
                    IsDirty = true;
                    NotifyChange();
                }
            }
        }
        public Boolean IsFromExisting { get; set; }

        public Boolean IsDirty { get; set; }

        #endregion

        public PriorityControlOptions PriorityControlOptions { get; set; }
    }
}
