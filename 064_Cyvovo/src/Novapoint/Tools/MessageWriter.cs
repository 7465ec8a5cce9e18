/*
 * Writes a user-log error saying a file does not match the expected file format, with the given
 * detail text appended.
 */
using System.Reflection;

using log4net;

using Cyvovo.Core.Application;
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.Tools
{
    public class MessageWriter
    {
        
        public static void FileFormatMessage(string detailText)
        {
            IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            m_Log.Error($"File is not matching file format: {detailText}");
        }
    }
}
