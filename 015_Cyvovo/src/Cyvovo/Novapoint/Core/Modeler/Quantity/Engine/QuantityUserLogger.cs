/*
 * Gives shared static access to a user log and a log4net logger, both keyed to this class's type.
 */
using System.Reflection;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    class QuantityUserLogger
    {
        public static IUserLog ProcessInfo = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
