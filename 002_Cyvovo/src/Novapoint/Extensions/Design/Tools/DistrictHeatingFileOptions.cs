/*
 * Stores a file name and a safe file name for district heating, each setter raising NotifyChange
 * only when its value changes.
 */
using System;

using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Summary description for DistrictHeatingFileOptions.
    /// </summary>
    public class DistrictHeatingFileOptions : ToolOptions
    {
        #region member variables

        private String m_Filename;
        private String m_SafeFilename;
        #endregion

        #region properties
        public String Filename
        {
            get { return m_Filename; }
            set
            {
                if (value != m_Filename)
                {
                    m_Filename = value;
                    NotifyChange();
                }
            }

        }
      
        public String SafeFilename
        {
            get { return m_SafeFilename; }
            set
            {
                if (value != m_SafeFilename)
                {
                    m_SafeFilename = value;
                    NotifyChange();
                }
            }

        }
        #endregion

        #region methods
        /// <summary>
        /// Sets both names to the empty string, not null, without a BeginUpdate/EndUpdate pair, so
        /// each name that changes raises its own NotifyChange; a null name counts as changed.
        /// </summary>
        public override void Reset()
        {
            Filename = String.Empty;
            SafeFilename = String.Empty;
        }
        #endregion
    }
}
