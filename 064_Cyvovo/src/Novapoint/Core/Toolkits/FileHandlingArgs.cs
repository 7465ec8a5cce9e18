using Cyvovo.Core;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Toolkits
{

    /// <summary>
    /// Represents all arguments that could be used when needing file routines
    /// </summary>
    public class FileHandlingArgs : IProcessArgs
    {
        /// <summary>
        /// These fields start as null and stay null until a caller assigns them.
        /// </summary>
        private IUserLog m_ErrorLog;
        private IDataManager m_DataManager;
        private ApplicationOptionsManager m_ApplicationOptions;


        /// <summary>
        /// Gets or sets the mode for the routine that handles the file.
        /// </summary>
        /// <remarks>This is an Optional parameter.</remarks>
        public FileHandlingMode Mode
        {
            get
            {
                return m_Mode;
            }
            set
            {
                m_Mode = value;
            }
        }

        /// <summary>
        /// Data Manager
        /// </summary>
        /// <remarks>This is an optional parameter.</remarks>
        public IDataManager DataManager
        {
            get
            {
                return m_DataManager;
            }
            set
            {
                m_DataManager = value;
            }
        }

        /// <summary>
        /// The current binder folder.
        /// </summary>
        /// <remarks>This is an optional parameter.</remarks>
        public string CurrentBinderFolder
        {
            get
            {
                return m_CurrentBinderFolder;
            }
            set
            {
                m_CurrentBinderFolder = value;
            }
        }

        /// <summary>
        /// Gets or sets the ErrorLog
        /// </summary>
        public IUserLog ErrorLog
        {
            get
            {
                return m_ErrorLog;
            }
            set
            {
                m_ErrorLog = value;
            }
        }

        /// <summary>
        /// Unlike Mode and CurrentBinderFolder, this has no default, so readers must handle null.
        /// </summary>
        public ApplicationOptionsManager ApplicationOptions
        {
            get
            {
                return m_ApplicationOptions;
            }
            set
            {
                m_ApplicationOptions = value;
            }
        }


        //--------------------------------------------------------------
        // Private member variables
        //--------------------------------------------------------------

        private FileHandlingMode m_Mode = FileHandlingMode.Manual;

        /// <summary>
        /// This defaults to an empty string instead of null, so readers can use string methods on
        /// it without a null check.
        /// </summary>
        private string m_CurrentBinderFolder = string.Empty;

    }
}
