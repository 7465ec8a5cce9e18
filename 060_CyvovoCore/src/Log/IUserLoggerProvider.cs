/*
 * Returns the user log to use for a given type.
 */
using System;

namespace Cyvovo.Core.Log
{
    public interface IUserLoggerProvider
    {
        IUserLog GetUserLogger(Type type);
    }
}
