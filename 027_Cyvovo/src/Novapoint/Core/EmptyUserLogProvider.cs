using System;
using Cyvovo.Core.Log;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The user logger provider the model uses when the program gives none: the user log messages go to the
    /// program's log only.
    /// </summary>
    public class EmptyUserLogProvider : IUserLoggerProvider
    {
        public IUserLog GetUserLogger(Type type)
        {
            return new UserLogImpl(LogManager.GetLogger(type).Logger);
        }
    }
}
