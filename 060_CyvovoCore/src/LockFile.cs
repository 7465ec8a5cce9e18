using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace Cyvovo.Core
{
    /// <summary>
    /// The locks held on a file, kept in a lock file beside it (the file's name with ".lock" added), one holder a
    /// line: computer, user, R (read) or W (write), the time (round-trip format) and a comment, separated by tabs.
    /// </summary>
    public class LockFile
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string Extension = ".lock";

        private readonly Dictionary<string, LockFileUserData> m_UserData = new Dictionary<string, LockFileUserData>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the locks held on the file; none when it has no lock file.
        /// </summary>
        public LockFile(string fileName)
        {
            FileName = fileName;
            if (!File.Exists(LockFileName))
                return;
            foreach (string line in File.ReadAllLines(LockFileName))
            {
                string[] fields = line.Split('\t');
                if (fields.Length < 4 || !DateTime.TryParse(fields[3], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime time))
                {
                    m_Log.WarnFormat("Skipped a malformed line of lock file {0}: {1}", LockFileName, line);
                    continue;
                }
                var userData = new LockFileUserData
                {
                    m_Computer = fields[0],
                    m_User = fields[1],
                    m_Read = fields[2] == "R",
                    m_Time = time,
                    m_Comment = fields.Length > 4 ? string.Join("\t", fields.Skip(4)) : string.Empty
                };
                m_UserData[Key(userData.m_Computer, userData.m_User)] = userData;
            }
        }

        /// <summary>
        /// The locked file.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// The holders of locks on the file, by computer and user.
        /// </summary>
        public IDictionary<string, LockFileUserData> UserData
        {
            get { return m_UserData; }
        }

        /// <summary>
        /// Removes the lock the user holds from the computer and writes the lock file again; the lock file goes
        /// when no lock is left.
        /// </summary>
        public void RemoveUser(string computer, string user)
        {
            if (!m_UserData.Remove(Key(computer, user)))
                return;
            if (m_UserData.Count == 0)
            {
                File.Delete(LockFileName);
                return;
            }
            File.WriteAllLines(LockFileName, m_UserData.Values.Select(d => string.Join("\t", d.m_Computer, d.m_User, d.m_Read ? "R" : "W",
                d.m_Time.ToString("o", CultureInfo.InvariantCulture), d.m_Comment)));
        }

        private string LockFileName
        {
            get { return FileName + Extension; }
        }

        private static string Key(string computer, string user)
        {
            return computer + "\\" + user;
        }
    }
}
