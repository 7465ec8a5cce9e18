/*
 * Exception the smoke tests throw when a required model element is missing.
 */
using System;

namespace Cyvovo.Novapoint.Toolkits
{
    internal class SmokeTestException: Exception
    {
        public SmokeTestException(string message): base(message)
        {
        }
    }
}
