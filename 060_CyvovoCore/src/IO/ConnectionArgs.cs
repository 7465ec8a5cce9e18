/*
 * Empty event-argument type that connections expose through their Args property.
 */
using System;

namespace Cyvovo.Core.IO
{
    public class ConnectionArgs : EventArgs
    {
    }
}
