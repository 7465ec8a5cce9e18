/*
 * Exception that carries a second, nested exception beside the usual inner one, and keeps it
 * through serialization and in its text form. The public constructor stores both; the protected
 * serialization constructor reads NestedException back under the same key that GetObjectData
 * writes, so the two must stay in step. ToString prints the type, the message, the inner exception
 * text and the nested exception text in marked blocks.
 */
using System;
using System.Security;
using System.Runtime.Serialization;

namespace d
{
    [Serializable]
    class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Slots: 0 type, 1 message, 2 inner exception text, 3 nested exception text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        /// <summary>
        /// The exception is never re-thrown so the nested exception does not reflect the stack trace at this point.
        ///  It is for logging purposes.
        /// </summary>
        public Exception NestedException { get; set; }

        public override string ToString()
        {
            string text;
            string text2;

            if (base.InnerException != null)
            {
                text2 = base.InnerException.ToString();
            }
            else
            {
                text2 = string.Empty;
            }

            if (this.NestedException != null)
            {
                text = this.NestedException.ToString();
            }
            else
            {
                text = string.Empty;
            }

            // A null message or a missing inner or nested exception becomes an empty string, so
            // its block still prints between its markers but stays empty.
            return string.Format(formatString, new object[] { this.GetType(), this.Message ?? string.Empty, text2 ?? string.Empty, text ?? string.Empty });
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }
    }
}
