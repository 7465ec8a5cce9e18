using System;

namespace Cyvovo.Core.Exceptions
{
    /// <summary>
    /// Thrown by an import/export format reader when it meets an expected fault in one file: the
    /// file is skipped, and the rest of the import/export goes on.
    /// </summary>
    [Serializable]
    public class ImExFileSkippedException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="ImExFileSkippedException"/> class.</summary>
        /// <param name="message">Why the file is skipped.</param>
        /// <param name="innerException">The fault met, if any.</param>
        public ImExFileSkippedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
