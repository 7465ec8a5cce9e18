using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    public class ConversionArgs : IProcessArgs
    {
        private IUserLog m_ErrorLog;
        private ApplicationOptionsManager m_ApplicationOptions;
        private IDataManager m_DataManager;
        private ImExFormatAdapterBase m_Adapter;

        private bool m_IsExport = false;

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

        public ImExFormatAdapterBase Adapter
        {
            get
            {
                return m_Adapter;
            }

            set
            {
                m_Adapter = value;
            }
        }

        public bool IsExport
        {
            get 
            {
                return m_IsExport;
            }

            set
            {
                m_IsExport = value;
            }
        }

        public bool HasTasksToConvert
        {
            get;
            set;
        }
    }
}
