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
        /// <summary>
        /// The ids of the failures the user is told about by name when a model is opened or saved; those the model
        /// has an ErrorCode for have its number.
        /// </summary>
        public enum QuadriModelExceptionIds : uint
        {
            ModelTooOld = (uint)ErrorCode.ModelVersionIsTooOld,
            NoUpgradeAvailable = (uint)ErrorCode.UpgradeNotPossible,
            MissingTaskAttachments = (uint)ErrorCode.MissingAttachmentFiles,
            DcmMadeWithOldVersionNoUpgrade = 12029u,
            ModelRequuresUpgrade = 12030u,
            ModelStoredInBushRoot = 12031u,
            ModelIsCorruptAfterSave = 12032u,
            ModelIsCorrupt = 12033u,
            GddTooLarge = 12034u
        }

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
