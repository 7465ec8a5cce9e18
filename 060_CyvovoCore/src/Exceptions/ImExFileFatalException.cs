using System;

namespace Cyvovo.Core.Exceptions
{
    /// <summary>
    /// Thrown by an import/export format reader when it meets an unexpected fault: the whole
    /// import/export is cancelled.
    /// </summary>
    [Serializable]
    public class ImExFileFatalException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="ImExFileFatalException"/> class.</summary>
        /// <param name="message">Why the import/export is cancelled.</param>
        /// <param name="innerException">The fault met, if any.</param>
        public ImExFileFatalException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
