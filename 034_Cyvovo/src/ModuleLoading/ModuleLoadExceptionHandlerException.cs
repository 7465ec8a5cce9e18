/*
 * Extends the module-load exception with a second, nested exception that occurred after the
 * primary one, while the primary one stays the InnerException. GetObjectData stores the nested
 * exception under the key "NestedException", and the serialization constructor reads it back under
 * the same key, so the two must stay in step. ToString prints the type, the message, the primary
 * exception and the nested exception in separate blocks.
 */
namespace ModuleLoading
{
    using System;
    using System.Security;
    using System.Runtime.Serialization;

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// The slots are {0} exception type, {1} message, {2} primary exception text and {3} nested
        /// exception text, and ToString supplies them in that order.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private Exception m_nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.NestedException = (Exception) info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        public Exception NestedException
        {
            get
            {
                return this.m_nestedException;
            }
            set
            {
                this.m_nestedException = value;
            }
        }
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }

        public override string ToString()
        {
            // A null message or a null exception becomes an empty string, so its block prints
            // empty instead of throwing.
            object[] objArray1 = new object[] { base.GetType(), (this.Message == null) ? string.Empty : this.Message, (this.InnerException == null) ? string.Empty : this.InnerException.ToString(), (this.NestedException == null) ? string.Empty : this.NestedException.ToString() };
            return string.Format(formatString, objArray1);
        }
    }
}
