/*
 * Defines the exception raised when a C++ module fails to load, with message-only and
 * message-plus-cause constructors and a protected serialization constructor that rebuilds the
 * [Serializable] type from SerializationInfo.
 */
namespace ModuleLoading
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(string message) : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
