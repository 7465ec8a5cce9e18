using System;
using Cyvovo.Core.Math;
using log4net.Core;

namespace Cyvovo.Core.Log
{
    /// <summary>
    /// The user log: a log4net logger whose messages also carry a user log item (id, text,
    /// position and marker in the model) in the event property "UserLogItem", which the user log
    /// window shows. Notices, clearing and silent mode travel as event properties as well.
    /// </summary>
    internal class UserLogImpl : LogImpl, IUserLog
    {
        private static readonly Type ThisDeclaringType = typeof(UserLogImpl);

        public UserLogImpl(ILogger logger)
            : base(logger)
        {
        }

        public void Fatal(int id, object message, Point3D point, MarkerType type = MarkerType.None)
        {
            Log(Level.Fatal, CreateItem(id, message, point, type));
        }

        public void Error(int id, object message, Point3D point, MarkerType type = MarkerType.None)
        {
            Log(Level.Error, CreateItem(id, message, point, type));
        }

        public void Info(int id, object message, Point3D point, MarkerType type = MarkerType.None)
        {
            Log(Level.Info, CreateItem(id, message, point, type));
        }

        public void Warn(int id, object message, Point3D point, MarkerType type = MarkerType.None)
        {
            Log(Level.Warn, CreateItem(id, message, point, type));
        }

        public void Debug(int id, object message, Point3D point, MarkerType type = MarkerType.None)
        {
            Log(Level.Debug, CreateItem(id, message, point, type));
        }

        /// <summary>
        /// Shows a notice whose balloon calls balloonClicked with data when clicked.
        /// </summary>
        public void Notice(object message, Action<object> balloonClicked, object data)
        {
            LoggingEvent loggingEvent = CreateEvent(Level.Notice, message);
            if (loggingEvent == null)
            {
                return;
            }
            loggingEvent.Properties[UserLogConstants.BALLOON_CLICKED_DELEGATE] = balloonClicked;
            loggingEvent.Properties[UserLogConstants.BALLOON_CLICKED_DATA] = data;
            Logger.Log(loggingEvent);
        }

        public void Fatal(IUserLogItem userLogItem)
        {
            Log(Level.Fatal, userLogItem);
        }

        public void Error(IUserLogItem userLogItem)
        {
            Log(Level.Error, userLogItem);
        }

        public void Warn(IUserLogItem userLogItem)
        {
            Log(Level.Warn, userLogItem);
        }

        public void Info(IUserLogItem userLogItem)
        {
            Log(Level.Info, userLogItem);
        }

        /// <summary>
        /// Asks the user log window to remove its entries.
        /// </summary>
        public void Clear()
        {
            LoggingEvent loggingEvent = CreateEvent(Level.Info, UserLogConstants.CLEAR_USER_LOG_USERINTERFACE);
            if (loggingEvent != null)
            {
                Logger.Log(loggingEvent);
            }
        }

        /// <summary>
        /// Tells the user log window to show (false) or hold back (true) the messages that follow.
        /// </summary>
        public void Silent(bool isSilent)
        {
            LoggingEvent loggingEvent = CreateEvent(Level.Info, UserLogConstants.SILENT_MODE);
            if (loggingEvent != null)
            {
                loggingEvent.Properties[UserLogConstants.SILENT_MODE] = isSilent;
                Logger.Log(loggingEvent);
            }
        }

        private static IUserLogItem CreateItem(int id, object message, Point3D point, MarkerType type)
        {
            return new UserLogItem(id, message?.ToString()) { Point = point, MarkerType = type };
        }

        private void Log(Level level, IUserLogItem item)
        {
            if (item == null)
            {
                return;
            }
            LoggingEvent loggingEvent = CreateEvent(level, item.MessageText);
            if (loggingEvent == null)
            {
                return;
            }
            loggingEvent.Properties[UserLogConstants.USER_LOG_ITEM] = item;
            loggingEvent.Properties[UserLogConstants.ERROR_CODE] = item.ErrorCode;
            if (item.Point.HasValue)
            {
                loggingEvent.Properties[UserLogConstants.POINT] = item.Point.Value;
            }
            loggingEvent.Properties[UserLogConstants.MARKER_TYPE] = item.MarkerType;
            Logger.Log(loggingEvent);
        }

        /// <summary>
        /// An event of the logger at the level, or null when the logger does not log that level.
        /// </summary>
        private LoggingEvent CreateEvent(Level level, object message)
        {
            if (!Logger.IsEnabledFor(level))
            {
                return null;
            }
            return new LoggingEvent(ThisDeclaringType, Logger.Repository, Logger.Name, level, message, null);
        }
    }
}
