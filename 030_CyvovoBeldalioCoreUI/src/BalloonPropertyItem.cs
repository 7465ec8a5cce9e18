using System;
using log4net.Core;
using Cyvovo.Core.Log;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// XML balloon clicked item containing additional balloon clicked properties
    /// Example of shortcut class for custom properties
    /// </summary>
    internal class BalloonPropertyItem
    {
        //Constructor
        public BalloonPropertyItem(LoggingEvent logItem)
        {
            // The "UserLogItem" property must be present and hold an IUserLogItem. Otherwise the
            // cast or the later member reads fail, since every member here reads through
            // UserLogItem.
            UserLogItem = (IUserLogItem)logItem.Properties["UserLogItem"];
        }

        internal bool HasBalloonClickedProperty
        {
            get { return UserLogItem.ActionObject != null; }
        }

        internal Action<object> GetBalloonClickedDelegate()
        {
            return UserLogItem.ActionObject;
        }

        internal bool HasBalloonClickedData
        {
            get { return UserLogItem.Item != null; }
        }

        internal object BalloonClickedData
        {
            get { return UserLogItem.Item; }
        }

        public IUserLogItem UserLogItem { get; private set; }
    }
}
