/*
 * Static front end over log4net's LoggerManager that returns loggers wrapped as IUserLog. Each
 * lookup asks log4net by calling assembly, repository domain or type. WrapLogger passes the result
 * through one shared WrapperMap, whose creation handler builds a UserLogImpl, so the same log4net
 * logger maps to the same wrapper. Overloads without an assembly use Assembly.GetCallingAssembly,
 * so the repository chosen depends on which assembly makes the call.
 */
using System;
using System.Reflection;

namespace Cyvovo.Core.Log
{
    public class UserLogManager
    {
        /// <summary>
        /// The private constructor prevents instances; all members are static.
        /// </summary>
        private UserLogManager()
        {
        }

        public static IUserLog Exists(string name)
        {
            return Exists(Assembly.GetCallingAssembly(), name);
        }

        public static IUserLog Exists(string domain, string name)
        {
            return WrapLogger(log4net.Core.LoggerManager.Exists(domain, name));
        }

        public static IUserLog Exists(Assembly assembly, string name)
        {
            return WrapLogger(log4net.Core.LoggerManager.Exists(assembly, name));
        }

        public static IUserLog[] GetCurrentLoggers()
        {
            return GetCurrentLoggers(Assembly.GetCallingAssembly());
        }

        public static IUserLog[] GetCurrentLoggers(string domain)
        {
            return WrapLoggers(log4net.Core.LoggerManager.GetCurrentLoggers(domain));
        }

        public static IUserLog[] GetCurrentLoggers(Assembly assembly)
        {
            return WrapLoggers(log4net.Core.LoggerManager.GetCurrentLoggers(assembly));
        }

        public static IUserLog GetLogger(string name)
        {
            return GetLogger(Assembly.GetCallingAssembly(), name);
        }

        public static IUserLog GetLogger(string domain, string name)
        {
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(domain, name));
        }

        /// <summary>
        /// Example: name Import resolves the logger UserLog.Import. GetLogger(Type) also goes
        /// through this overload, so the type's full name gets the prefix too. The domain overloads
        /// and the assembly-and-type overload pass names unchanged.
        /// </summary>
        public static IUserLog GetLogger(Assembly assembly, string name)
        {
            /*    IMPORTANT!!!
             *    When retrieving the logger using GetLogger this way we need to include UserLog in the logger name string.
             *    It has to be on this format or log4net won't be able to find the logger hierarchy specified in the Config file.
             */
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly, "UserLog." + name));
        }

        public static IUserLog GetLogger(Type type)
        {
            return GetLogger(Assembly.GetCallingAssembly(), type.FullName);
        }

        public static IUserLog GetLogger(string domain, Type type)
        {
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(domain, type));
        }

        public static IUserLog GetLogger(Assembly assembly, Type type)
        {
            return WrapLogger(log4net.Core.LoggerManager.GetLogger(assembly, type));
        }

        private static IUserLog WrapLogger(log4net.Core.ILogger logger)
        {
            // The cast relies on UserLogImpl, the only wrapper WrapperCreationHandler builds,
            // implementing IUserLog.
            return (IUserLog) m_SWrapperMap.GetWrapper(logger);
        }

        private static IUserLog[] WrapLoggers(log4net.Core.ILogger[] loggers)
        {
            // Wraps each logger in turn, keeping log4net's array order.
            var results = new IUserLog[loggers.Length];
            for (var i = 0; i < loggers.Length; i++)
            {
                results[i] = WrapLogger(loggers[i]);
            }

            return results;
        }

        private static log4net.Core.ILoggerWrapper WrapperCreationHandler(log4net.Core.ILogger logger)
        {
            return new UserLogImpl(logger);
        }

        /// <summary>
        /// A single map shared by every lookup in this class; it calls WrapperCreationHandler when
        /// a logger has no wrapper yet.
        /// </summary>
        private static readonly log4net.Core.WrapperMap m_SWrapperMap =
            new log4net.Core.WrapperMap(WrapperCreationHandler);
    }
}
