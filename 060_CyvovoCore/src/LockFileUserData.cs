using System;

namespace Cyvovo.Core
{
    /// <summary>
    /// One holder of a lock on a file: who (user on computer), how (read or write), since when and why.
    /// </summary>
    public class LockFileUserData
    {
        public string m_User;
        public string m_Computer;
        public bool m_Read;
        public DateTime m_Time;
        public string m_Comment;
    }
}
