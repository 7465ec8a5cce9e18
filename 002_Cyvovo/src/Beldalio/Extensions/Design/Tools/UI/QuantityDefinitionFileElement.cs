/*
 * Holds the data for one quantity definition file entry in a list editor: its file name, two
 * descriptions, group name, origin and a free integer tag. All of these are set once in the
 * constructor and are read-only afterwards. Only the selection flag can change after construction.
 */
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Beldalio.Core;


namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    using Cyvovo.Core.Log;
    using log4net;
    using Cyvovo.Core.UI;

    /// <summary>
    /// Handles a Quantity Definition File element in the ListEdtor
    /// </summary>
    public class QuantityDefinitionFileElement
    {
        /// <summary>
        /// The numeric values are given explicitly; Unknown is 0, so it is also the default value
        /// of an unassigned field of this type.
        /// </summary>
        public enum OrignOfQdf
        {
            Unknown = 0,
            CurrentConfig = 1,
            Default = 2,
            UserDefined = 3,
            Task = 4
        }

        /// <summary>
        /// These readonly fields are set only in the constructor and exposed through getter-only
        /// properties.
        /// </summary>
        private readonly string m_FileName;
        private readonly string m_ShortDescription;
        private readonly string m_LongDescription;
        private readonly string m_GroupName;
        private readonly OrignOfQdf m_Orign;
        private readonly int m_Tag;
        /// <summary>
        /// The only mutable state, changed through IsSelected.
        /// </summary>
        private bool m_IsSelected;

        private static ILog m_Log;
        private static IUserLog m_UserLog;

        #region Properties

        /// <summary>
        /// Just ad logging
        /// </summary>
        #region Just add logging
        private static ILog Log
        {
            // Created on first access and cached in the static field, so every instance shares one
            // logger named after this class.
            get
            {
                return m_Log ?? (m_Log = log4net.LogManager.GetLogger((System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)));
            }
        }

        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion

        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }

        public string ShortDescription
        {
            get
            {
                return m_ShortDescription;
            }
        }

        public string LongDescription
        {
            get
            {
                return m_LongDescription;
            }
        }

        public string GroupName
        {
            get
            {
                return m_GroupName;
            }
        }

        public OrignOfQdf Orign
        {
            get
            {
                return m_Orign;
            }
        }

        public int Tag
        {
            get
            {
                return m_Tag;
            }
        }

        /// <summary>
        /// Starts as the constructor's isSelected argument and can be set freely later.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                m_IsSelected = value;
            }
        }

        #endregion


        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="fileName">Name of file</param>
        /// <param name="shortDescription">The value shown in the name column of the ListEditor</param>
        /// <param name="longDescription">Other description - not shown in the ListEditor</param>
        /// <param name="groupName">Name of the group</param>
        /// <param name="orign">Where the file comes from</param>
        /// <param name="tag">Free tag</param>
        /// <param name="isSelected">Whether the element is selected</param>
        public QuantityDefinitionFileElement(string fileName, string shortDescription, string longDescription, string groupName, OrignOfQdf orign, int tag, bool isSelected)
        {
            // Each argument is stored as given; null strings are not checked or replaced.
            m_FileName = fileName;
            m_ShortDescription = shortDescription;
            m_LongDescription = longDescription;
            m_GroupName = groupName;
            m_Orign = orign;
            m_Tag = tag;
            m_IsSelected = isSelected;
        }
    }
}
