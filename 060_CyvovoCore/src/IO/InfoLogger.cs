using System.Collections.Generic;

namespace Cyvovo.Core.IO
{
    //
    // Util class used to track log entries
    //
    public class InfoLogger : IInfoLogger
    {
        private List<InfoLogItem> m_LogList;

        public InfoLogger()
        {
            m_LogList = new List<InfoLogItem>();
        }
        
        public void Add(InfoLogLevel level, string message)
        {
            Add(level, message, "");
        }

        /// <summary>
        /// An entry is dropped without notice when the message or hint is null.
        /// </summary>
        public void Add(InfoLogLevel level, string message, string hint)
        {
            if (null != message && hint != null)
            {
                var li = new InfoLogItem(level, message, hint);
                m_LogList.Add(li);
            }
        }

        public void Clear()
        {
            m_LogList.Clear();
        }


        //
        // The number of log entries in the list
        //
        public int NoOfErrors
        {
            get { return m_LogList.Count; }
        }


        //
        // List property exposing all log entries
        //
        public List<InfoLogItem> LogList
        {
            get { return m_LogList; }
        }
    }
}
