namespace Cyvovo.Core.IO
{
    //
    // Util class containing a single log entry
    //
    public class InfoLogItem
    {
        private InfoLogLevel m_Level;
        private string m_Message;
        private string m_Hint;

        public InfoLogItem(InfoLogLevel level, string message, string hint)
        {
            m_Level = level;
            m_Message = message;
            m_Hint = hint;
        }

        //
        // Read-only property exposing error level
        //
        public InfoLogLevel Level
        {
            get { return m_Level; }
        }


        //
        // Read-only property exposing error message
        //
        public string Message
        {
            get { return m_Message; }
        }


        //
        // Read-only property exposing error hint
        //
        public string Hint
        {
            get { return m_Hint; }
        }
    }
}
