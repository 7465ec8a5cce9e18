#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A failure of the Quadri model, with the id that tells which (see ErrorCode).
    /// </summary>
    [Serializable]
    public class QuadriModelException : Exception
    {
        public QuadriModelException(uint exceptionId, string message)
            : base(message)
        {
            m_ExceptionId = exceptionId;
        }

        public QuadriModelException(uint exceptionId, string message, Exception innerException)
            : base(message, innerException)
        {
            m_ExceptionId = exceptionId;
        }

        /// <summary>
        /// The id of the failure.
        /// </summary>
        public uint ExceptionId
        {
            get
            {
                return m_ExceptionId;
            }
        }

        private readonly uint m_ExceptionId;
    }
}
